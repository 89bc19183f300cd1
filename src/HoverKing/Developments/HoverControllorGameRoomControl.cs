using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Scenes;
using GalroVan.Models;
using System.Collections.Generic;
using UnityEngine;

namespace GalroVan.HoverKing.Developments
{
	public class HoverControllorGameRoomControl : RaceGameRoomControl
	{
		[SerializeField] GameObject m_AutomateRoad = null;

		/// <summary>
		/// These four fields are only written here, copied from the hover's parent while racing;
		/// changing them does not steer the hover.
		/// </summary>
		public float			ValueAccel = 0.0f;				// 엑셀
		public float			ValueBreak = 0.0f;				// 브레이크
		public float			ValueEBrake = 0.0f;				// 비상브레이크
		public float			ValueSteer = 0.0f;				// 왼쪽, 오른쪽

		protected override bool OnCollectCreatedItem(int createdItemBoxId, Gamer collectGamer)
		{
			// Every item box collection returns false and grants nothing.
			return false;
		}

		protected override void OnFixedUpdated()
		{

		}

		protected override void OnUpdated()
		{
			if (null != OwnerHoverController)
			{
				// A null event is passed, so steering takes the same handler path as the on-screen
				// buttons.
				if (Input.GetKeyDown(KeyCode.LeftArrow))
				{
					this.userInterface.OnClickedLeftPointerDown(null);
				}
				if (Input.GetKeyUp(KeyCode.LeftArrow))
				{
					this.userInterface.OnClickedLeftPointerUp(null);
				}


				if (Input.GetKeyDown(KeyCode.RightArrow))
				{
					this.userInterface.OnClickedRightPointerDown(null);
					
				}
				if (Input.GetKeyUp(KeyCode.RightArrow))
				{
					this.userInterface.OnClickedRightPointerUp(null);
				}

				
				// Pressing is ignored before the race starts but releasing always clears, so a key
				// held down since before the start must be pressed again to accelerate.
				if (Input.GetKeyDown(KeyCode.UpArrow) && this.m_IsRaceStarted == true)
				{
					OwnerHoverController.Parent.SetAccel(1);
				}
				if (Input.GetKeyUp(KeyCode.UpArrow))
				{
					OwnerHoverController.Parent.SetAccel(0);
				}


				if (Input.GetKeyDown(KeyCode.DownArrow) && this.m_IsRaceStarted == true)
				{
					OwnerHoverController.Parent.SetBrake(1);
				}
				if (Input.GetKeyUp(KeyCode.DownArrow))
				{
					OwnerHoverController.Parent.SetBrake(0);
				}

				if (this.m_IsRaceStarted == true)
				{
					Transform ownerHoverTransform = this.OwnerHoverController.transform;
					// Only x and z follow the hover; the road keeps its own height.
					this.m_AutomateRoad.transform.position = new Vector3(ownerHoverTransform.position.x, m_AutomateRoad.transform.position.y, ownerHoverTransform.position.z);

					ValueAccel = OwnerHoverController.Parent.accelInput;
					ValueBreak = OwnerHoverController.Parent.brakeInput;
					ValueEBrake = OwnerHoverController.Parent.ebrakeInput;
					ValueSteer = OwnerHoverController.Parent.steerInput;
				}
			}
		}

		protected override void OnPreStart()
		{
			this.m_GameRoom.RaceLineId = 1;
			this.m_GameRoom.RaceCourseId = 2;
		}

		protected override void OnStarted(int raceCourseId)
		{
			base.OnStarted(raceCourseId);

			// A course id of 0 is treated as an error and no hover is created.
			if (raceCourseId == 0)
			{
				this.OnError();
				return;
			}

            List<HoverItem> items = GameAssetsManager.Instance.GetHovers().Hovers;
            HoverItem item = items[Random.Range(0, items.Count)];

			// The hover id is fixed at 2 whatever course was chosen.
			this.OnClicked_Started(2);
		}

		void OnClicked_Started(int hoverId)
		{
			this.userInterface.ActivateRank(false, 0);
			this.userInterface.RegisterMovementClicked(null, null);

            EquipList equipList = new EquipList();

			equipList.HoverId = hoverId;

            Gamer createdGamer = new MyGamer(System.Guid.NewGuid().ToString(), equipList);

			this.CreateHover(createdGamer, this.m_GameRoom.RaceLineId, OnComplatedMyCreatedHover);
		}

		protected void OnComplatedMyCreatedHover(Gamer createdGamer, HoverController hoverController)
		{
			base.OnComplatedMyCreatedHover(createdGamer, hoverController, this.OnClickedOwnedConsumeItemElement, this.OnClickedUnOwnedConsumeItemElement);

			this.SetGameRoomStatus(Backends.Protocols.Columbus.GameRoomStatus.GameRoomCountDownStarted);
			this.userInterface.RaceStart();
			this.CreateCountDown(this.OnComplatedCountDownStart);

			OwnerHoverController.GetRacer().enabled = false;
		}

		void OnClickedOwnedConsumeItemElement(int ordered, int consumeItemId, InventoriesItem inventoriesItem)
		{

		}

		void OnClickedUnOwnedConsumeItemElement(int ordered, int consumeItemId)
		{

		}

		void OnComplatedCountDownStart()
		{
			this.SetGameRoomStatus(Backends.Protocols.Columbus.GameRoomStatus.GameRoomGameProgress);

			this.RaceStart();

			// The emergency brake is set to 0 only after the countdown, when the race has started.
			OwnerHoverController.Parent.SetEbrake(0);
		}
	}
}
