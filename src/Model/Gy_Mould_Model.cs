/*
 * Extends ClsGy_Base_Model with plain properties, and HPhaseFlag starts false. HDesignLife,
 * HUseLife and HLeaveLife are long here, unlike the double fields of the same names in
 * ClsGy_MouldFileMain, so copying between the two needs a conversion, and nothing computes one of
 * them from the others.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Mould_Model  模具设置
    /// </summary>
    public class ClsGy_Mould_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }
        public long HDesignLife { get; set; }
        public long HLeaveLife { get; set; }
        public bool HPhaseFlag { get; set; }
        public long HProcID { get; set; }
        public long HSPID { get; set; }
        public long HUseLife { get; set; }
        public long HWHID { get; set; }
        public string HhgNumber { get; set; }

        #endregion Model
    }
}
