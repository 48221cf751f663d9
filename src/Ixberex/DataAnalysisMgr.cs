// Stand-in for the analytics service, which is not part of this build.
namespace Ixberex
{
    /// <summary>
    /// Each custom event is written to the log.
    /// </summary>
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventID, string label = null)
        {
            if (label == null)
            {
                Log.i("[DataAnalysis] " + eventID);
            }
            else
            {
                Log.i("[DataAnalysis] " + eventID + ": " + label);
            }
        }
    }
}
