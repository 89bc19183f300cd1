/*
 * Serializable record row holding a rank, a name, a Seconds value and product ids.
 */
using System.Collections.Generic;
using System;

namespace GalroVan.HoverKing.Scenes
{
	[Serializable]
	public class RaceRecordElement
	{
		public int Rank = 0;
		public string Name = string.Empty;
		public double Seconds = 0;
		public List<int> ProductIds = new List<int>();
	}
}
