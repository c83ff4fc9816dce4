/*
 * Holds the daily plan closing bill as a single header class, with no entry class in this file.
 * The audit stamps are strings and HDate is a DateTime. The department, source, year and period
 * are longs, and all of them are plain auto-properties with no checks.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ICMOSortCloseBillMain  日计划结案 表头
    /// </summary>
    public class ClsSc_ICMOSortCloseBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public long HSourceID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }
}
