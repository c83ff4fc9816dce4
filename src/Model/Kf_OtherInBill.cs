/*
 * Shapes an other-stock-in bill in three standalone property bags: a header, a scheme row carrying
 * barcode, material and source references, and a line with quantities and prices. All three carry
 * HInterID and the scheme and line rows add HEntryID, the shared fields by which rows can be
 * grouped under a header; none of the classes hold logic.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsKf_OtherInBillMain_K3  其他入库单 表头
    /// </summary>
    public class ClsKf_OtherInBillMain_K3
    {
        #region Model

        public string HBillNo { get; set; }
        public string HBillType { get; set; }
        public long HBillerID { get; set; }
        /// <summary>
        /// HCheckDate is a string while HDate is a DateTime, so the check date can be null but the
        /// bill date reads DateTime.MinValue when unset.
        /// </summary>
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public DateTime HDate { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public string HExplanation { get; set; }
        public long HFManagerID { get; set; }
        public long HInterID { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        /// <summary>
        /// HRedBlueFlag is a bool here, defaulting to false.
        /// </summary>
        public bool HRedBlueFlag { get; set; }
        public string HRemark { get; set; }
        public long HSCWHID { get; set; }
        public long HSManagerID { get; set; }
        public long HSupplyID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsKf_OtherInBillScheme_K3  其他入库单
    /// </summary>
    public class ClsKf_OtherInBillScheme_K3
    {
        #region Model

        public string HAddr { get; set; }
        public string HBarCode { get; set; }
        public string HBillType { get; set; }
        public long HEntryID { get; set; }
        public long HGroupID { get; set; }
        public long HInterID { get; set; }
        /// <summary>
        /// HItemID and HSourceItemID sit beside the entry and source IDs; all are long and read 0
        /// when unset.
        /// </summary>
        public long HItemID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public long HProcID { get; set; }
        public double HQty { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HSourceItemID { get; set; }
        public long HWhID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsKf_OtherInBillSub_K3  其他入库单 表体
    /// </summary>
    public class ClsKf_OtherInBillSub_K3
    {
        #region Model

        /// <summary>
        /// Amounts, prices and quantities on the line are double; HAmount is a separate field, not
        /// computed from HAuxprice and HAuxqty here.
        /// </summary>
        public double HAmount { get; set; }
        public double HAuxPlanPrice { get; set; }
        public double HAuxQtyMust { get; set; }
        public double HAuxprice { get; set; }
        public double HAuxqty { get; set; }
        public string HBatchNo { get; set; }
        /// <summary>
        /// HDCSPID and HDCStockID are long keys that read 0 when unset.
        /// </summary>
        public long HDCSPID { get; set; }
        public long HDCStockID { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HMaterID { get; set; }
        public long HPropertyID { get; set; }
        public double HQty { get; set; }
        public double HQtyMust { get; set; }
        public string HRemark { get; set; }
        public long HSCWHID { get; set; }
        /// <summary>
        /// HSecUnitRate is a double stored as given; no conversion between HQty and HAuxqty happens
        /// in this class.
        /// </summary>
        public double HSecUnitRate { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HUnitID { get; set; }

        #endregion Model
    }
}
