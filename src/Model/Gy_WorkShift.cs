/*
 * Defines a header class and a row class, both derived from ClsGy_Base_Model, that each carry
 * HInterID. Rows add HEntryID, an int HSno and a span from HStartDate to HEndDate. The header's
 * HWorkTimes is a plain double that nothing here computes from the rows.
 */
using System;
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_WorkShiftMain  班次表 表头
    /// </summary>
    public class ClsGy_WorkShiftMain : ClsGy_Base_Model
    {
        #region Model

        public long HDeptID { get; set; }
        public long HInterID { get; set; }
        public string HNote { get; set; }
        public double HWorkTimes { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsGy_WorkShiftSub  班次表 表体
    /// </summary>
    public class ClsGy_WorkShiftSub : ClsGy_Base_Model
    {
        #region Model

        public DateTime HEndDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// HOverDay is an independent bool, and nothing here derives it from HStartDate and
        /// HEndDate, which both default to DateTime.MinValue.
        /// </summary>
        public bool HOverDay { get; set; }
        public int HSno { get; set; }
        public DateTime HStartDate { get; set; }

        #endregion Model
    }
}
