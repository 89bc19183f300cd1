/*
 * A development scene for UI animation tests. On start it creates one Image for each consumable
 * item that is not an item box and for each resource, parents them under the item image area and
 * keeps them in a list. Ease buttons call Make, which copies a random image from that list into
 * the first canvas found and tweens each copy in from a fixed screen point to near a marker
 * object. A separate handler counts down on the pressed button's label through iTween callbacks,
 * while showing and then removing a progress circle.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using GalroVan.Models;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.Backends.Protocols.Games;


namespace GalroVan.HoverKing.Developments
{
    /// <summary>
    /// Starts through the base SceneControl's DoStart hook.
    /// </summary>
    public class UIAnimationSceneControl : SceneControl
    {
        /// <summary>
        /// Its transform becomes the parent of the preview images built in DoStart.
        /// </summary>
        [SerializeField]
        private CanvasRenderer m_ItemImages;

        /// <summary>
        /// Each tweened copy comes to rest at this marker's position plus a random offset, and
        /// takes its rotation.
        /// </summary>
        [SerializeField]
        private GameObject m_MovedPosition;

        [SerializeField]
        private Dropdown m_Dropdown;

        //
        private List<Image> m_Created = new List<Image>();

        //
        private GameObject m_Circle;
        /// <summary>
        /// Holds the label value read when a countdown starts; it is written back on completion so
        /// the button shows its starting number again.
        /// </summary>
        private int m_Seconds;
        private int m_Index;

        public UIAnimationSceneControl()
        {

        }

        /// <summary>
        /// Returning true marks this scene as a development scene for the base class.
        /// </summary>
        protected override bool IsDevelopmentScene()
        {
            return true;
        }

        protected override void DoStart()
        {
            // 
            foreach (ConsumeItemItem item in GameAssetsManager.Instance.GetItems().Items)
            {
                // Exclude item box.
                if (EItemCategories.ItemBox == item.Category)
                {
                    // Item boxes get no preview image.
                    continue;
                }

                // make a game object
                GameObject gameObj = new GameObject(item.Name);
                Image image = gameObj.AddComponent<Image>();
                {
                    // make a sprite
                    image.sprite = (ResourceLoader.GetSpriteFromSpriteAtlas(item));
                    // Keeps the sprite's proportions inside whatever rect size the layout gives.
                    image.preserveAspect = true;
                }

                // set a parent
                RectTransform rect = gameObj.GetComponent<RectTransform>();
                // SetParent is only called when a RectTransform exists; adding a UI Image gives
                // the object one.
                if (null != rect)
                {
                    rect.SetParent(m_ItemImages.transform);
                }

                // enable
                gameObj.SetActive(true);

                //
                m_Created.Add(image);
            }

            // Resources go through the same steps as items, without a category filter, and into
            // the same list.
            foreach (ResourceItem item in GameAssetsManager.Instance.GetResource().Items)
            {
                // make a game object
                GameObject gameObj = new GameObject(item.Name);
                Image image = gameObj.AddComponent<Image>();
                {
                    // make a sprite
                    image.sprite = (ResourceLoader.GetSpriteFromSpriteAtlas(item));
                    image.preserveAspect = true;
                }

                // set a parent
                RectTransform rect = gameObj.GetComponent<RectTransform>();
                if (null != rect)
                {
                    rect.SetParent(m_ItemImages.transform);
                }

                // enable
                gameObj.SetActive(true);

                //
                m_Created.Add(image);
            }
        }

        // make circular progress
        public void OnClicked_MakeCircle(int seconds)
        {
            // Get current selected object.
            m_Circle = EventSystem.current.currentSelectedGameObject;

            //
            Text textString = m_Circle.GetComponentInChildren<Text>();
            // The label's number is stored before the tween starts, and int.Parse throws if the
            // label is not an integer. The tween itself counts down from the seconds argument, not
            // from this label value.
            m_Seconds = int.Parse(textString.text);

            // make a tweening
            iTween.ValueTo(m_Circle,
                           iTween.Hash("from", seconds,
                                       "to", 0,
                                       "time", seconds,
                                       "onupdate", "OnMakeCircleUpdateChangeValue",
                                       "onupdatetarget", gameObject,
                                       "oncomplete", "OnMakeCircleCompleted",
                                       "oncompletetarget", gameObject));

            // Create a circle progress.
            GameManager.Instance.MakeProgressCircle();
        }

        //
        void OnMakeCircleUpdateChangeValue(float value)
        {
            // Rounds the tweened float, so 2.4 shows as 2 and 2.6 shows as 3.
            int newSeconds = Mathf.RoundToInt(value);
            // Looks the label up again on every update, on the object stored when the countdown
            // began.
            Text textString = m_Circle.GetComponentInChildren<Text>();
            if (null != textString)
            {
                // iTween runs the int seconds value to 0 as a float, and the label shows each
                // updated value rounded.
                textString.text = newSeconds.ToString();
            }
        }

        //
        void OnMakeCircleCompleted()
        {
            // Restores the number read at the start, then removes the progress circle created in
            // OnClicked_MakeCircle.
            Text textString = m_Circle.GetComponentInChildren<Text>();
            textString.text = m_Seconds.ToString();

            //
            GameManager.Instance.RemoveProgressCircle();
        }

        //
        public void OnValueChanged(int index)
        {
            m_Index = index;
        }

        /// <summary>
        /// Each ease button only chooses the iTween ease type that Make uses.
        /// </summary>
        public void OnClicked_EaseOutBack()
        {
            Make(iTween.EaseType.easeOutBack);
        }

        public void OnClicked_EaseOutBound()
        {
            Make(iTween.EaseType.easeOutBounce);
        }

        public void OnClicked_EaseOutOuad()
        {
            Make(iTween.EaseType.easeOutQuad);
        }

        public void OnClicked_EaseOutQuart()
        {
            Make(iTween.EaseType.easeOutQuart);
        }

        public void OnClicked_EaseOutCirc()
        {
            Make(iTween.EaseType.easeOutCirc);
        }

        public void OnClicked_EaseOutCubic()
        {
            Make(iTween.EaseType.easeOutCubic);
        }

        public void OnClicked_EaseOutElastic()
        {
            Make(iTween.EaseType.easeOutElastic);
        }

        /// <summary>
        /// Needs a canvas in the scene and at least one image from DoStart. With an empty list,
        /// Random.Range(0, 0) returns 0 and the index is out of range.
        /// </summary>
        private void Make(iTween.EaseType kind)
        {
            // Find a canvas.
            Canvas canvas = FindObjectOfType<Canvas>();

            //
            if (null != canvas)
            {
                // Current game object
                Image item = m_Created[Random.Range(0, m_Created.Count)];

                //
                for (int i = 0; i < Random.Range(20, 30); ++i)
                {
                    // The loop bound draws a new Random.Range(20, 30) on every check, so at least
                    // 20 and at most 29 copies are made. The loop stops at the first draw that is
                    // not above the current index.
                    GameObject gameObj = new GameObject(item.name);
                    if (null != gameObj)
                    {
                        Image image = gameObj.AddComponent<Image>();
                        // Every copy shares the source image's sprite and is named after the
                        // source object.
                        image.sprite = item.sprite;

                        // Move item image into canvas.
                        gameObj.transform.SetParent(canvas.transform);

                        // Set a base position.
                        float randPosX = m_MovedPosition.transform.position.x + Random.Range(0.0f, 1f);
                        // Each copy lands up to one world unit right of and above the marker.
                        float randPosY = m_MovedPosition.transform.position.y + Random.Range(0.0f, 1f);
                        Vector3 randPos = new Vector3(randPosX, randPosY, 0.0f);
                        // The marker's rotation is copied onto each copy.
                        gameObj.transform.SetPositionAndRotation(
                            randPos,
                            m_MovedPosition.transform.rotation
                            );
                        // Staggered start delay of 0 to 0.6 s spreads the copies out; each copy
                        // is destroyed when its delay and 2 s of movement are over.
                        float delay = Random.Range(0f, 0.6f);

                        //
                        Object.Destroy(gameObj, 2f + delay);

                        // Make to animation.
                        iTween.MoveFrom(gameObj, iTween.Hash(
                                                            "position", new Vector3(Screen.width / 2, 0.0f, 0.0f),
                                                            "time", 2f,
                                                            "easetype", kind,
                                                            "delay", delay));
                    }
                }
            }
        }

        void OnMoveCompleted()
        {

        }
    }
}
