/*
 * Shapes a purchase receipt bill as three standalone property bags: a header, a scheme row with
 * barcode and source references, and a detail line. The line repeats many header fields (HBillNo,
 * HDeptID, HSupID, HWHID, HPOStyle, HRedBlueFlag and others), but nothing here copies values
 * between the objects, so each must be filled on its own.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsKf_POStockInBillMain_K3   表头
    /// </summary>
    public class ClsKf_POStockInBillMain_K3
    {
        #region Model

        public string HBillNo { get; set; }
        public string HBillType { get; set; }
        public long HBillerID { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public long HCussentAcctID { get; set; }
        public DateTime HDate { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public string HExplanation { get; set; }
        public long HInterID { get; set; }
        public long HKeeperID { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        /// <summary>
        /// HPOStyle is a long in the header and line but a string in the scheme row, so values
        /// cross between them only by conversion.
        /// </summary>
        public long HPOStyle { get; set; }
        /// <summary>
        /// HRedBlueFlag is an int here and a long on the line, so it is a numeric code rather than
        /// a bool.
        /// </summary>
        public int HRedBlueFlag { get; set; }
        public string HRemark { get; set; }
        public long HSCWHID { get; set; }
        public long HSecManagerID { get; set; }
        public long HSupID { get; set; }
        /// <summary>
        /// The header uses HWHID while the scheme row uses HWhID; the names differ only in case.
        /// </summary>
        public long HWHID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsKf_POStockInBillScheme_K3  采购验收入库单
    /// </summary>
    public class ClsKf_POStockInBillScheme_K3
    {
        #region Model

        public string HAddr { get; set; }
        public string HBarCode { get; set; }
        public string HBillNo { get; set; }
        public string HBillType { get; set; }
        public long HBillerID { get; set; }
        public long HCussentAcctID { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public long HEntryID { get; set; }
        public string HExplanation { get; set; }
        public long HGroupID { get; set; }
        public long HInterID { get; set; }
        public long HItemID { get; set; }
        public long HKeeperID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        public long HMaterID { get; set; }
        public string HPOStyle { get; set; }
        public long HProcID { get; set; }
        /// <summary>
        /// HQty is a double; the scheme row has no price or amount fields.
        /// </summary>
        public double HQty { get; set; }
        public long HSecManagerID { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HSourceItemID { get; set; }
        public long HSupID { get; set; }
        public long HWhID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsKf_POStockInBillSub_K3  采购验收入库单 表体
    /// </summary>
    public class ClsKf_POStockInBillSub_K3
    {
        #region Model

        /// <summary>
        /// HAuxQty, HQty and HQtyMust are separate doubles; nothing here derives one from another
        /// or from HSecUnitRate.
        /// </summary>
        public double HAuxQty { get; set; }
        public string HBatchNo { get; set; }
        public string HBillNo { get; set; }
        /// <summary>
        /// Check date and checker are repeated on the line as strings, while HDate is a DateTime.
        /// </summary>
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        public long HCussentAcctID { get; set; }
        public DateTime HDate { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public long HEntryID { get; set; }
        public string HExplanation { get; set; }
        public long HInterID { get; set; }
        public long HKeeperID { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HMoney and HPrice are stored independently; HMoney is not computed from HPrice times
        /// HQty in this class.
        /// </summary>
        public double HMoney { get; set; }
        /// <summary>
        /// HPOOrderBillNo, HPOOrderInterID and HPOOrderEntryID sit alongside the HSource fields, so
        /// a line can carry both references at once.
        /// </summary>
        public string HPOOrderBillNo { get; set; }
        public long HPOOrderEntryID { get; set; }
        public long HPOOrderInterID { get; set; }
        public long HPOStyle { get; set; }
        public double HPrice { get; set; }
        public long HPropertyID { get; set; }
        public double HQty { get; set; }
        public double HQtyMust { get; set; }
        public long HRedBlueFlag { get; set; }
        public string HRemark { get; set; }
        public long HSCWHID { get; set; }
        public long HSPID { get; set; }
        public long HSecManagerID { get; set; }
        public double HSecUnitRate { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public long HSupID { get; set; }
        public long HUnitID { get; set; }
        public long HWHID { get; set; }

        #endregion Model
    }
}
