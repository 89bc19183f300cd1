/*
 * Base behaviour for a spawned consumable item. Initialize looks up the item's properties, stores
 * the callbacks, sets a life time and starts DoItExecute. That coroutine raises the appear
 * callback, then each frame does what the subclass overrides pick: ride above the source, home
 * toward the target or stick to the source. It raises the explosion callback once CanExplosion and
 * IsExplosion both hold. When life runs out, or after an explosion, ConsumeItemRemove raises the
 * remove callback, calls OnRemove and destroys the object. lifeSeconds is shared by the owned,
 * follow and main loops, and each of them spends it.
 */
using GalroVan.HoverKing.Backends.Protocols.Games;
using UnityEngine;
using GalroVan.HoverKing.Managers;
using System.Collections;
using GalroVan.HoverKing.Games;

namespace GalroVan.HoverKing.Games
{
	public abstract class AbstractConsumeItem : MonoBehaviour
	{
		/// <summary>
		/// Initialize stores these callbacks, and each one is null-checked before it is raised, so
		/// any of them may be null.
		/// </summary>
		public delegate void OnDoAppear (HoverController ownerHover, HoverController destHover, AbstractConsumeItem item);
		private OnDoAppear onDoItAppear;

		public delegate bool OnDoCreated (HoverController ownerHover, HoverController destHover, AbstractConsumeItem item);

		public delegate void OnDoExplosion (HoverController ownerHover, HoverController destHover, AbstractConsumeItem item);
		private OnDoExplosion m_DoItExplosion;

		public delegate void OnDoRemove (HoverController ownerHover, AbstractConsumeItem item);
		private OnDoRemove onDoItRemove;

		public abstract EItemCategories GetCategories ();

		/// <summary>
		/// Extra life for owned items, spent riding above the source before they act. Example:
		/// DurationSeconds 5 gives lifeSeconds 6 and ownedExecuteSeconds 1.
		/// </summary>
		private const float OwnedSeconds = 1.0f;

		private float ownedExecuteSeconds;
		private float lifeSeconds;
		
		public class CreatedItemArgments
		{
			public long createdItemId;
			public int consumeItemId;
			
			public HoverController sourceHover;
			public HoverController destHover;
		}

		private Models.ItemPropertyItem m_ItemProperties;
		public Models.ItemPropertyItem Properties
		{
			get
			{
				return m_ItemProperties;
			}
		}

		protected CreatedItemArgments m_Argments;
		public CreatedItemArgments Argments
		{
			get
			{
				return m_Argments;
			}
		}

		public long CreatedItemId ()
		{
			return m_Argments.createdItemId;
		}
		
		public int ConsumeItemId ()
		{
			return m_Argments.consumeItemId;
		}
		
		public void Initialize (bool bOwner, CreatedItemArgments argments, OnDoCreated onDoItCreated, OnDoAppear onDoItAppear, OnDoExplosion onDoItExplosion, OnDoRemove onDoItRemove)
		{
			Models.ConsumeItemItem consumeItem = GameAssetsManager.Instance.GetItems().FindItem(argments.consumeItemId);
			// With an unknown id the item is removed before any state is stored or the life loop
			// starts.
			if (null == consumeItem)
			{
				Debug.LogError(string.Format("AbstractConsumeItem, ConsumeItem is not found. ConsumeItemId : {0}", argments.consumeItemId));
				ConsumeItemRemove();
				return;
			}
			
			m_ItemProperties = consumeItem.ItemProperty;
			m_Argments = argments;

			m_DoItExplosion = onDoItExplosion;
			this.onDoItRemove = onDoItRemove;
			this.onDoItAppear = onDoItAppear;

			// The created callback runs before the life time is set and before OnInitalized.
			if (null != onDoItCreated)
				onDoItCreated(m_Argments.sourceHover, m_Argments.destHover, this);

			lifeSeconds = this.Properties.DurationSeconds;
			if (IsOwned())
			{
				lifeSeconds += OwnedSeconds;
				this.ownedExecuteSeconds = OwnedSeconds;
			}

			OnInitalized();

			// Starts the loop last, so OnInitalized overrides already see the arguments and
			// properties.
			StartCoroutine(DoItExecute());
		}

		/// <summary>
		/// Raises the initalized event.
		/// </summary>
		protected virtual void OnInitalized ()
		{

		}

		/// <summary>
		/// 필요하다면 재정의 하여 Item이 타겟을 추적하는지 알려 주는 함수
		/// </summary>
		/// <returns><c>true</c>, 타겟을 추적, <c>false</c> 타겟을 추적하지 않음.</returns>
		protected virtual bool IsFollowItem ()
		{
			return false;
		}

