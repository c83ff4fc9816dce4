/*
 * Defines two property classes with no methods or checks: a header holding bill fields and a row
 * class that declares no members. Every header property is an auto-property that keeps its type's
 * default until assigned. Strings start null, and longs and doubles start at zero. Most dates and
 * times are strings, so values are stored as given and never parsed here.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_WorkNoteBillMain  工作日志 表头
    /// </summary>
    public class ClsCrm_WorkNoteBillMain
    {
        #region Model

        public string HAddr { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBeginTime { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public string HConText { get; set; }
        public long HCusID { get; set; }
        public string HCusNumber { get; set; }
        /// <summary>
        /// HDate is the only DateTime in the header, so unset it reads as DateTime.MinValue, not
        /// null like the string dates around it.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HEndTime { get; set; }
        public string HExplanation { get; set; }
        public double HFareMoney { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public long HLinkManID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HNote { get; set; }
        public long HPeriod { get; set; }
        public string HProblem { get; set; }
        public string HRemark { get; set; }
        public string HResolvent { get; set; }
        /// <summary>
        /// Both source IDs are strings here, whereas the barcode models type HSourceEntryID and
        /// HSourceInterID as long.
        /// </summary>
        public string HSourceEntryID { get; set; }
        public string HSourceInterID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public string HWorkStatus { get; set; }
        public string HWorkType { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_WorkNoteBillSub  工作日志 表体
    /// </summary>
    public class ClsCrm_WorkNoteBillSub
    {
        #region Model


        #endregion Model
    }
}
