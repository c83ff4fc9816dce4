/*
 * Material issue bill reference model adding HBillNo and HInterID to ClsGy_Base_Model, with no
 * behavior.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_MateOutBill_Model  领料出库单设置
    /// </summary>
    public class ClsK3_MateOutBill_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBillNo { get; set; }
        public long HInterID { get; set; }

        #endregion Model
    }
}
