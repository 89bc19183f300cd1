/*
 * Loads the scene named in GameManager's LoadSceneData asynchronously while showing its
 * description and a progress bar. Start resets the bar and requests the change.
 * LoadSceneAsyncByName polls the load each fixed update and passes the progress to
 * OnLoadLevelProgressUpdate, which fills the bar and, from _MaxScenePercent on, allows the scene
 * to activate.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

using GalroVan.HoverKing.UserInterfaces;

namespace GalroVan.HoverKing.Scenes
{
    public class LoadSceneControl : MonoBehaviour
    {
        public delegate bool            ProgressDelegate(float progress);

        [SerializeField]
        private ProgressBar             m_ProgressBar           = null;
        [SerializeField]
        private LocalizeText            m_Message               = null;

        /// <summary>
        /// Threshold for allowing activation; for example, a progress of 0.75 returns false, while
        /// 0.8 or more returns true.
        /// </summary>
        private float                   _MaxScenePercent        = 0.8f;

        public void RequestChangeScene(string sceneName)
        {
            StartCoroutine(LoadSceneAsyncByName(sceneName, OnLoadLevelProgressUpdate));
        }

        public static IEnumerator LoadSceneAsyncByName(string nextLevel, ProgressDelegate progressDelegate)
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(nextLevel);
            while (!async.isDone)
            {
                // The delegate is asked on every poll, so once it returns true,
                // allowSceneActivation is set again on each later poll.
                if (progressDelegate.Invoke(async.progress))
                {
                    async.allowSceneActivation = true;
                }
                yield return new WaitForFixedUpdate();
            }
        }

        private bool OnLoadLevelProgressUpdate(float progress)
        {
            m_ProgressBar.SetValue(progress);
            if (progress >= _MaxScenePercent)
                return true;
            return false;
        }

        private void Start()
        {
            SceneData       sceneData           = GameManager.Instance.LoadSceneData;

            if (null != m_ProgressBar)
                m_ProgressBar.SetValue(0.0f);

            m_Message.SetName(sceneData.DescriptionName);
            RequestChangeScene(sceneData.SceneName);
        }
    }
}
