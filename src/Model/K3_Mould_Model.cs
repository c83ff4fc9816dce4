/*
 * Mould setting model extending ClsGy_Base_Model with barcode, model, drawing number, process link
 * and three long life values (HDesignLife, HUseLife, HLeaveLife); it computes none of them from
 * the others.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Mould_Model  模具设置
    /// </summary>
    public class ClsK3_Mould_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HDesignLife { get; set; }
        public long HLeaveLife { get; set; }
        public string HModel { get; set; }
        public bool HPhaseFlag { get; set; }
        public string HPicNo { get; set; }
        public long HProcID { get; set; }
        public long HUseLife { get; set; }
        public string HhgNumber { get; set; }

        #endregion Model
    }
}
