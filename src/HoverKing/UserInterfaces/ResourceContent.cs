/*
 * Content page showing one resource icon and an animated count. InitalizeArgment starts a slow,
 * endless rotation of the effect image and loads the sprite from the named atlas. It then tweens
 * the displayed number to the given amount over 0.6 s, with iTween calling UpdateResourceCount on
 * each step.
 */
using UnityEngine;
using UnityEngine.UI;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Utils;

namespace GalroVan.HoverKing.UserInterfaces
{
	public class ResourceContent : AbstractContent
	{
		#region -- Variables ---------------------------
        [SerializeField] private Image m_Content = null;
        [SerializeField] private Text m_CountText = null;
        [SerializeField] private Image m_Effect = null;

        private int m_ResourceCount = 0;
        #endregion

		public override void InitalizeArgment(ContentManager.IContentArgment argment)
		{
            DoAnimation();

            var content = argment as ContentManager.ResourceContentArgment;
        
            m_Content.sprite = ResourceLoader.GetSpriteFromSpriteAtlas(content.SpriteAtlasName, content.SpriteName);
            m_ResourceCount = content.ResourceCount;
            
            // The tween always starts at 1000, so an amount of 50 counts down from 1000 to 50 and
            // an amount of 5000 counts up.
            int from = 1000;
            iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", from,
                "to", m_ResourceCount,
                "time", 0.6f,
                "onUpdate", "UpdateResourceCount"
            ));
        }

        /// <summary>
        /// Called by name through iTween's onUpdate, so renaming the method breaks the counter.
        /// iTween tweens the integer bounds as floats and sends a float.
        /// </summary>
        void UpdateResourceCount(float value)
        {
            int newCount = Mathf.RoundToInt(value);
            m_CountText.text = newCount.ToString();
        }
        void DoAnimation()
        {
            // RotateBy amounts are in full turns, so 0.5 is half a turn over 60 s, repeated for as
            // long as the object lives.
            iTween.RotateBy(m_Effect.gameObject, iTween.Hash(
                "z", 0.5f,
                "time", 60.0f,
                "easetype", iTween.EaseType.linear,
                "looptype", iTween.LoopType.loop
            ));
        }
	}
}
