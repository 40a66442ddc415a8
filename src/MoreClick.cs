/*
 * On click, opens a web page chosen by the device's system language, with separate Japanese and
 * Turkish pages and a default page for every other language.
 */
using UnityEngine;

public class MoreClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	void OnClick()
	{
		var language = Application.systemLanguage.ToString();
		if (language == "Japanese") {
			Application.OpenURL("http://games.selleria.example/ja/app_category/fensazo/");
		} else if (language == "Turkish") {
			Application.OpenURL("http://games.selleria.example/tr/app_category/fensazo/");
		} else {
			Application.OpenURL("http://games.selleria.example/app_category/fensazo/");
		}
	}
}
