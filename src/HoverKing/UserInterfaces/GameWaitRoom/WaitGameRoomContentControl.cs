using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GalroVan.HoverKing.UserInterfaces.GameWaitRoom
{
    /// <summary>
    /// One race league's entry in the wait room; a click asks to enter that league.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class WaitGameRoomContentControl : MonoBehaviour
    {
        [SerializeField]
        private int m_RaceLeagueId = 1;

        public void InitializeEvents(UnityAction<int> onDoItClicked)
        {
            GetComponent<Button>().onClick.AddListener(() => onDoItClicked?.Invoke(m_RaceLeagueId));
        }
    }
}
