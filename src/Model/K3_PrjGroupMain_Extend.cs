
/*
 * Scheme group header: a standalone property bag, not derived from ClsGy_Base_Model, holding
 * HInterID, HName and HRemark.
 */
namespace Model
{
    /// <summary>
    ///ClsK3_PrjGroupMain_Extend  方案组 表头
    /// </summary>
    public class ClsK3_PrjGroupMain_Extend
    {
        #region Model

        public long HInterID { get; set; }
        public string HName { get; set; }
        public string HRemark { get; set; }

        #endregion Model
    }
}
