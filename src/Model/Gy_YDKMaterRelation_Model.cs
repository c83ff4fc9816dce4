/*
 * Plain property bag extending ClsGy_Base_Model that pairs HMaterID with HYDKMaterID under an
 * HBeginDate to HEndDate window, with maker and checker stamps and an HUsed flag; it has no logic.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_YDKMaterRelation_Model  亚德客对照表设置
    /// </summary>
    public class ClsGy_YDKMaterRelation_Model : ClsGy_Base_Model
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
        public bool HUsed { get; set; }
        public long HYDKMaterID { get; set; }

        #endregion Model
    }
}
