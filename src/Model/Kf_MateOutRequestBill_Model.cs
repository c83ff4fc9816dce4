/*
 * Material requisition bill reference model adding HBillNo and HInterID to ClsGy_Base_Model, with
 * no behavior.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsKf_MateOutRequestBill_Model  领料申请单设置
    /// </summary>
    public class ClsKf_MateOutRequestBill_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBillNo { get; set; }
        public long HInterID { get; set; }

        #endregion Model
    }
}
