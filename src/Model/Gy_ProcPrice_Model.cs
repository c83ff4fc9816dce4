/*
 * Extends ClsGy_Base_Model with HProcID, HMaterID, HDeptID and HSourceID keys, four double prices,
 * three bool flags that start false, and a DateTime range from HBeginDate to HEndDate. Nothing
 * here checks that the range is ordered or that the prices are non-negative.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ProcPrice_Model  工序工价资料
    /// </summary>
    public class ClsGy_ProcPrice_Model : ClsGy_Base_Model
    {
        #region Model

        public double HBadPrice { get; set; }
        public DateTime HBeginDate { get; set; }
        /// <summary>
        /// HCheckDate and HMakeDate are strings while the range ends are DateTime, so the two kinds
        /// need different handling when compared or stored.
        /// </summary>
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public bool HCostFlag { get; set; }
        public long HDeptID { get; set; }
        public DateTime HEndDate { get; set; }
        public double HFixPrice { get; set; }
        public bool HFlowFlag { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public bool HPayFlag { get; set; }
        public double HPrice { get; set; }
        public long HProcID { get; set; }
        public long HSourceID { get; set; }
        public double HWasterPrice { get; set; }

        #endregion Model
    }
}
