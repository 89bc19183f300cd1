/*
 * When OnComplatedAnim runs, it sets the global time scale to 0.01, nearly stopping time-based
 * updates.
 */
using UnityEngine;

namespace GalroVan.HoverKing
{
    public class TutorialAnimation : MonoBehaviour
    {
        public void OnComplatedAnim()
        {
            Time.timeScale = 0.01f;

            Debug.Log("TutariolAnimation time scale changed. 0.01f");
        }
    }
}
