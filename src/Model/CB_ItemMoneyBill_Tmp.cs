/*
 * Plain header holder for a fee-bill detail record, with no behaviour and no body class. The make,
 * check, close, delete, update and back dates are strings, while HDate, HBeginDate and HEndDate
 * are DateTime.
 */
using System;

namespace Model
{
    /// <summary>
    ///CB_ItemMoneyBill_TmpMain  费用单明细记录 表头
    /// </summary>
    public class CB_ItemMoneyBill_TmpMain
    {
        #region Model

        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public double HBeginBalance { get; set; }
        /// <summary>
        /// Under ClsModelSql.Literal a DateTime left at year 1 becomes SQL null, whereas an unset
        /// string date is null and is written as an empty quoted string.
        /// </summary>
        public DateTime HBeginDate { get; set; }
        public string HBillSubType { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public double HEndBalance { get; set; }
        public DateTime HEndDate { get; set; }
        public string HExplanation { get; set; }
        public long HInterID { get; set; }
        public long HItMoneyID { get; set; }
        public long HItemID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public double HMoney { get; set; }
        /// <summary>
        /// HPeriod and HYear are longs, so they default to 0 rather than null.
        /// </summary>
        public long HPeriod { get; set; }
        public double HPrice { get; set; }
        public double HQty { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public long HRoomID { get; set; }
        public double HTimes { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public double HWaster { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }
}
