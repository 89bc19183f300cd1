/*
 * Shows a text's starting string followed by a growing run of m_RoundText marks, adding one every
 * half second from a coroutine started in Start. Once m_RoundCount marks are shown it strips them
 * and starts over, or stops after one run when m_Repeated is false.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan
{
    /// <summary>
    /// 대기 중인 텍스트를 보여준다.
    /// ex) standing by ...
    /// </summary>
    public class CheckingText : MonoBehaviour
    {
        private Text m_Text = null;
        [SerializeField]
        private int m_RoundCount = 5;
        [SerializeField]
        private string m_RoundText = ".";
        [SerializeField]
        private bool m_Repeated = true;

        private string m_BaseText = string.Empty;

        void Start()
        {
            m_Text = GetComponent<Text>();
            m_BaseText = m_Text.text;
            StartCoroutine(DoRoundTextIncrease());
        }

        private IEnumerator DoRoundTextIncrease()
        {
            var currentRoundCount = 0;
            // With m_Repeated false the loop exits after m_RoundCount appends and the marks stay
            // on screen.
            while(m_Repeated || currentRoundCount < m_RoundCount)
            {
                if(m_RoundCount <= currentRoundCount)
                {
                    var temp = m_Text.text;
                    // With the defaults "." and 5, "standing by....." loses its last five
                    // characters and becomes "standing by" again.
                    temp = temp.Remove(temp.Length - currentRoundCount, currentRoundCount);
                    
                    m_Text.text = temp;
                    currentRoundCount = 0;
                }
                yield return new WaitForSeconds(0.5f);
                m_Text.text += m_RoundText;
                ++currentRoundCount;
            }
        }
    }
}
