// Stand-in for the Facebook sign-in and scores service, which is not part of this build.
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// The players on the ranking, kept in ascending score order by RefreshRank.
    /// </summary>
    public class FBUserInfoMgr
    {
        private List<UserInfoBase> m_UserList = new List<UserInfoBase>();

        public void AddUser(UserInfoBase user)
        {
            m_UserList.Add(user);
        }

        public int RefreshRank(int count)
        {
            m_UserList.Sort((a, b) => a.score.CompareTo(b.score));
            return m_UserList.Count < count ? m_UserList.Count : count;
        }

        /// <summary>
        /// The player with the lowest score above the given one, or null when nobody is above it.
        /// </summary>
        public UserInfoBase GetNextUserInfoBeyondScore(int score)
        {
            UserInfoBase next = null;
            for (int i = 0; i < m_UserList.Count; ++i)
            {
                if (m_UserList[i].score > score && (next == null || m_UserList[i].score < next.score))
                {
                    next = m_UserList[i];
                }
            }
            return next;
        }
    }

    /// <summary>
    /// The player is not signed in and has no friends, so the ranking holds only the player's own
    /// entry with the last score posted here.
    /// </summary>
    public class FacebookSocialAdapter : TSingleton<FacebookSocialAdapter>
    {
        private FBUserInfoMgr m_UserInfoMgr = new FBUserInfoMgr();
        private UserInfoBase m_SelfUserInfo = new UserInfoBase(0);

        public FacebookSocialAdapter()
        {
            m_UserInfoMgr.AddUser(m_SelfUserInfo);
        }

        public FBUserInfoMgr fbUserInfoMgr
        {
            get { return m_UserInfoMgr; }
        }

        public UserInfoBase selfUserInfo
        {
            get { return m_SelfUserInfo; }
        }

        public void PostScore(int score)
        {
            m_SelfUserInfo.score = score;
            Log.i("Social score posted: " + score);
        }

        public void RefreshRankScore(int count)
        {
            int rankCount = m_UserInfoMgr.RefreshRank(count);
            EventSystem.S.Send(SDKEventID.OnFBRefreshRankScoreEvent, rankCount);
        }
    }
}
