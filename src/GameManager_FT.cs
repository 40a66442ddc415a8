using UnityEngine;

/// <summary>
/// Shows the combo count for a moment, and while a round runs counts the special states (slow,
/// wide, super) down and ends each at 0; the end of wide turns the rims back to normal.
/// </summary>
public class GameManager_FT : MonoBehaviour {

	public GameObject m_Combo = null;
	public float fComboTime = 1.0f;
	private float fComboLeft = 0;

	void Update () {
		if(m_Combo.activeSelf)
		{
			fComboLeft -= Time.deltaTime;
			if(fComboLeft <= 0)
				m_Combo.SetActive(false);
		}

		if(MainManager.Instance.bRunning == false)
			return;

		if(Global_FT.bSlowState && CountDown(ref Global_FT.time_slow))
			Global_FT.bSlowState = false;

		if(Global_FT.bWideState && CountDown(ref Global_FT.time_wide))
		{
			Global_FT.bWideState = false;
			GameObject[] objlist = GameObject.FindGameObjectsWithTag("Rim");
			for(int i = 0; i < objlist.Length; i ++)
			{
				objlist[i].SendMessage("OnBecomeNormal", SendMessageOptions.DontRequireReceiver);
			}
		}

		if(Global_FT.bSuperState && CountDown(ref Global_FT.time_super))
			Global_FT.bSuperState = false;
	}

	/// <summary>
	/// Counts a state's time down by this frame and tells whether it ran out (the time then stays
	/// at 0).
	/// </summary>
	static bool CountDown(ref float time)
	{
		time -= Time.deltaTime;
		if(time > 0)
			return false;
		time = 0;
		return true;
	}

	public void DispCombo(int count)
	{
		Debug.Log("Combo: " + count);
		m_Combo.GetComponent<UILabel>().text = "COMBO x" + count;
		m_Combo.SetActive(true);
		fComboLeft = fComboTime;
	}
}
