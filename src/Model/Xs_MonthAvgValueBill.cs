/*
 * Plain data holders for one bill header and its entry lines, with no behaviour of their own. Any
 * relation between fields, such as HSumValue against HAvgValue or HQty against the entry totals,
 * is worked out wherever the objects are filled or saved. Both classes carry a long HInterID, and
 * the entry class adds HEntryID.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsXs_MonthAvgValueBillMain  月度人均产值表 表头
    /// </summary>
    public class ClsXs_MonthAvgValueBillMain
    {
        #region Model

        /// <summary>
        /// Audit dates in the header are strings, so an unset value is null or empty text rather
        /// than a DateTime default. HDate is the only DateTime in the header.
        /// </summary>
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
        /// <summary>
        /// If never assigned, HDate is DateTime.MinValue. That differs from the 1900-01-01 which
        /// ClsPub.isDate returns for empty input, so a test for "no date" must match the path that
        /// filled the object.
        /// </summary>
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPeriod { get; set; }
        public double HQty { get; set; }
        public double HRate { get; set; }
        public string HRemark { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsXs_MonthAvgValueBillSub  月度人均产值表 表体
    /// </summary>
    public class ClsXs_MonthAvgValueBillSub
    {
        #region Model

        public double HAvgValue { get; set; }
        public double HAvgValue2 { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        /// <summary>
        /// HEntryCloseDate is a DateTime while the header's HCloseDate is a string, so the two
        /// close dates need different conversions.
        /// </summary>
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public double HQty_BMCL { get; set; }
        public double HQty_CJJS { get; set; }
        public double HQty_CK { get; set; }
        public double HQty_GLFT { get; set; }
        public double HQty_GY { get; set; }
        public double HQty_JH { get; set; }
        public double HQty_JJG { get; set; }
        public double HQty_JS { get; set; }
        public double HQty_JY { get; set; }
        public double HQty_ZP { get; set; }
        public double HQty_ZZSB { get; set; }
        /// <summary>
        /// HQty_ZZYB is a long while every other HQty_ field is a double, so it holds whole numbers
        /// only. Filled through ClsPub.isLong, 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public long HQty_ZZYB { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public double HSumTotal { get; set; }
        public double HSumValue { get; set; }
        public long HValueID { get; set; }
        public double HlineTotal { get; set; }

        #endregion Model
    }
}
