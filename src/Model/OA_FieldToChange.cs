/*
 * Two plain data classes with no methods or checks, which their summaries call a header and a
 * body. The header holds table, field and display-name strings with an HStopflag bool and an
 * HItemID key. The body holds close values and source-link values keyed by HInterID and HEntryID.
 * Nothing here links an instance of one class to the other, so any filling, saving or matching
 * happens in calling code.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsOA_FieldToChangeMain  字段对应表 表头
    /// </summary>
    public class ClsOA_FieldToChangeMain
    {
        #region Model

        public string HBaseTable { get; set; }
        public string HBillName { get; set; }
        public string HBillType { get; set; }
        public string HFieldName { get; set; }
        public long HItemID { get; set; }
        public string HRemark { get; set; }
        public string HShowFieldName { get; set; }
        /// <summary>
        /// Reads false on a new instance until it is set, since bool is a value type.
        /// </summary>
        public bool HStopflag { get; set; }
        public string HTableName { get; set; }
        public string HText { get; set; }
        public string HType { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsOA_FieldToChangeSub  字段对应表 表体
    /// </summary>
    public class ClsOA_FieldToChangeSub
    {
        #region Model

        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        /// <summary>
        /// Left unset, this holds DateTime.MinValue rather than null, because DateTime is a value
        /// type.
        /// </summary>
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }

        #endregion Model
    }
}
