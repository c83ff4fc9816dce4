/*
 * Extends ClsGy_Base_Model with plain fields: long links such as HDeptID, HProcMulID and
 * HProcessID_K3, the doubles HFixPrice and HOverFixPrice, and three bools that read false until
 * set. HDeptID and HDeptNumber are separate fields that the class does not keep in sync.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Process_Model  工序设置
    /// </summary>
    public class ClsGy_Process_Model : ClsGy_Base_Model
    {
        #region Model

        public bool HAutoTrunFlag { get; set; }
        public string HBarCode { get; set; }
        public string HBillSubType { get; set; }
        public long HDeptID { get; set; }
        public string HDeptNumber { get; set; }
        public double HFixPrice { get; set; }
        public double HOverFixPrice { get; set; }
        public long HProcMulID { get; set; }
        public long HProcessID_K3 { get; set; }
        public long HSNo { get; set; }
        public bool HTypeCount { get; set; }
        public bool HTypeFlow { get; set; }

        #endregion Model
    }
}
