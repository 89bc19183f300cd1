/*
 * Development scene control that opens a race result panel filled with made-up data. Each button
 * handler picks a random rank and time and instantiates the result prefab under the first Canvas
 * found. It then passes the panel two callbacks, one for exit and one for advertisement. Both
 * callbacks destroy whichever panel was created last.
 */
using GalroVan.HoverKing.Scenes;
using UnityEngine;
using UnityEngine.UI;

namespace GalroVan.HoverKing
{
	public class DevelopmentRaceResultControl : SceneControl
	{
		[SerializeField] GameObject m_PrefabRaceResult = null;
		GameObject m_CreatedRaceResult = null;
		[SerializeField] Text m_ScreenText = null;

		public void Update()
		{
			// Refreshed every frame, so the label follows resolution changes.
			this.m_ScreenText.text = string.Format("Screen Width : {0}, Width : {1}", Screen.width, Screen.height);
		}

		public void OnClicked_ShowRaceResult_Race()
		{
			// Integer Random.Range excludes its upper bound, so rank falls in 1–5 and seconds in
			// 1000–9999.
			this.ShowRaceResult(1, Random.Range(1, 6), Random.Range(1000, 10000), false);
		}

		public void OnClicked_ShowRaceResult_Tutorial()
		{
			this.ShowRaceResult(1, Random.Range(1, 6), Random.Range(1000, 10000), true);
		}

		void ShowRaceResult(int raceLeagueId, int rank, long seconds, bool bTutorial)
		{
			Canvas canvas = FindObjectOfType<Canvas>();

			// With no Canvas in the scene, the click does nothing.
			if (canvas != null)
			{
				// The field keeps only the most recent panel, and both callbacks destroy whatever
				// it points to at that moment.
				this.m_CreatedRaceResult = Instantiate(this.m_PrefabRaceResult, canvas.transform);

				RaceResultPanelControl raceResultPanelControl = m_CreatedRaceResult.GetComponent<RaceResultPanelControl>();

				RaceResultData raceResultData = new RaceResultData();

				raceResultData.RaceLeagueId = raceLeagueId;
				raceResultData.Rank = rank;
				raceResultData.Seconds = seconds;

				raceResultPanelControl.Initalize(this.OnClicked_RaceResultExit, this.OnClicked_RaceResultAdvertisement, raceResultData, bTutorial);

				this.m_CreatedRaceResult.SetActive(true);
			}
		}

		void OnClicked_RaceResultExit()
		{
			Destroy(this.m_CreatedRaceResult);
		}

		void OnClicked_RaceResultAdvertisement()
		{
			Destroy(this.m_CreatedRaceResult);
		}
	}
}
