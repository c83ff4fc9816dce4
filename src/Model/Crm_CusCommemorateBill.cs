/*
 * Holds a customer anniversary record: the customer and contact it belongs to as long ids, the
 * anniversary date with its type and date type, free-text content, and the usual lifecycle
 * name-and-date pairs. The entry class declares no members.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_CusCommemorateBillMain  客户纪念日 表头
    /// </summary>
    public class ClsCrm_CusCommemorateBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// HCommemorateDate is a string rather than a DateTime like HDate, so nothing here checks
        /// that it parses as a date; HDateType is a separate string beside it.
        /// </summary>
        public string HCommemorateDate { get; set; }
        public string HCommemorateType { get; set; }
        public string HContext { get; set; }
        public long HCusID { get; set; }
        public DateTime HDate { get; set; }
        public string HDateType { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public long HLinkManID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HManager { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_CusCommemorateBillSub  客户纪念日 表体
    /// </summary>
    public class ClsCrm_CusCommemorateBillSub
    {
        #region Model


        #endregion Model
    }
}
