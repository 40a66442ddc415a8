// Stand-in for the 2D Toolkit (tk2d) plug-in: a sprite animator whose clips complete after a
// fixed time, and a UI item whose click the host raises.
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public const float ClipLength = 0.5f;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
	public tk2dSpriteAnimationClip CurrentClip;
	public bool Playing { get; private set; }
	float m_Time;

	public void Play(string name)
	{
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		Playing = true;
		m_Time = 0;
	}

	public void Stop() { Playing = false; }

	void Update()
	{
		if (Playing && (m_Time += Time.deltaTime) >= ClipLength)
		{
			Playing = false;
			AnimationCompleted?.Invoke(this, CurrentClip);
		}
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public void SimulateClick() { OnClick?.Invoke(); }
}
