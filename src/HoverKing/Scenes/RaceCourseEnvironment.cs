/*
 * Serializable pair of a course id and an environment GameObject.
 */
using System;
using UnityEngine;

namespace GalroVan.HoverKing.Scenes
{
	[Serializable]
	public class RaceCourseEnvironment
	{
		public int CourseId = 0;
		public GameObject m_Enviroment = null;
	}
}
