/*
 * Tutorial game room marked as development, with a button back to the development main menu.
 */
using GalroVan.HoverKing.Scenes;
using UnityEngine.SceneManagement;

namespace GalroVan.HoverKing.Developments
{
    public class DevelopmentTutorialGameRoomControl : TutorialGameRoomControl
    {
        protected override bool IsDevelopment()
        {
            return true;
        }

        public void OnClicked_GotoMainMenu()
        {
            // Time scale persists across scene loads, so it is reset before leaving.
            UnityEngine.Time.timeScale = 1.0f;

            SceneManager.LoadScene(DevelopmentMainMenuControl.SceneMainMenu);
        }
    }
}
