/*
 * Extends ClsGy_Base_Model with HSourceID, HWorkShiftID and a range from HBeginDate to HEndDate.
 * Each date field here, including HCheckDate and HMakeDate, is DateTime and reads
 * DateTime.MinValue until set.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SourceShift_Model  工序工价资料
    /// </summary>
    public class ClsGy_SourceShift_Model : ClsGy_Base_Model
    {
        #region Model

        public DateTime HBeginDate { get; set; }
        public DateTime HCheckDate { get; set; }
        public string HChecker { get; set; }
        public DateTime HEndDate { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HSourceID { get; set; }
        public long HWorkShiftID { get; set; }

        #endregion Model
    }
}
