using UnityEngine;
using UnityEngine.SceneManagement;

namespace GalroVan.HoverKing.Scenes
{
    /// <summary>
    /// Base of the scene controls. Every scene after the first one runs on the GameManager that
    /// the first scene keeps across loads; a scene control starts its scene through DoStart.
    /// </summary>
    public abstract class SceneControl : MonoBehaviour
    {
        /// <summary>
        /// Development scenes are opened on their own for testing, so they start without the
        /// first scene.
        /// </summary>
        protected virtual bool IsDevelopmentScene()
        {
            return false;
        }

        protected virtual void DoStart()
        {
        }

        /// <summary>
        /// Store sections show the store's products, so a section opens only once purchasing has
        /// been initialised.
        /// </summary>
        protected bool CanChanageSection()
        {
            return GameManager.Instance.IAPController.IsInitalized();
        }

        private void Start()
        {
            // A game scene opened without the first scene has no GameManager, so it goes back to
            // the first scene, which signs in and comes here again.
            if (null == GameManager.Instance && false == IsDevelopmentScene())
            {
                SceneManager.LoadScene(GameManager.GameVersionSceneName);
                return;
            }

            DoStart();
        }
    }
}
