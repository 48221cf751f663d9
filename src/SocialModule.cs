using UnityEngine;

using Ixberex;

#if UNITY_IOS
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
#endif

namespace SydaTia.Game
{
	public class SocialModule : TSingleton<SocialModule>
	{
		public void InitSocialModule ()
		{
			// Regist event
			EventSystem.S.Register(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
			EventSystem.S.Register(SDKEventID.OnFBRefreshRankScoreEvent, OnFBRefreshScoreEvent);

			RefreshRankInfo ();
		}


		public void SyncScore2Social(int score)
		{
			FacebookSocialAdapter.S.PostScore (score);
		}
			
		public UserInfoBase GetNextUserInfoBeyondScore(int score)
		{
			return FacebookSocialAdapter.S.fbUserInfoMgr.GetNextUserInfoBeyondScore (score);
		}

		public UserInfoBase GetSelfUserInfo()
		{
            return FacebookSocialAdapter.S.selfUserInfo;
		}
			
		protected void OnFBLoginEvent(int key, params object[] param)
		{
			RefreshRankInfo ();
		}

		protected void OnFBRefreshScoreEvent(int key, params object[] param)
		{
		}

		protected void RefreshRankInfo()
		{
			FacebookSocialAdapter.S.RefreshRankScore (30);
		}

       
	}
}
