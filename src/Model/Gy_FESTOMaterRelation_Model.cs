/*
 * Row extending ClsGy_Base_Model that pairs HMaterID with HFESTOMaterID between HBeginDate and
 * HEndDate. It also holds HInterID, HEntryID, an HUsed flag and maker/checker stamps.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_FESTOMaterRelation_Model  FESTO对照表设置
    /// </summary>
    public class ClsGy_FESTOMaterRelation_Model : ClsGy_Base_Model
    {
        #region Model

        /// <summary>
        /// The begin and end dates are DateTime values with no ordering check, and unset ones hold
        /// DateTime.MinValue.
        /// </summary>
        public DateTime HBeginDate { get; set; }
        public DateTime HCheckDate { get; set; }
        public string HChecker { get; set; }
        public DateTime HEndDate { get; set; }
        public long HEntryID { get; set; }
        public long HFESTOMaterID { get; set; }
        public long HInterID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public bool HUsed { get; set; }

        #endregion Model
    }
}
