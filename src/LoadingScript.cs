/*
 * Shows a loading sprite matched to the system language, then loads the Game scene in the
 * background and logs its progress each frame until the load finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingScript : MonoBehaviour
{
    IEnumerator Start()
    {
        Debug.Log("Loading Start");

        //set language
        string lang = Application.systemLanguage.ToString();

        UISprite loading = GameObject.Find("loading").GetComponent<UISprite>();
        // For example, a system language of English selects the sprite loading_English.
        loading.spriteName = "loading_" + lang;

        AsyncOperation operation = Application.LoadLevelAsync("Game");

        while (!operation.isDone)
        {
            yield return operation.isDone;
            Debug.Log("Loading progress: " + operation.progress);
        }

        Debug.Log("Loading done");
    }




}
