/*
 * Counts down a recharge wait and shows it as minutes and seconds. Update subtracts each frame's
 * time from the stored milliseconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces
{
    /// <summary>
    /// 티켓 충전 중임을 표시하기 위한 컨트롤.
    /// </summary>
    public partial class RechargeContentControl : MonoBehaviour
    {
        [SerializeField]
        private Text m_Time = null;

        long seconds;

        public void Initalize(long seconds)
        {
            // Stored in milliseconds: 300 becomes 300000, shown as 05:00.
            this.seconds = seconds * 1000;
        }

        private void Update()
        {
            seconds -= (long)(Time.deltaTime * 1000);
            m_Time.text = DisplayTime(seconds);
        }

        private string DisplayTime(long milisec){
            System.TimeSpan timeSpan = System.TimeSpan.FromMilliseconds (milisec);
            string retValue = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
            // Once the count goes below zero, the fixed text "0 : 00" is shown.
            if(0 > milisec)
            {
                return "0 : 00";
            }

            return retValue;
        }
    }
}
