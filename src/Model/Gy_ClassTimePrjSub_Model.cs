/*
 * Row extending ClsGy_Base_Model with year, period, rates, totals and maker/checker stamps,
 * identified by HInterID and HEntryID. Its make and check dates are DateTime values that read
 * DateTime.MinValue while unset.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ClassTimePrjSub_Model  月度核算记录 表体
    /// </summary>
    public class ClsGy_ClassTimePrjSub_Model : ClsGy_Base_Model
    {
        #region Model

        public DateTime HCheckDate { get; set; }
        public string HChecker { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        /// <summary>
        /// HOldRate and HRate are stored side by side, and nothing here computes HSumMoney from
        /// them or from HSumWorkTimes.
        /// </summary>
        public double HOldRate { get; set; }
        public long HPeriod { get; set; }
        public double HRate { get; set; }
        public double HSumMoney { get; set; }
        public double HSumWorkTimes { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }
}
