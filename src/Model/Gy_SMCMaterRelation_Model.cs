/*
 * Extends ClsGy_Base_Model with HInterID, HEntryID, HMaterID, HSMCMaterID and a DateTime range
 * from HBeginDate to HEndDate. Unlike ClsGy_ProcPrice_Model, HCheckDate and HMakeDate are DateTime
 * here, so unset ones read DateTime.MinValue. HUsed defaults to false.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SMCMaterRelation_Model  SMC对照表设置
    /// </summary>
    public class ClsGy_SMCMaterRelation_Model : ClsGy_Base_Model
    {
        #region Model

        public DateTime HBeginDate { get; set; }
        public DateTime HCheckDate { get; set; }
        public string HChecker { get; set; }
        public DateTime HEndDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public long HSMCMaterID { get; set; }
        public bool HUsed { get; set; }

        #endregion Model
    }
}
