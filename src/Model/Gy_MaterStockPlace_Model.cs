/*
 * Links HMaterID to HSPID and HSPGroupID, with HDeptID, a quantity and maker/checker stamps, all
 * as plain properties with string dates.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_MaterStockPlace_Model  物料对应仓位设置
    /// </summary>
    public class ClsGy_MaterStockPlace_Model : ClsGy_Base_Model
    {
        #region Model

        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public long HDeptID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HQty is a double, and nothing here checks it against zero or negative values.
        /// </summary>
        public double HQty { get; set; }
        public long HSPGroupID { get; set; }
        public long HSPID { get; set; }

        #endregion Model
    }
}
