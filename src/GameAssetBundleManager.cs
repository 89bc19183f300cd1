/*
 * Loads assets out of Unity asset bundles stored under the streaming assets folder and hands each
 * loaded asset to a callback the caller supplies. Each public Load method starts a coroutine that
 * first gets the bundle through DoItLoadAssetbundle, which serves it from an in-memory cache or
 * downloads it with UnityWebRequest, and then loads the named asset asynchronously from that
 * bundle. A bundle stays cached by name in m_AssetBundles once loaded. While its download is in
 * flight, its name sits in m_PrepareAssetbundleQueue, so other requests for the same bundle wait
 * instead of downloading it twice.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.Models;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

namespace GalroVan
{
    public class GameAssetBundleManager : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Cache of loaded bundles keyed by bundle name. Entries are added only after a successful
        /// download and are not removed anywhere in this class.
        /// </summary>
        Dictionary<string, AssetBundle> m_AssetBundles = new Dictionary<string, AssetBundle>();

        /// <summary>
        /// Names of bundles whose download is in progress. A name is added just before its request
        /// is sent and removed when that download finishes, whether it succeeded or failed.
        /// </summary>
        List<string> m_PrepareAssetbundleQueue = new List<string>();

        #endregion Fields

        #region Delegates and Events

        public delegate void DoComplatedLoadGameObject(GameObject createdgameobject);

        public delegate void DoComplatedLoadItem(GameObject createdgameobject, EItemCategories categories, ItemPropertyItem properties);

        public delegate void DoComplatedLoadMaterial(Material material);

        public delegate void DoComplatedLoadParticle(GameObject particle);

        private delegate IEnumerator DoloadedAssetbundle();

        #endregion Delegates and Events

        #region Methods

        /// <summary>
        /// Returns at once and delivers the result later through doAction. If the bundle or the
        /// asset fails to load, doAction is never called and the only trace is the error log.
        /// </summary>
        public void LoadGameObject(AssetbundleItem item, DoComplatedLoadGameObject doAction)
        {
            StartCoroutine(DoItLoadGameObectFromAssetbundle(item, doAction));
        }

        public void LoadMaterial(AssetbundleItem item, DoComplatedLoadMaterial doAction)
        {
            StartCoroutine(DoItLoadMaterialFromAssetbundle(item, doAction));
        }

        public void LoadParticle(AssetbundleItem item, DoComplatedLoadParticle doAction)
        {
            StartCoroutine(DoItLoadParticleFromAssetbundle(item, doAction));
        }

        private IEnumerator DoItLoadGameObectFromAssetbundle(AssetbundleItem item, DoComplatedLoadGameObject doItComplatedLoadGameObject)
        {
            Debug.Log(string.Format("GameAssetBundleManager, AssetBundle GameObject: {0}", item.ToString()));

            AssetBundle loadAssetBundle = null;
            // Yielding on the nested coroutine suspends this one until the bundle step completes.
            // That way loadAssetBundle has been set, or is still null on failure, before it is
            // checked below.
            yield return StartCoroutine(DoItLoadAssetbundle(item.AssetBundleName, (AssetBundle assetbundle) =>
            {
                loadAssetBundle = assetbundle;
            }));

            if (null == loadAssetBundle)
            {
                Debug.LogError(string.Format("GameAssetBundleManager, LoadAssetBundle is failed. AssetBundleName : {0}", item.ToString()));
                yield break;
            }

            // A name that is not in the bundle leaves request.asset null, which ends the coroutine
            // below with an error log.
            var request = loadAssetBundle.LoadAssetAsync<GameObject>(item.AssetName);
            yield return request;

            var loadAsset = request.asset;
            if (loadAsset == null)
            {
                Debug.LogError(string.Format("GameAssetBundleManager, LoadAsset is failed. AssetBundleName : {0}", item.ToString()));
                yield break;
            }

            doItComplatedLoadGameObject?.Invoke(request.asset as GameObject);
        }

        private IEnumerator DoItLoadMaterialFromAssetbundle(AssetbundleItem item, DoComplatedLoadMaterial doItComplatedLoadMaterial)
        {
            Debug.Log(string.Format("GameAssetBundleManager, AssetBundle Material : {0}", item.ToString()));

            AssetBundle loadAssetBundle = null;
            yield return StartCoroutine(DoItLoadAssetbundle(item.AssetBundleName, (AssetBundle assetbundle) =>
            {
                loadAssetBundle = assetbundle;
            }));

            if (null == loadAssetBundle)
            {
                Debug.LogError(string.Format("GameAssetBundleManager, LoadAssetBundle is failed. AssetBundleName : {0}", item.ToString()));
                yield break;
            }

            var request = loadAssetBundle.LoadAssetAsync<Material>(item.AssetName);
            yield return request;

            var loadAsset = request.asset;
            if (loadAsset == null)
            {
                Debug.LogError(string.Format("GameAssetBundleManager, LoadAsset is failed. AssetBundleName : {0}", item.ToString()));
                yield break;
            }

            doItComplatedLoadMaterial?.Invoke(request.asset as Material);
        }

        private IEnumerator DoItLoadParticleFromAssetbundle(AssetbundleItem item, DoComplatedLoadParticle doComplatedLoadParticle)
        {
            Debug.Log(string.Format("GameAssetBundleManager, AssetBundle Particle : {0}", item.ToString()));

            AssetBundle loadAssetBundle = null;
            yield return StartCoroutine(DoItLoadAssetbundle(item.AssetBundleName, (AssetBundle assetbundle) =>
            {
                loadAssetBundle = assetbundle;
            }));

            if (null == loadAssetBundle)
            {
                Debug.LogError(string.Format("GameAssetBundleManager, LoadAssetBundle is failed. AssetBundleName : {0}", item.ToString()));
                yield break;
            }

            // Particles are loaded as GameObject prefabs along the same path as LoadGameObject;
            // only the callback type differs.
            var request = loadAssetBundle.LoadAssetAsync<GameObject>(item.AssetName);
            yield return request;

            var loadAsset = request.asset;
            if (loadAsset == null)
            {
                Debug.LogError(string.Format("GameAssetBundleManager, LoadAsset is failed. AssetBundleName : {0}", item.ToString()));
                yield break;
            }
            doComplatedLoadParticle?.Invoke(request.asset as GameObject);
        }

        /// <summary>
        /// The bundle is handed back through DoAction because a coroutine cannot return a value.
        /// DoAction is called at most once and only with a non-null bundle, since only non-null
        /// results are ever cached.
        /// </summary>
        private IEnumerator DoItLoadAssetbundle(string assetbundleName, UnityAction<AssetBundle> DoAction)
        {
            // 다른 곳에서 내가 로딩하려고 하는 어셋번들을 로딩중이면 대기한다.
            bool bWait = false;
            lock (m_PrepareAssetbundleQueue)
            {
                bWait = m_PrepareAssetbundleQueue.Contains(assetbundleName);
            }
            // Waits one frame at a time while another coroutine downloads the same bundle. The
            // loop ends when that bundle reaches the cache, or when its name leaves the queue
            // because the other download failed. In the failure case the cache check below misses,
            // and this coroutine starts its own download.
            while (bWait && !m_AssetBundles.ContainsKey(assetbundleName))
            {
                yield return null;
                lock (m_PrepareAssetbundleQueue)
                {
                    bWait = m_PrepareAssetbundleQueue.Contains(assetbundleName);
                }
            }

            if (m_AssetBundles.ContainsKey(assetbundleName))
            {
                Debug.Log(string.Format("GameAssetBundleManager, Asset bundle load from memory. AssetBundleName : {0}", assetbundleName));
                DoAction(m_AssetBundles[assetbundleName]);
                yield break;
            }

            // 런타임에 사용할 어셋번들의 전체 경로를 구한다.
            string fullPath = FindRuntimeAssetbundlePath(assetbundleName);

            // The 0 is the CRC argument, so the downloaded bundle is not CRC-checked. The using
            // block disposes the request on every exit, including the yield break paths.
            using (UnityWebRequest r = UnityWebRequestAssetBundle.GetAssetBundle(fullPath, 0))
            {
                // The name is registered only after the cache check and right before sending. This
                // is what makes later callers for this bundle wait in the loop above.
                lock (m_PrepareAssetbundleQueue)
                {
                    m_PrepareAssetbundleQueue.Add(assetbundleName);
                }

                yield return r.SendWebRequest();

                // On a network error the name is released from the queue so that waiting callers
                // stop waiting, and DoAction is not called.
                if (r.isNetworkError)
                {
                    Debug.Log(string.Format("GameAssetBundleManager, UnityWebRequest.GetAssetBundle Error, FullPath : {0}", fullPath));
                    lock (m_PrepareAssetbundleQueue)
                    {
                        m_PrepareAssetbundleQueue.Remove(assetbundleName);
                    }
                    yield break;
                }

                var loadResult = DownloadHandlerAssetBundle.GetContent(r);
                if (null != loadResult)
                {
                    // The bundle is cached before its queue entry is released, so a waiter that
                    // wakes after the release finds it in m_AssetBundles instead of starting a
                    // second download.
                    m_AssetBundles[assetbundleName] = loadResult;

                    Debug.Log(string.Format("GameAssetBundleManager, Asset bundle load. AssetBundleName : {0}", assetbundleName));
                    DoAction(loadResult);
                    lock (m_PrepareAssetbundleQueue)
                    {
                        m_PrepareAssetbundleQueue.Remove(assetbundleName);
                    }
                    yield break;
                }

                // Reached when the request completed but produced no bundle. The queue entry is
                // still released, so waiters fall through to their own attempt.
                Debug.LogError(string.Format("GameAssetBundleManager, Asset bundle load failed. AssetBundleName : {0}", assetbundleName));
                lock (m_PrepareAssetbundleQueue)
                {
                    m_PrepareAssetbundleQueue.Remove(assetbundleName);
                }
            }
        }

        private void OnDisable()
        {
            Release();
        }

        public void Release()
        {
        }

        /// <summary>
        /// 어셋번들의 폴더 위치를 찾는다.
        /// </summary>
        /// <param name="assetbundleName">게임에서 빌드된 어셋번들의 한개의 파일 이름</param>
        /// <returns></returns>
        private string FindRuntimeAssetbundlePath(string assetbundleName)
        {
            // 현재 실행 시스템의 플렛폼 종류를 알아낸다.
            string platformFolderForAssetBundles = string.Empty;

            // Maps the running platform to its build folder name; both the Windows editor and the
            // Windows player use the Windows folder. Any other platform leaves the folder empty,
            // and the path becomes streamingAssetsPath/AssetBundles/name.
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                    platformFolderForAssetBundles = "StandaloneWindows";
                    break;

                case RuntimePlatform.IPhonePlayer:
                    platformFolderForAssetBundles = "iOS";
                    break;

                case RuntimePlatform.Android:
                    platformFolderForAssetBundles = "Android";
                    break;
            }

            // 어셋번들과 특정 플랫폼 I/O를 고려하여 경로를 만든다.
            // Application.streamingAssetsPath/AssetBundles/PLATFORM/
            string translatedPath = Application.streamingAssetsPath;
            string assetBundleManifestFolder = Path.Combine("AssetBundles", platformFolderForAssetBundles);
            string loadRuntimePlatformAssetBundleManifestFolder = Path.Combine(translatedPath, assetBundleManifestFolder);

            // 어셋번들의 정식 경로를 만든다.
            // Application.streamingAssetsPath/AssetBundles/PLATFORM/ASSETBUNDLENAME
            string runtimeAssetbundleFileName = Path.Combine(loadRuntimePlatformAssetBundleManifestFolder, assetbundleName);

            // 어셋번들 경로 문자열이 types://file을 포함하고 있지 않으면 포함시킨다.
            if (!runtimeAssetbundleFileName.Contains(@"://"))
            {
                runtimeAssetbundleFileName = @"file://" + runtimeAssetbundleFileName;
            }

            Debug.Log(string.Format("GameAssetBundleManager, Platform : {0}, Assetbundle FullPath : {1}", platformFolderForAssetBundles, runtimeAssetbundleFileName));
            return runtimeAssetbundleFileName;
        }

        #endregion Methods
    }
}
