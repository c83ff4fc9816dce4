/*
 * Holds a contact log header: the customer and contact as long ids, the link time and type, what
 * was discussed, the customer and sales status, the next planned contact date and a source
 * reference, with the lifecycle name-and-date pairs. The entry class declares no members.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_LinkNoteBillMain  联系记录 表头
    /// </summary>
    public class ClsCrm_LinkNoteBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public string HConText { get; set; }
        public long HCusID { get; set; }
        public string HCusStatus { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HDescription { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public long HLinkManID { get; set; }
        /// <summary>
        /// HLinkTime and HNextLinkDate are strings, so scheduling by the next contact date needs
        /// them parsed; HNextLinkDate reads null until set.
        /// </summary>
        public string HLinkTime { get; set; }
        public string HLinkType { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public string HManager { get; set; }
        public string HNextLinkDate { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HSellStatus { get; set; }
        /// <summary>
        /// The header itself holds HSourceEntryID and HSourceInterID as longs, with no source bill
        /// number or type beside them.
        /// </summary>
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_LinkNoteBillSub  联系记录 表体
    /// </summary>
    public class ClsCrm_LinkNoteBillSub
    {
        #region Model


        #endregion Model
    }
}
