/*
 * Adds period settings to ClsGy_Base_Model: year and period numbers, pay and hour doubles, an
 * HRedBlueFlag bool, and string settings such as HViewName, HKeyCol, HCondtion and HOrderSql.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsPay_PeriodInfoSet_Model  月度信息设置
    /// </summary>
    public class ClsPay_PeriodInfoSet_Model : ClsGy_Base_Model
    {
        #region Model

        public double HBasePay { get; set; }
        public string HCondtion { get; set; }
        public string HKeyCol { get; set; }
        public string HOrderSql { get; set; }
        public double HOverWorkTimes { get; set; }
        public long HPeriod { get; set; }
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool HRedBlueFlag { get; set; }
        public string HReportTitle { get; set; }
        public string HSourceBillType { get; set; }
        public string HSourceBillTypeName { get; set; }
        public string HViewName { get; set; }
        public double HWorkTimes { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }
}
