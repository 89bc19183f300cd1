using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
    /// <summary>
    /// Carries no behaviour; both Unity callbacks are empty.
    /// </summary>
    public class AttributesComponent : MonoBehaviour {

        [SerializeField]
        void Start ()
        {

        }
	
        // Update is called once per frame
        void Update ()
        {
		
        }
    }
}
