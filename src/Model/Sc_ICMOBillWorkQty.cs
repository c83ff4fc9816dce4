/*
 * Holds one data row for the production output status table, with no methods. Its link fields
 * match those of the quality row, but in place of reason IDs it holds two quantities. HQty is a
 * double and HPieceQty is a long, so only HQty can hold a fraction such as 1.5.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsSc_ICMOBillWorkQtyStatus_Tmp  生产产量状态临时表
    /// </summary>
    public class ClsSc_ICMOBillWorkQtyStatus_Tmp
    {
        #region Model

        public string HAddr { get; set; }
        public string HBarCode { get; set; }
        public string HBillType { get; set; }
        public long HInterID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HPieceQty { get; set; }
        public double HQty { get; set; }
        public string HRelationBillNo { get; set; }
        public long HRelationEntryID { get; set; }
        public long HRelationInterID { get; set; }
        public long HReportEntryID { get; set; }
        public long HReportType { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceID { get; set; }
        public long HSourceInterID { get; set; }
        public string HSplitNO { get; set; }

        #endregion Model
    }
}
