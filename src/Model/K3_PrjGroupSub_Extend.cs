
/*
 * Scheme group line: a standalone property bag with HInterID and HEntryID, an HPrjID and HPrjName
 * pair, and double quantities HBQty and HEQty.
 */
namespace Model
{
    /// <summary>
    ///ClsK3_PrjGroupSub_Extend  方案组 表体
    /// </summary>
    public class ClsK3_PrjGroupSub_Extend
    {
        #region Model

        public double HBQty { get; set; }
        public double HEQty { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HPrjID { get; set; }
        public string HPrjName { get; set; }

        #endregion Model
    }
}
