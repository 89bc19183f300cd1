using UnityEngine;
using UnityEngine.Events;

namespace GalroVan.HoverKing.UserInterfaces
{
    /// <summary>
    /// The content of a horizontal scroll rect, sized to hold the elements made under it.
    /// </summary>
    public class ResizeScrollRectContent : MonoBehaviour
    {
        /// <summary>
        /// Replaces the content's elements with count copies of the prefab, widens the content to
        /// hold them with spacing between, and hands each copy with its index to the callback.
        /// </summary>
        public static void MakeGarageContents(int count, ResizeScrollRectContent content, GameObject prefab, int spacing, UnityAction<GameObject, int> onDoItCreated)
        {
            var parent = content.transform;
            for (int i = 0; i < parent.childCount; ++i)
            {
                Destroy(parent.GetChild(i).gameObject);
            }

            for (int index = 0; index < count; ++index)
            {
                var created = Instantiate(prefab, parent);
                onDoItCreated?.Invoke(created, index);
            }

            var contentRect = content.GetComponent<RectTransform>();
            var elementWidth = prefab.GetComponent<RectTransform>().rect.width;
            contentRect.sizeDelta = new Vector2(count * (elementWidth + spacing), contentRect.sizeDelta.y);
        }
    }
}
