using UnityEngine;

namespace GalroVan.HoverKing.UserInterfaces
{
    /// <summary>
    /// Deprecated.
    /// </summary>
    [System.Obsolete("Dont used anywhere.", true)]
    public class GarageOwnedConsumeItem : OwnedConsumeItem
    {
        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
