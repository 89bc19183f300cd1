/*
 * Declares an empty Unity component with no fields or behaviour of its own.
 */
using Firebase.Analytics;
using Facebook.Unity;
using UnityEngine;

namespace GalroVan.HoverKing.Backends
{
	public class FacebookService : MonoBehaviour
	{
	}
}
