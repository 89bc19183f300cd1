using System;
using UnityEngine;
using UnityEngine.UI;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Utils;

namespace GalroVan.HoverKing.UserInterfaces
{
    public class RechargeContentControl : MonoBehaviour
    {
        [SerializeField]
        private Text m_RemainSecondsText;

        /// <summary>
        /// Shown as minutes and seconds only; hours are dropped, e.g. 3725 seconds shows "02:05".
        /// </summary>
        public void Initalize(long remainSeconds)
        {
            TimeSpan time = TimeSpan.FromSeconds(remainSeconds);
            m_RemainSecondsText.text = time.ToString("mm\\:ss");
        }
    }
}
