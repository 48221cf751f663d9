/*
 * Gets the engine ready at startup: it loads resources and app config, seeds the random helper,
 * and finishes at once.
 */
using UnityEngine;
using Ixberex;
using System;

namespace SydaTia.Game
{
	public class InitEnvironmentNode : ExecuteNode
	{
		public override void OnBegin ()
		{
			Log.i("ExecuteNode:"+GetType().Name);

			TMonoSingleton<ResMgr>.S.InitResMgr ();
			AppConfig.S.InitAppConfig ();

			//////
			// For random consitency
			RandomHelper.seed = (int)DateTime.Now.Ticks;

			if (AppConfig.S.dumpToFile)
			{
			}	
			// The node does all its work in OnBegin, so it reports done straight away.
			isFinish = true;
		}
	}
}
