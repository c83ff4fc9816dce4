/*
 * Holds the header of a sales opportunity change: the opportunity name, the customer as an id,
 * name and number, a change note, the sales status, a source entry and inter id as longs, and the
 * lifecycle name-and-date pairs. The entry class declares no members.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsCrm_SellChanceChangeBillMain  销售机会变更 表头
    /// </summary>
    public class ClsCrm_SellChanceChangeBillMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        public string HChanceName { get; set; }
        public string HChangeNote { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public long HCusID { get; set; }
        public string HCusName { get; set; }
        public string HCusNumber { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public string HRemark { get; set; }
        public string HSellStatus { get; set; }
        /// <summary>
        /// HSourceEntryID and HSourceInterID are longs here, while the sales opportunity header
        /// keeps the same names as strings, so moving a value from one to the other needs a
        /// conversion.
        /// </summary>
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsCrm_SellChanceChangeBillSub  销售机会变更 表体
    /// </summary>
    public class ClsCrm_SellChanceChangeBillSub
    {
        #region Model


        #endregion Model
    }
}
