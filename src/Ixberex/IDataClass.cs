namespace Ixberex
{
    /// <summary>
    /// A saved data class: InitWithEmptyData fills a new save, OnDataLoadFinish runs after a
    /// load or a new save.
    /// </summary>
    public abstract class IDataClass : DataDirtyHandler
    {
        public virtual void InitWithEmptyData()
        {
        }

        public virtual void OnDataLoadFinish()
        {
        }
    }
}
