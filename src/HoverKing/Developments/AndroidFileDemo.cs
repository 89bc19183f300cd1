/*
 * Logs the device's folder trees on start, for the app's data path, its persistent data path and
 * its streaming assets path. The recursion in LogConsole logs each folder, then its subfolders in
 * depth, then its files. One try block covers all three roots, so the first exception stops the
 * remaining roots and logs only its message.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace GalroVan.HoverKing.Developments
{
    public class AndroidFileDemo : MonoBehaviour
    {
        void Start()
        {
            var persistentDataPath = Application.persistentDataPath;

            try
            {
                LogConsole(new System.IO.DirectoryInfo(Application.dataPath), "dataPath");
                LogConsole(new System.IO.DirectoryInfo(Application.persistentDataPath), "persistentDataPath");
                LogConsole(new System.IO.DirectoryInfo(Application.streamingAssetsPath), "streamingAssetsPath");
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }

        private void LogConsole(System.IO.DirectoryInfo directoryInfo, string system = "")
        {
            Debug.Log("[TOP] " + directoryInfo.FullName + "(" + system + ")" + "----------------------");

            System.IO.DirectoryInfo[] secondDirectoryInfo = directoryInfo.GetDirectories();
            foreach (System.IO.DirectoryInfo childDir in secondDirectoryInfo)
            {
                // Subfolders get an empty label, so their header shows "()". A folder's subtree is
                // logged before its own files.
                LogConsole(childDir);
            }

            System.IO.FileInfo[] fileInfo = directoryInfo.GetFiles();
            foreach (System.IO.FileInfo childFile in fileInfo)
            {
                Debug.Log("[YG] File Name : " + childFile.FullName);
            }
        }
    }
}
