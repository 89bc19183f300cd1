/*
 * Development control that fills the race reward content with fake records to preview its
 * animation. It hides that content when the content's callback fires, and it can return to the
 * development main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using GalroVan.HoverKing.UserInterfaces;
using GalroVan.HoverKing.Backends.Protocols.Cosmos;
using GalroVan.HoverKing.Managers;
using System.Collections.Generic;
using GalroVan.HoverKing.Scenes;

namespace GalroVan.HoverKing.Developments
{
	public class DevelopmentRaceRewardAnimControl : MonoBehaviour
	{
		[SerializeField] RaceRewardContentControl raceRewardContentControl;

		public void OnClicked_MainMenu()
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(DevelopmentMainMenuControl.SceneMainMenu);
		}

		public void OnClicked_ShowReward(int count)
		{
			List<RaceRecordElement> raceRecordElements = new List<RaceRecordElement>();

			for (int i = 0; i < count; ++i)
			{
				RaceRecordElement raceRecordElement = new RaceRecordElement();
				
				raceRecordElement.Name = string.Format("Development_{0}", i + 1);
				raceRecordElement.Rank = i + 1;
				// No products are attached to any fake record.
				raceRecordElement.ProductIds = null;
				// Each record's time is its index plus up to 0.9, so times rise with rank; for
				// example, i = 2 gives a value between 2.0 and 2.9.
				raceRecordElement.Seconds = Random.Range(0.0f, 0.9f) + i;
				
				raceRecordElements.Add(raceRecordElement);
			}

			this.raceRewardContentControl.Initalize(raceRecordElements, true, false, this.OnDoItClickedRaceRewards);
		}

		public void OnDoItClickedRaceRewards()
		{
			this.raceRewardContentControl.gameObject.SetActive(false);
		}
	}
}
