/*
 * On click, closes the AWAS panel through the shared MainManager instance and opens nothing else.
 */
using UnityEngine;

public class AWASCloseClick : MonoBehaviour {

	// Use this for initialization
	private MainManager m_MainManager;
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("AWAS Close Click");
		m_MainManager.AWASClose ();
	}
}
