/*
 * Empty component with no fields or behaviour of its own.
 */
using UnityEngine;

namespace GalroVan.HoverKing.Views
{
    public class OptionViewControl : MonoBehaviour
    {
    }
}
