/*
 * Tracks a grass value level that starts at 1 and rises by one per call up to 300. Each new level
 * is reported to analytics as a custom event.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class GrassValueData : DataDirtyHandler
	{
		public int GrassValueLv;

		public GrassValueData()
		{
			GrassValueLv = 1;
			SetDataDirty();
		}

		public void AddGrassValueLv()
		{
			if(GrassValueLv >= 300)
				return;				
			GrassValueLv +=1;
			SetDataDirty();
			TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("AddGrassValueLv",GrassValueLv.ToString());
		}
	}
}
