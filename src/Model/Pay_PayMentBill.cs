/*
 * A header and body pair of data classes for one bill, each with a list for entries beyond the
 * fixed properties. The header's oSelf holds ClsGy_SelfEntry items, and each body row's oSelfValue
 * holds ClsGy_SelfEntryValue items. Both lists start empty, not null, on a new instance. The
 * body's many double amounts are independent stored values, and no property computes one from the
 * others.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    ///ClsPay_PayMentBillMain  工资单 表头
    /// </summary>
    public class ClsPay_PayMentBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public string HDeptName { get; set; }
        public string HExplanation { get; set; }
        public long HGroupID { get; set; }
        public string HGroupName { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }
        /// <summary>
        /// The list is created inline, so code can call Add straight after construction. Code that
        /// assigns this property replaces the list, and assigning null brings back the null case.
        /// </summary>
        public List<ClsGy_SelfEntry> oSelf { get; set; } = new List<ClsGy_SelfEntry>();

        #endregion Model
    }

    /// <summary>
    ///ClsPay_PayMentBillSub  工资单 表体
    /// </summary>
    public class ClsPay_PayMentBillSub
    {
        #region Model

        /// <summary>
        /// Each amount in the row is stored as given. HPayTotal, HShoudPay and HRelPay hold
        /// whatever the filling code put in, even if that differs from any sum of the other fields.
        /// </summary>
        public double HBasePay { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public double HDeuctTotal { get; set; }
        public long HEmpID { get; set; }
        public string HEmpName { get; set; }
        public string HEmpType { get; set; }
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public double HFixPay { get; set; }
        public double HInsurance { get; set; }
        public long HInterID { get; set; }
        public double HPayTotal { get; set; }
        public double HPiecePay { get; set; }
        public long HPostID { get; set; }
        public double HRelPay { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public double HShoudPay { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public double HSubsidyTotal { get; set; }
        /// <summary>
        /// HTax and HTaxBefore are separate stored doubles; nothing here derives one from the
        /// other.
        /// </summary>
        public double HTax { get; set; }
        public double HTaxBefore { get; set; }
        public double HTimesPay { get; set; }
        public double HWorkTimes { get; set; }
        /// <summary>
        /// The inline initialiser runs once per instance, so each body row gets its own list rather
        /// than sharing one.
        /// </summary>
        public List<ClsGy_SelfEntryValue> oSelfValue { get; set; } = new List<ClsGy_SelfEntryValue>();

        #endregion Model
    }
}
