/*
 * Serializable holder for one address string, empty by default.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.Developments
{
    [Serializable]
    public class CosmosAddress
    {
        public string Address = string.Empty;
    }
}
