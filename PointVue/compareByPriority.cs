using System;
using System.Collections;

namespace CALTEVO.PointVue
{
	/// <summary>
	/// Orders LIDAR points by the priority of their class or source ID in a view's colour map, lowest first, so that
	/// points of higher priority are drawn over them when Z-buffering is off.
	/// </summary>
	public class compareByPriority : IComparer
	{
		private bool bBySourceID;
		private int[] priorities;

		public void Initialize(ViewSettingsData vsd)
		{
			bBySourceID = (eColorBy.SourceID == vsd.colorBy || eColorBy.SourceIDandIntensity == vsd.colorBy);
			Hashtable colorMap = bBySourceID ? vsd.sourceIDColorMap : vsd.classColorMap;
			priorities = new int[bBySourceID ? ushort.MaxValue + 1 : byte.MaxValue + 1];
			foreach (DictionaryEntry entry in colorMap)
			{
				int value = (int)entry.Key;
				if (value >= 0 && value < priorities.Length)
				{
					priorities[value] = ((ModulatableColor)entry.Value).priority;
				}
			}
		}

		private int Priority(LidarPoint lp)
		{
			return priorities[bBySourceID ? lp.sourceID : lp.bClass];
		}

		public int Compare(object a, object b)
		{
			return Priority((LidarPoint)a).CompareTo(Priority((LidarPoint)b));
		}
	}
}