		/// <summary>
		/// 필요하다면 재정의 하여 Item이 Source를 추적하는지 알려 주는 함수
		/// </summary>
		/// <returns><c>true</c>, 타겟을 추적, <c>false</c> 타겟을 추적하지 않음.</returns>
		protected virtual bool IsFollowSource ()
		{
			return false;
		}

		protected virtual bool IsOwned ()
		{
			return false;
		}

		protected virtual bool IsExplosion ()
		{
			return false;
		}

		protected virtual bool CanExplosion ()
		{
			return false;
		}

		/// <summary>
		/// 지속시간이 끝나거나 무언가에 의해 삭제되기 이전에 호출 되는 함수.
		/// </summary>
		protected virtual void OnRemove ()
		{
		}

		private IEnumerator DoItExecuteOwned ()
		{
			// Runs once per rendered frame, keeping the item one unit along the source's up axis.
			while (0 < ownedExecuteSeconds)
			{
				ownedExecuteSeconds -= Time.deltaTime;
				Transform tr = m_Argments.sourceHover.gameObject.transform;
				transform.position = tr.position + (tr.up * 1.0f);
				
				lifeSeconds -= Time.deltaTime;
				yield return null;
			}
		}

		/// <summary>
		/// Homes toward the destination: t grows by fixedDeltaTime over DurationSeconds, so the
		/// lerp reaches the target at t = 1; it stops early once CanExplosion holds. Like the owned
		/// ride, it spends the item's life time, and it stops when that runs out.
		/// </summary>
		protected IEnumerator DoItExecuteFollow ()
		{
			HoverController dest = this.m_Argments.destHover;
			// Without a target the follow ends at once and DoItExecute goes on with its other
			// steps.
			if (null == dest) {
				yield break;
			}
			Transform tr = this.gameObject.transform;
			float t = 0.0f;
			while (t < 1.0f && 0.0f < lifeSeconds)
			{
				Vector3 relativePos = dest.gameObject.transform.position - tr.position;
				Quaternion rotation = Quaternion.LookRotation(relativePos);

				// Turns a tenth of the remaining angle toward the target each fixed step.
				gameObject.transform.rotation = Quaternion.Slerp(tr.rotation, rotation, 0.1f);

				
				// Example: DurationSeconds 2 and fixedDeltaTime 0.02 add 0.01 per step, so 100
				// steps. The lerp starts from the already moved position, so the item closes in
				// faster than linearly.
				t += Time.fixedDeltaTime / Properties.DurationSeconds;
				lifeSeconds -= Time.fixedDeltaTime;
				this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, dest.gameObject.transform.position, t);
				yield return new WaitForFixedUpdate();

				// Checked after the wait, so the distance test uses the position just set.
				if (this.CanExplosion ())
					break;
			}
		}

		private IEnumerator DoItExecute ()
		{
			// The appear callback fires only when the item has a positive appear effect id.
			if (0 < this.Properties.AppearEffectId)
			{
				OnDoItAppear();

				Debug.LogFormat("abstractconsumeitem, OnDoItAppear, Categories : {0}, ConsumeItemId : {1}", this.GetCategories(), this.ConsumeItemId());
			}
			while (0.0f < lifeSeconds)
			{
				// The owned ride can run only once, because it leaves ownedExecuteSeconds at or
				// below zero.
				if ((IsOwned() && 0 < ownedExecuteSeconds))
				{
					yield return StartCoroutine(DoItExecuteOwned());
				}

				if (IsFollowItem())
				{
					// Each run starts t again at 0, so while IsFollowItem holds, following resumes
					// every frame until life ends or explosion.
					yield return StartCoroutine(DoItExecuteFollow());
				}
				
				if (IsFollowSource())
				{
					transform.position = m_Argments.sourceHover.transform.position;
					transform.rotation = m_Argments.sourceHover.transform.rotation;
				}

				// Both conditions must hold; an explosion leaves the loop, and removal follows.
				if (CanExplosion() && IsExplosion())
				{
					OnDoItExplosion();
					break;
				}

				lifeSeconds -= Time.deltaTime;
				yield return null;
			}			
			
			ConsumeItemRemove();
		}

		private void ConsumeItemRemove ()
		{
			// The remove callback runs before OnRemove, and Destroy takes effect after the current
			// frame's update.
			if (null != onDoItRemove)
				onDoItRemove(m_Argments.sourceHover, this);

			OnRemove();

			Destroy(gameObject);
		}

		protected virtual void OnUpdate ()
		{
			
		}

		protected void OnDoItExplosion ()
		{
			if (null != m_DoItExplosion)
				m_DoItExplosion(m_Argments.sourceHover, m_Argments.destHover, this);
		}

		protected void OnDoItAppear ()
		{
			if (null != onDoItAppear)
				onDoItAppear(m_Argments.sourceHover, m_Argments.destHover, this);
		}
	}
}
