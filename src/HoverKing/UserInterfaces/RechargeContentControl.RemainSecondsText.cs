/*
 * Declares one part of the partial RechargeContentControl: a Unity Text field,
 * m_RemainSecondsText, assigned in the inspector through SerializeField.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Utils;

namespace GalroVan.HoverKing.UserInterfaces
{
    public partial class RechargeContentControl : MonoBehaviour
    {
        [SerializeField]
        private Text m_RemainSecondsText;
    }
}
