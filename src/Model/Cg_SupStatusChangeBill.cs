/*
 * Holds the header of a status-change bill: the supplier id, the requested status and its reason,
 * and a name-and-date pair for each step the bill can go through, from making and checking to
 * closing, deleting, finance check and general manager sign-off. The entry class declares no
 * members.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCg_SupStatusChangeBillMain  客户信用额度申请单 表头
    /// </summary>
    public class ClsCg_SupStatusChangeBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        /// <summary>
        /// HChangeStatus is free text, and no value set limits what it may hold.
        /// </summary>
        public string HChangeStatus { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public string HFinanceCheck { get; set; }
        public string HFinanceCheckStatus { get; set; }
        public string HGeneralManager { get; set; }
        public string HGeneralManagerStatus { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        /// <summary>
        /// HPeriod and HYear are separate longs that default to 0, so a header built without them
        /// reads year 0, period 0.
        /// </summary>
        public long HPeriod { get; set; }
        public string HReason { get; set; }
        public long HSupID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCg_SupStatusChangeBillSub  客户信用额度申请单 表体
    /// </summary>
    public class ClsCg_SupStatusChangeBillSub
    {
        #region Model


        #endregion Model
    }
}
