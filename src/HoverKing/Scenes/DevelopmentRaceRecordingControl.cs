/*
 * Race room for recording the tutorial course with the player's hover and AI hovers. On start it
 * hides the canvas and has the race manager find the first tutorial course. It builds that course,
 * requests hovers on its start positions, and then passes the course id to the base start. The
 * canvas reappears when the camera's around-the-world animation completes. Pressing Q before the
 * room has started runs a loop at each physics step: it starts the countdown once every requested
 * hover exists, then marks finishers and ends the race when the player's hover finishes. Exiting
 * the result reloads the scene in development; otherwise it reports tutorial completion and moves
 * to the tutorial garage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;
using GalroVan.HoverKing.Utils;
using GalroVan.HoverKing.Race;
using GalroVan.HoverKing.Games;
using GalroVan.HoverKing.Scenes;
using GalroVan.HoverKing.Backends.Protocols.Games;
using GalroVan.HoverKing.Backends.Protocols.Races;
using GalroVan.HoverKing.Managers;
using GalroVan.Models;
using System;
using Firebase.Analytics;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Backends.Protocols.Columbus;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.Items;

namespace GalroVan.HoverKing.Scenes
{
	public class DevelopmentRaceRecordingControl : RaceGameRoomControl
	{
		/// <summary>
		/// m_AIHoverCount is the total number of hovers, the first being the player's, capped by
		/// the start positions; the default 5 gives one player and four AI.
		/// </summary>
		[Header("Developments")]
		[SerializeField] int			m_AIHoverCount = 5;
		
		[SerializeField] Button			btnPostProcessing;

		[SerializeField] UnityEngine.PostProcessing.PostProcessingBehaviour	behaviour;

		/// <summary>
		/// Counts CreateHover requests, not completions; the room loop waits until
		/// HoverControllers.Count matches it.
		/// </summary>
		int								m_RequestHoverControllerCount = 0;

		int								m_CreatedItemIdGenerator = 0;
        /// <summary>
        /// Set in OnStarted, so finish times also include the camera intro, the wait for Q and the
        /// countdown.
        /// </summary>
        long							startMilliSeconds = 0L;
        bool							isDevelopment = false;

        [Header("Sounds")]
        [SerializeField] AudioClip      audioClipConfirm = null;
        [SerializeField] AudioClip      audioClipTutorialAppear = null;

        AudioSource                     audioSource = null;
        float                           activateSeconds = 0.0f;

        /// <summary>
        /// Set inside the race manager callback before the base start runs, so the deferred base
        /// call reads the tutorial id and not OnStarted's argument.
        /// </summary>
        int                             tutorialRaceCourseId = 0;

        /// <summary>
        /// Only the first item box collection has any effect.
        /// </summary>
        bool                            bCollectedCreateItemBox = false;

		protected virtual bool IsDevelopment() { return this.isDevelopment; }

		protected override void OnStarted(int raceCourseId)
		{
			startMilliSeconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

			// The first Canvas found must carry a CanvasGroup; its alpha stays 0 until
			// OnAroundWorldComplated.
			FindObjectOfType<Canvas>().GetComponent<CanvasGroup>().alpha = 0;

            audioSource = GetComponent<AudioSource>();
            // The base start waits until the course is built and hovers are requested, and it
            // receives the tutorial course id instead of raceCourseId.
            DoItStarted(()=>{base.OnStarted(this.tutorialRaceCourseId);});

			GameCameraAnimEventListener cameraEventListener = this.cameraControl.GetComponent<GameCameraAnimEventListener>();
			cameraEventListener.Initalize(this.OnAroundWorldComplated);

			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin);
		}

		void OnAroundWorldComplated()
		{
			this.cameraControl.Initialize();

			FindObjectOfType<Canvas>().GetComponent<CanvasGroup>().alpha = 1.0f;
			Debug.Log("DevelopmentRaceRecordingControl, Record ready.");
		}

		void DoItStarted(UnityAction onDoItComplated = null)
		{
			this.userInterface.ActivateBoost(false);
			this.userInterface.ActivateMovement(false);
			this.userInterface.ActivateRank(false, 0);
			this.m_RaceManager.Initalize(()=>
			{
				int raceCourseId = 0;

				// Takes the first tutorial course in SceneRaceCourses order; if none exists, the
				// id stays 0 and the course is built with 0.
				foreach (RaceCourse raceCourse in this.m_RaceManager.SceneRaceCourses)
				{
					if (raceCourse.Kind == ERaceCourseKind.Tutorial)
					{
						raceCourseId = raceCourse.CourseId;
						break;
					}
				}

				Debug.Log(string.Format("TutorialGameRoom, RaceCourse Id : {0}", raceCourseId));
                this.tutorialRaceCourseId = raceCourseId;
				this.MakeTutorialCourse(raceCourseId, onDoItComplated);
			});
		}

		void MakeTutorialCourse(int tutorialRaceCourseId, UnityAction onDoItComplated = null)
		{
			Debug.Log(string.Format("TutorialGameRoom, Make Tutorial Course. Race Course Id : {0}", tutorialRaceCourseId));
			this.m_RaceManager.MakecourseSelection(tutorialRaceCourseId, ()=>
			{ 
				List<StartPosition> startPositions = this.m_RaceManager.GetStartPositionManager().StartPoints;
				bool bOwnerHover = false;

                List<HoverItem> hovers = GameAssetsManager.Instance.GetHovers().Hovers;

				// The start positions cap the hover count; for example, 5 hovers and 3 positions
				// give the player plus 2 AI, with 3 requests counted.
				for (int i = 0; i < m_AIHoverCount; ++i)
				{
					EquipList equipList = new EquipList();

                    // Each gamer gets an independently random hover, and the integer range makes
                    // every index possible.
                    equipList.HoverId = hovers[UnityEngine.Random.Range(0, hovers.Count)].ID;

					if (startPositions.Count <= i)
					{
						break;
					}

					if (bOwnerHover == false)
					{
                        Gamer createdGamer = new MyGamer(Guid.NewGuid().ToString(), equipList);

						bOwnerHover = true;
						this.CreateHover(createdGamer, startPositions[i].RaceNumber, this.OnComplatedMyCreatedHover);
					}
					else
					{
						Gamer createdGamer = new AIGamer(Guid.NewGuid().ToString(), equipList);

						this.CreateHover(createdGamer, startPositions[i].RaceNumber, this.OnComplatedOtherCreatedHover);
					}

					this.m_RequestHoverControllerCount++;
				}

				onDoItComplated?.Invoke();
			});
		}

		protected override bool OnCollectCreatedItem(int createdItemBoxId, Gamer collectGamer)
		{
			// Later collections still return true but grant nothing.
			if (this.bCollectedCreateItemBox == true)
			{
                return true;
			}

            this.bCollectedCreateItemBox = true;

			// All item boxes are removed on the first collection, so no other box can be picked
			// up.
			foreach (ItemBoxObject obj in this.ItemBoxes)
			{
				this.RemoveCreatedItemBox(obj.CreatedItemBoxId());
			}

            List<ConsumeItemItem> items = GameAssetsManager.Instance.GetItems().Items;

			// Equips the first Missile and the first Shield in item list order, one of each; a
			// category with no item is skipped.
			foreach (ConsumeItemItem item in items)
			{
				if (item.Category != EItemCategories.Missile)
				{
					continue;
				}

                this.userInterface.GetUnOwnedConsumeItemControl().EquipConsumeItem(item.ID, 1);
				break;
			}

			foreach (ConsumeItemItem item in items)
			{
				if (item.Category != EItemCategories.Shield)
				{
					continue;
				}

                this.userInterface.GetUnOwnedConsumeItemControl().EquipConsumeItem(item.ID, 1);
				break;
			}

			return true;
		}

		protected void OnComplatedOtherCreatedHover(Gamer createdGamer, HoverController hoverController)
		{
			this.AddHoverController(createdGamer, hoverController);
		}

		protected void OnComplatedMyCreatedHover(Gamer createdGamer, HoverController hoverController)
		{
			base.OnComplatedMyCreatedHover(createdGamer, hoverController, null, this.OnClickedUnOwnedConsumeItem);

			// The player's hover completing also sets the recruiting status.
			this.SetGameRoomStatus(GameRoomStatus.GameRoomRecurited);
		}

		void OnClickedUnOwnedConsumeItem(int ordered, int consumeItemId)
		{

		}

		void CreateItemBoxs()
		{
			List<ItemBoxPosition> itemBoxPosition = this.m_RaceManager.GetItemSpawn().ItemBoxs;

			foreach (ItemBoxPosition itemBox in itemBoxPosition)
			{
				this.CreateCreatedItemBox(itemBox.ItemBoxId);
			}
		}

		/// <summary>
		/// Runs without end, one pass after each fixed update.
		/// </summary>
		IEnumerator DoItRoomControl()
		{
			for (; ;)
			{
				switch (this.GetGameRoomStatus())
				{
					case GameRoomStatus.GameRoomRecurited:
					{
						// When all hovers exist, RaceStart runs together with the countdown, and
						// item boxes are spawned on every spawn point.
						if (this.m_RequestHoverControllerCount == this.HoverControllers.Count)
						{
							this.SetGameRoomStatus(GameRoomStatus.GameRoomCountDownStarted);
							this.userInterface.RaceStart();
							this.RaceStart();
							this.CreateCountDown(this.OnComplatedCountDownStart);
							this.CreateItemBoxs();
						} }
						break;
					// Waits here until the countdown callback switches to game progress.
					case GameRoomStatus.GameRoomCountDownStarted:
						break;
					case GameRoomStatus.GameRoomGameProgress:
					{
						foreach (HoverController hoverController in this.HoverControllers)
						{
							if (this.m_RaceManager.IsFinishedArea(hoverController.transform.position) == false)
							{
								continue;
							}

							// IsRaceCompleted makes the finish time get recorded once per hover.
							if (hoverController.IsRaceCompleted == true)
							{
								continue;
							}

							hoverController.IsRaceCompleted = true;
							hoverController.FinishMilliSeconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - this.startMilliSeconds;
							// AI hovers get only their finish time; the finish effect and the race
							// result happen only for the player's hover.
							if (this.OwnerHoverController != hoverController)
							{
								continue;
							}

							this.RunFinishEffect();
							this.DoRaceFinished();
						} }
						break;
					default:
						break;
				}

				yield return new WaitForFixedUpdate();
            }
		}

		void DoRaceFinished()
        {
            this.RaceFinished(0, this.OwnerHoverController.CurrentRank, this.OwnerHoverController.FinishMilliSeconds, false, true);
        }

		protected override void DoRaceResultExit(bool bAdvertisement)
		{
			// Exits with and without an advertisement take the same path.
			this.RequestComplatedTutorial();
		}

		void RequestComplatedTutorial()
		{
			if (IsDevelopment() == true)
			{
				// In development the current scene is reloaded by build index.
				UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
				return;
			}

			OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();

			if (ownerGamer == null)
			{
				return;
			}

			CosmosGamer cosmosGamer = GameManager.Instance.GetBearerGamer().CosmosGamer;

			if (cosmosGamer == null)
			{
				return;
			}

			// When the stored status is already ComplatedTutorialGame or beyond, exiting does
			// nothing.
			if (cosmosGamer.Content.TutorialStatus < ETutorialStatus.ComplatedTutorialGame)
			{
				FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete, new Parameter[] { new Parameter(FirebaseEvents.ParamsKind, ETutorialStatus.ComplatedTutorialGame.ToString()) });
				// The progress circle stays up until the completion reply removes it.
				GameManager.Instance.MakeProgressCircle();
				GameManager.Instance.Cosmos.RequestComplatedTutorial(ownerGamer.GetGuid(), ETutorialStatus.ComplatedTutorialGame, this.OnDoItReceivedComplatedTutorial);
			}
		}

		void OnComplatedCountDownStart()
		{
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin, new Parameter[] { new Parameter(FirebaseEvents.ParamsHoverId, this.OwnerHoverController.OwnerGamer.CurrentHoverId.ToString()) });
			this.SetGameRoomStatus(GameRoomStatus.GameRoomGameProgress);
		}

		protected override void OnUpdated()
		{
            // Uses unscaled time, so the countdown continues while timeScale is 0.
            if (0.0f < this.activateSeconds)
            {
                this.activateSeconds -= Time.unscaledDeltaTime;
            }

			if (this.IsGameRoomStarted() == false)
			{
				// Once the room counts as started, Q is ignored.
				if (Input.GetKeyDown(KeyCode.Q))
				{
					// The status is set first: the loop's first step runs at once and, set after it, would
					// start the countdown a second time.
					this.SetGameRoomStatus(GameRoomStatus.GameRoomRecurited);
					this.StartCoroutine(this.DoItRoomControl());
				}
				return;
			}
		}

		protected override void OnFixedUpdated()
		{

		}

        protected override void OnDoItConsumeItemExplosion(HoverController ownerHover, HoverController destHover, AbstractConsumeItem item)
        {
            base.OnDoItConsumeItemExplosion(ownerHover, destHover, item);
        }

        protected override bool OnDoItConsumeItemCreated(HoverController sourceHover, HoverController destHover, AbstractConsumeItem item)
        {
            return base.OnDoItConsumeItemCreated(sourceHover, destHover, item);
        }

        protected override void OnDoItConsumeItemAppear(HoverController sourceHover, HoverController destHover, AbstractConsumeItem abstractConsumeItem)
        {
            base.OnDoItConsumeItemAppear(sourceHover, destHover, abstractConsumeItem);
        }

        protected override void OnDoItConsumeItemRemove(HoverController ownerHover, AbstractConsumeItem item)
        {
            base.OnDoItConsumeItemRemove(ownerHover, item);
        }

		void OnDoItReceivedComplatedTutorial(ComplatedTutorialMessage message)
		{
			FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete, FirebaseEvents.ParamsKind, ETutorialStatus.ComplatedTutorialGame.ToString());

			GameManager.Instance.RemoveProgressCircle();

			// Closing the reward box refreshes inventories and then loads the tutorial garage.
			GameManager.Instance.CreateRewardResourceMessageBoxContent(message.DiamondCount, message.Coin, message.Battery, this.OnDoItClickedRewardResourceMessageBoxContent);

			// The wallet is updated only when the reply carries one.
			if (message.Wallet != null)
			{
				OwnerGamer ownerGamer = GameManager.Instance.GetOwnerGamer();
				ownerGamer.SetWallet(message.Wallet);
			}

            // Stores the status the server reported, and later exits compare against it.
            GameManager.Instance.GetBearerGamer().CosmosGamer.Content.TutorialStatus = message.TutorialStatus;
		}

		void OnDoItClickedRewardResourceMessageBoxContent()
		{
			GameManager.Instance.RequestInventories(() =>
			{
				GameManager.Instance.LoadScene(GameManager.SceneTutorialGarageName, string.Empty, string.Empty); });
		}

		void OnClicked_PostProcess()
		{
			// Flips the behaviour's state, and the label then reads the new state.
			this.behaviour.enabled = !this.behaviour.isActiveAndEnabled;

			Text text = this.btnPostProcessing.transform.GetComponentInChildren<Text>();
			text.text = this.behaviour.isActiveAndEnabled == true ? "Activated" : "DeActivated";
		}

        void PlayButtonSound()
        {
            if (this.audioSource == null)
            {
                return;
            }

            this.audioSource.PlayOneShot(this.audioClipConfirm);
        }
    
        protected override void RaceStart()
        {
			// The rank display is sized to the hover count at this moment, before the base start.
			this.userInterface.ActivateRank(true, this.HoverControllers.Count);
			this.StartCalculateRankControl();
            base.RaceStart();
		}
	}
}
