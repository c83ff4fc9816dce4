/*
 * Bill reference model adding a string HBillNo and a long HInterID to ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_ICMOBill_Model  领料出库单设置
    /// </summary>
    public class ClsK3_ICMOBill_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBillNo { get; set; }
        public long HInterID { get; set; }

        #endregion Model
    }
}
