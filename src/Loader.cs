/*
 * Loads a text file from the streaming assets folder through UnityWebRequest. The extension method
 * builds the path from a folder and file name and starts a coroutine on the given behaviour. The
 * coroutine adds a file scheme when the path has none, requests the file and hands the body text
 * to the callback.
 */
using System.Collections;

using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public static class Loader
{
    //
    public delegate void DoItCompleted(string text);

    //
    public static void LoadTextFromStreamingAssets(this MonoBehaviour behaviour, string dirname, string filename, DoItCompleted onDoItCompleted)
    {
        var filepath = Path.Combine(Application.streamingAssetsPath, dirname, filename);
        // The coroutine runs on the behaviour passed in, so it stops if that behaviour's object is
        // destroyed or deactivated.
        behaviour.StartCoroutine(LoadTextFromStreamAssets(filepath, onDoItCompleted));
    }

    private static IEnumerator LoadTextFromStreamAssets(string fullname, DoItCompleted onDoItCompleted)
    {
        if (false == fullname.Contains("://"))
        {
            fullname = "file://" + fullname;
        }

        Debug.Log($"Loader, LoadTextFromStreamAssets, FullName : {fullname}");

        //
        using (UnityWebRequest webRequest = UnityWebRequest.Get(fullname))
        {
            yield return webRequest.SendWebRequest();

            //
            if (webRequest.isNetworkError)
            {
                // On a network error the coroutine logs the url and ends without invoking the
                // callback.
                Debug.LogError($"Loader, UnityWebRequest.SendWebRequest is failed. Url : {webRequest.url}");
                yield break;
            }

            onDoItCompleted?.Invoke(webRequest.downloadHandler.text);
        }
    }
}
