/*
 * Holds a contact person record: the customer it belongs to as a long id, the contact's names,
 * title, department and post, several phone numbers, fax, email and QQ, and the lifecycle
 * name-and-date pairs. The entry class declares no members.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_LinkManBillMain  联系人 表头
    /// </summary>
    public class ClsCrm_LinkManBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCallName { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public string HCusFrom { get; set; }
        public long HCusID { get; set; }
        /// <summary>
        /// Apart from HDate, every date field here is a string and reads null until set, while
        /// HDate reads DateTime.MinValue.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HDept { get; set; }
        public string HEmail { get; set; }
        public string HEngName { get; set; }
        public string HExplanation { get; set; }
        public string HFax { get; set; }
        /// <summary>
        /// HFstLinkMan and HLead are strings, not bools, so any yes-or-no meaning depends on the
        /// text that callers store.
        /// </summary>
        public string HFstLinkMan { get; set; }
        public string HHomePhone { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HLead { get; set; }
        public string HLinkPhone { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HManager { get; set; }
        public string HMovePhone { get; set; }
        public string HName { get; set; }
        public long HPeriod { get; set; }
        public string HPost { get; set; }
        /// <summary>
        /// HQQ, HEmail and the phone fields are unvalidated strings, so any format check has to
        /// happen where they are set.
        /// </summary>
        public string HQQ { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_LinkManBillSub  联系人 表体
    /// </summary>
    public class ClsCrm_LinkManBillSub
    {
        #region Model


        #endregion Model
    }
}
