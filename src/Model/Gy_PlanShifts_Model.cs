/*
 * A stand-alone property bag, not derived from ClsGy_Base_Model, that pairs HDate with HItemID,
 * HShiftsID and HSourceID, plus a double HOverTimes and a remark. HDate defaults to
 * DateTime.MinValue.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsGy_PlanShifts_Model  资源能力设置
    /// </summary>
    public class ClsGy_PlanShifts_Model
    {
        #region Model

        public DateTime HDate { get; set; }
        public long HItemID { get; set; }
        public double HOverTimes { get; set; }
        public string HRemark { get; set; }
        public long HShiftsID { get; set; }
        public long HSourceID { get; set; }

        #endregion Model
    }
}
