namespace Ixberex
{
    /// <summary>
    /// One player on a social ranking.
    /// </summary>
    public class UserInfoBase
    {
        public string userID;
        public string userName;
        public int score;

        public UserInfoBase(string userID, string userName, int score)
        {
            this.userID = userID;
            this.userName = userName;
            this.score = score;
        }
    }
}
