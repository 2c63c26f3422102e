namespace RaltaRen
{
    /// <summary>
    /// Controls the behavior of CUI API merge loops
    /// </summary>
    public interface IMergePolicy
    {
        /// <summary>
        /// mCode may hold several eMergeResult flags at once; the returned value steers the merge
        /// loop.
        /// </summary>
        eMergeControl continueMerge(eMergeResult mCode, Database hostDb, CuiObject hostObj, Database mergeDb, CuiObject mergeObj);
    }
}
