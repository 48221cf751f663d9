/*
 * A startup step that brings up the game's modules in a fixed order and then finishes. Ads data is
 * loaded and the security check runs first. Then UI data, input and common resources are added as
 * components on GameMgr, and last the singleton system modules are set up.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class InitModuleNode : ExecuteNode
	{
		public override void OnBegin ()
		{
			Log.i("ExecuteNode:"+GetType().Name);

			// Init Several Modules
			var globalTimer = TMonoSingleton<Ixberex.Timer>.S;
			var adMgr = TSingleton<AdsMgr>.S;
			adMgr.InitAllAdData ();

			var securityMgr = TSingleton<SecurityMgr>.S;
			securityMgr.DoSecurityChecker ();

			// AddCom attaches each module to GameMgr, unlike the system modules below, which are
			// singletons.
			GameMgr.S.AddCom<UIDataModule> ();
			GameMgr.S.AddCom<InputModule> ();
			GameMgr.S.AddCom<CommonResModule> ();

			// Init System Module
			TSingleton<ColorModule>.S.Init ();
			TSingleton<SocialModule>.S.InitSocialModule ();
			TSingleton<SignSystem>.S.InitSignSystem ();
			TSingleton<PurchaseModule>.S.Init ();

			// The node completes in the same call that starts it.
			isFinish = true;
		}
	}
}
