/*
 * Defines the base for asset managers: each subclass supplies a sub folder, a JSON file name and
 * its own loading step, and the base builds paths from them. The resource name joins the sub
 * folder with the JSON name minus its last five characters, so "Games" and "Hovers.json" give
 * "Games/Hovers". The document directory joins the streaming assets path with the same sub folder.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using GalroVan.HoverKing;

namespace GalroVan
{
    // game asset manager
    public abstract class AbstractGameAssetsManager
    {
        //
        protected AbstractGameAssetsManager() { }

        //
        public abstract string GetSubFolder();

        //
        public abstract string GetJsonName();

        //
        public abstract void LoadGameAssets();

        // Resource name include sub folder.
        public string GetResourceName()
        {
            //
            return GetSubFolder() + "/" + GetJsonName().Substring(0, GetJsonName().Length - 5/* Five characters ".json" */);
        }

        //
        public string DocumentDir()
        {
            // Path.Combine inserts the platform's separator between the streaming assets path and
            // the sub folder.
            return Path.Combine(Application.streamingAssetsPath, GetSubFolder());
        }

        //
        private IEnumerator Load(string path, string filename, UnityAction<string> onDoItExecute)
        {
            //
            using (UnityWebRequest www = UnityWebRequest.Get(path))
            {
                // The coroutine waits here until the request completes, then passes the body text
                // to the callback while still inside the using block, before the request is
                // disposed.
                yield return www.SendWebRequest();

                // execute the DOITExecute.
                onDoItExecute?.Invoke(www.downloadHandler.text);
            }
        }
    }
}
