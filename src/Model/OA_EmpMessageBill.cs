/*
 * Models a personal message bill as a header with sender, receiver, description and relation-bill
 * references, plus a line class ClsOA_EmpMessageBillSub that declares no properties. Both are
 * plain classes with no logic; HDate is the header's only DateTime, the audit dates being strings.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsOA_EmpMessageBillMain  个人消息 表头
    /// </summary>
    public class ClsOA_EmpMessageBillMain
    {
        #region Model

        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HDescription { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        /// <summary>
        /// HReceiveMan and HSendMan are single strings; this class has no list of recipients.
        /// </summary>
        public string HReceiveMan { get; set; }
        /// <summary>
        /// The relation reference is a bill number and type plus two long IDs that read 0 when
        /// unset.
        /// </summary>
        public string HRelationBillNo { get; set; }
        public string HRelationBillType { get; set; }
        public long HRelationEntryID { get; set; }
        public long HRelationInterID { get; set; }
        public string HRemark { get; set; }
        public string HSendMan { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsOA_EmpMessageBillSub  个人消息 表体
    /// </summary>
    public class ClsOA_EmpMessageBillSub
    {
        #region Model


        #endregion Model
    }
}
