// Stand-in for the NGUI plug-in: the widgets and tweens the game's scripts set. They keep state
// only; the host prints it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public int fontSize = 20;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class TweenColor : MonoBehaviour
{
	public void Play() { enabled = true; }
}

public class TweenScale : MonoBehaviour
{
	public void Play() { enabled = true; }
}
