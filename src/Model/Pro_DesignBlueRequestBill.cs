/*
 * A data-only header class for one bill that stores several references twice, as a long ID and as
 * a string number: HCusID and HCusNumber, HDeptID and HDeptNumber, HEmpID and HEmpNumber. Nothing
 * here keeps each pair in agreement, so code that changes one side must update the other.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsPro_DesignBlueRequestBillMain  设计图纸申请单 表头
    /// </summary>
    public class ClsPro_DesignBlueRequestBillMain
    {
        #region Model

        public string HAddress { get; set; }
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public long HCusID { get; set; }
        public string HCusNumber { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public string HDeptNumber { get; set; }
        public string HDesignNote { get; set; }
        public long HEmpID { get; set; }
        public string HEmpNumber { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// HLinkManID has no string-number partner, unlike the customer, department and employee
        /// IDs in this class.
        /// </summary>
        public long HLinkManID { get; set; }
        public string HLinkPhone { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        /// <summary>
        /// HTestDate is a DateTime and reads DateTime.MinValue when not set, unlike the string
        /// audit dates, which read null.
        /// </summary>
        public DateTime HTestDate { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsPro_DesignBlueRequestBillSub  设计图纸申请单 表体
    /// </summary>
    public class ClsPro_DesignBlueRequestBillSub
    {
        #region Model


        #endregion Model
    }
}
