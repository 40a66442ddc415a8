/*
 * Button handler that, on click, closes the AWAS panel through MainManager and opens
 * MainManager.strAWASURL.
 */
using UnityEngine;

public class AWASClick : MonoBehaviour {
	// Use this for initialization
	private MainManager m_MainManager;
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("AWAS Click");
		m_MainManager.AWASClose ();
		Application.OpenURL(m_MainManager.strAWASURL);
	}
}
