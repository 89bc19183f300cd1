/*
 * Wraps an array of tree items in a Data field; the derived class adds a GameVersion string that
 * starts empty.
 */
using UnityEngine;

namespace GalroVan.Models
{
    [System.SerializableAttribute()]
    public class JsonData<T> where T : TreeItem
    {
        [UnityEngine.SerializeField()]
        public T[] Data;
    }

    public class GameAssetJsonData<T> : JsonData<T> where T : TreeItem
    {
        [UnityEngine.SerializeField]
        public string GameVersion = string.Empty;
    }
}
