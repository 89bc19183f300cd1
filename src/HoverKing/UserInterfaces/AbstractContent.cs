/*
 * Abstract MonoBehaviour base whose subclasses receive a ContentManager.IContentArgment through
 * InitalizeArgment; it also declares a parameterless callback delegate type.
 */
using UnityEngine;

using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.Managers;
using GalroVan.Models;

namespace GalroVan.HoverKing.UserInterfaces
{
    public abstract class AbstractContent : MonoBehaviour
    {
        public delegate void OnDoItComplatedAnimated();

        public abstract void InitalizeArgment(ContentManager.IContentArgment argment);
    }
}
