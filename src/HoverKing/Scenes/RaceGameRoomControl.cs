/*
 * Abstract base for race rooms. It binds the player's hover to the HUD and the follow camera,
 * shows only the environment for the current course, runs a countdown in one-second steps and, at
 * the finish, spawns a result panel whose two buttons both end in DoRaceResultExit. Subclasses
 * call CreateCountDown, RaceFinished, RunFinishEffect and SetColumbusStatus and override
 * DoRaceResultExit, which does nothing here. OnStarted only logs references that are not set and
 * then carries on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

using GalroVan.HoverKing.Backends;
using GalroVan.HoverKing.Backends.Protocols.Common;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Managers;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.UserInterfaces.Games;

namespace GalroVan.HoverKing.Scenes
{
	public abstract class RaceGameRoomControl : AbstractGameRoomControl
	{
		[Header("Camera Control")]
		[SerializeField]	protected RVP.CameraControl cameraControl;

		[Header("Enviorments")]
		[SerializeField]	protected RaceCourseEnvironment[] environments;

		[Header("User interfaces")]
		[SerializeField]	protected GalroVan.HoverKing.UserInterfaces.Games.CountDownControl countDownControl;
		[SerializeField]	protected GalroVan.HoverKing.UserInterfaces.GameRoomHoverControl userInterface;

		[SerializeField]	protected GameObject prefabRaceResultPanel;

		[Header("Finish Effect")]
		[SerializeField]	protected GameObject finishEffect;
		public delegate void OnDoItComplatedCountDown();

		/// <summary>
		/// Callback for the running countdown; a second CreateCountDown replaces it, and any
		/// countdown still running calls the newer one when it ends.
		/// </summary>
		private OnDoItComplatedCountDown onDoItComplatedCountDown;

		protected override void OnDoItComplatedMyCreatedHover(Gamer createdGamer
			, HoverController hoverController
			, OwnedConsumeItemControl.OnClickedOwnedConsumeItem onDoItClickedOwned
			, UnOwnedConsumeItemControl.OnClickedOwnedConsumeItem onDoItClickedUnOwned
			)
		{
			// The HUD and camera are bound to OwnerHoverController, not to the hoverController
			// argument.
			userInterface.Initialize(OwnerHoverController, null);

			if (null != cameraControl)
			{
				cameraControl.target = OwnerHoverController.transform;
				cameraControl.Initialize();
			}
			else
			{
				Debug.LogError("RaceGameRoomControl, Camera is not set.");
			}

			// consume item
			userInterface.GetOwnedConsumeItemControl().Register(onDoItClickedOwned);
			userInterface.GetUnOwnedConsumeItemControl().Register(onDoItClickedUnOwned);

			// Displays the pre-equipped, owned consume items for the stage start.
			// Only equipped items the owner still has, with a count above zero, are put in the
			// owned-item slots at race start.
			foreach(int id in createdGamer.GetEquipManager().GetEquipList().ItemIds)
			{
				// Items are looked up in the local owner's inventory, not in createdGamer's.
				InventoriesItem inventoriesItem = GameManager.Instance.GetOwnerGamer().FindConsumeItem(id);
				if(null == inventoriesItem)
					continue;
				if (inventoriesItem.ItemCount <= 0)
					continue;

				userInterface.GetOwnedConsumeItemControl().Equip(inventoriesItem);
			}
		}

		protected override void OnStarted(int raceCourseId)
		{
			if(null == cameraControl)
			{
				Debug.LogError("RaceGameRoomControl, CameraControl or virtualCamera is not set.");
			}

			if(environments == null)
			{
				Debug.LogError("RaceGameRoomControl, Environments is not set.");
			}

			if(null == userInterface)
			{
				Debug.LogError("UserInterface is not set.");
			}
			if(null == countDownControl)
			{
				Debug.LogError("CountDownControl is not set.");
			}

			if(null == countDownControl)
			{
				Debug.LogError("RaceRewardContent is not set.");
			}

			if(null == finishEffect)
			{
				Debug.LogError("FinishEffect is not set.");
			}
			// Every environment whose course id differs is turned off, and each match with an
			// object is turned on.
			finishEffect?.SetActive(false);

			// Turn on the environment for the corresponding race course.
			foreach(RaceCourseEnvironment raceEnvironment in environments)
			{
				if (raceEnvironment.CourseId != raceCourseId)
				{
					if (null != raceEnvironment.m_Enviroment)
						raceEnvironment.m_Enviroment.SetActive(false);

					continue;
				}

				if (null != raceEnvironment.m_Enviroment)
				{
					Debug.Log(string.Format("RaceGameRoomControl, Environment is activated. Course Id : {0}", raceEnvironment.CourseId));
					raceEnvironment.m_Enviroment.SetActive(true);
				}
			}
		}

		protected void CreateCountDown(OnDoItComplatedCountDown onDoItComplatedCountDown)
		{
			this.onDoItComplatedCountDown = onDoItComplatedCountDown;

			countDownControl?.gameObject.SetActive(true);
			StartCoroutine(DoItCountdown());
		}

		private IEnumerator DoItCountdown()
		{
			// Next returns true while steps remain; each step holds for one second before the
			// next, and the control is hidden before the callback runs.
			while (countDownControl.Next())
				yield return new WaitForSeconds(1.0f);
			
			countDownControl.gameObject.SetActive(false);

			if (null != onDoItComplatedCountDown)
				onDoItComplatedCountDown();
		}

		/// <summary>
		/// The panel is parented to the first Canvas FindObjectOfType returns; with no canvas
		/// nothing is shown and no exit button can call DoRaceResultExit.
		/// </summary>
		protected void RaceFinished(int raceLeagueId, int rank, long milliSeconds, bool bUseAdvertisement, bool bTutorial)
		{
			//@note : Create race rewards.
			Canvas canvas = GameObject.FindObjectOfType<Canvas>();
			if (canvas)
			{
				GameObject raceResult = GameObject.Instantiate<GameObject>(prefabRaceResultPanel, canvas.transform);

				//@note : Create initialize race rewards.
				RaceResultPanelControl raceRewordControl = raceResult.GetComponent<RaceResultPanelControl>();

				RaceResultData result = new RaceResultData();
				result.RaceLeagueId = raceLeagueId;
				result.Rank = rank;
				result.Seconds = milliSeconds;

				// The panel's exit and advertisement buttons are wired to the two handlers below.
				raceRewordControl.Initalize(OnClicked_RaceResultExit, OnClicked_RaceResultAdvertisement, result, bTutorial);

				//@note Race Rewards activate
				raceResult.SetActive(true);
			}
		}
		/// <summary>
		/// Passes false, so a subclass can tell a plain exit from the advertisement one.
		/// </summary>
		public void OnClicked_RaceResultExit()
		{
			DoRaceResultExit(false);
		}
		public void OnClicked_RaceResultAdvertisement()
		{
			DoRaceResultExit(true);
		}

		/// <summary>
		/// Empty here; each subclass decides what leaving the race means, with bAdvertisement true
		/// when the player chose the advertisement button.
		/// </summary>
		protected virtual void DoRaceResultExit(bool bAdvertisement)
		{
		}

		// @note Social
		protected void SetColumbusStatus(string localizeText)
		{
			userInterface.SetColumbusStatus(localizeText);
		}

		// Finished Effect
		protected void RunFinishEffect()
		{
			// Only turns the effect on; OnStarted is the place that turns it off for the next
			// race.
			finishEffect.SetActive(true);
		}
	}
}
