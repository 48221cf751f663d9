namespace Ixberex
{
    /// <summary>
    /// One player on a social ranking.
    /// </summary>
    public class UserInfoBase
    {
        public int score;

        public UserInfoBase(int score)
        {
            this.score = score;
        }
    }
}
