/*
 * Models a product stock-in bill in two shapes: ClsKf_ProductInBillMain and ClsKf_ProductInBillSub
 * use H-prefixed fields with workflow, close and delete stamps, while the _K3 header and line mix
 * F-prefixed fields with H fields, and ClsKf_ProductInBillScheme_K3 holds barcode and source
 * references. All five are standalone property bags sharing HInterID, with line and scheme classes
 * adding HEntryID; no class copies values into another.
 */
using System;

namespace Model
{
    /// <summary>
    ///ClsKf_ProductInBillMain  产品入库单 表头
    /// </summary>
    public class ClsKf_ProductInBillMain
    {
        #region Model

        /// <summary>
        /// Audit dates such as HBackDate, HCheckDate and HMakeDate are strings here, so unset
        /// values are null; HDate alone is a DateTime.
        /// </summary>
        public string HBackDate { get; set; }
        public string HBacker { get; set; }
        public string HBillNo { get; set; }
        /// <summary>
        /// HBillStatus is an int defaulting to 0.
        /// </summary>
        public int HBillStatus { get; set; }
        public string HBillSubType { get; set; }
        public string HBillType { get; set; }
        public string HCheckDate { get; set; }
        /// <summary>
        /// HCheckFlowID, HCheckItemNowID and HCheckItemNextID are long keys that read 0 when not
        /// set.
        /// </summary>
        public long HCheckFlowID { get; set; }
        public long HCheckItemNextID { get; set; }
        public long HCheckItemNowID { get; set; }
        public string HChecker { get; set; }
        public string HCloseDate { get; set; }
        public string HCloseMan { get; set; }
        /// <summary>
        /// HCloseType is a bool, false on a new instance.
        /// </summary>
        public bool HCloseType { get; set; }
        public DateTime HDate { get; set; }
        public string HDeleteDate { get; set; }
        public string HDeleteMan { get; set; }
        public long HDeptID { get; set; }
        public long HEmpID { get; set; }
        public string HExplanation { get; set; }
        public string HInnerBillNo { get; set; }
        public long HInterID { get; set; }
        public long HKeeperID { get; set; }
        public string HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        /// <summary>
        /// HPeriod and HYear are separate longs; nothing here derives them from HDate.
        /// </summary>
        public long HPeriod { get; set; }
        /// <summary>
        /// HRedBlueFlag is a bool in this header.
        /// </summary>
        public bool HRedBlueFlag { get; set; }
        public string HRemark { get; set; }
        public long HSCWHID { get; set; }
        public long HSecManagerID { get; set; }
        public long HSupID { get; set; }
        public string HUpDateDate { get; set; }
        public string HUpDater { get; set; }
        public long HWHID { get; set; }
        public long HYear { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsKf_ProductInBillMain_K3  产品入库单 表头
    /// </summary>
    public class ClsKf_ProductInBillMain_K3
    {
        #region Model

        /// <summary>
        /// F-prefixed keys sit beside H fields in this header, each long and 0 until assigned.
        /// </summary>
        public long FDCStockID { get; set; }
        public long FDeptID { get; set; }
        public long FFManagerID { get; set; }
        public long FSManagerID { get; set; }
        public long FSelTranType { get; set; }
        public string HBillNo { get; set; }
        public string HBillType { get; set; }
        public long HBillerID { get; set; }
        public string HCheckDate { get; set; }
        public string HChecker { get; set; }
        /// <summary>
        /// HDate is a DateTime while HCheckDate stays a string.
        /// </summary>
        public DateTime HDate { get; set; }
        public long HEmpID { get; set; }
        public long HGroupID { get; set; }
        public long HInterID { get; set; }
        public string HMaker { get; set; }
        public long HManagerID { get; set; }
        public string HRemark { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsKf_ProductInBillScheme_K3  产品入库单
    /// </summary>
    public class ClsKf_ProductInBillScheme_K3
    {
        #region Model

        public string HAddr { get; set; }
        public string HBarCode { get; set; }
        public string HBillType { get; set; }
        public long HEntryID { get; set; }
        public long HGroupID { get; set; }
        public long HInterID { get; set; }
        public long HItemID { get; set; }
        public DateTime HMakeDate { get; set; }
        public string HMaker { get; set; }
        public long HMaterID { get; set; }
        public long HProcID { get; set; }
        /// <summary>
        /// HQty is a double; no price or amount is held on a scheme row.
        /// </summary>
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
    ///ClsKf_ProductInBillSub  产品入库单 表体
    /// </summary>
    public class ClsKf_ProductInBillSub
    {
        #region Model

        /// <summary>
        /// HBatchNo, HEngineNum, HLeaveFactCard and HUnderPanNum are free strings with no format
        /// enforced here.
        /// </summary>
        public string HBatchNo { get; set; }
        public string HCloseMan { get; set; }
        public bool HCloseType { get; set; }
        public string HEngineNum { get; set; }
        /// <summary>
        /// HEntryCloseDate is a DateTime, so an unset value reads DateTime.MinValue, not null.
        /// </summary>
        public DateTime HEntryCloseDate { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public string HLeaveFactCard { get; set; }
        public long HMaterID { get; set; }
        /// <summary>
        /// HMoney, HPrice, HQty and HQtyMust are independent doubles; no field is computed from the
        /// others.
        /// </summary>
        public double HMoney { get; set; }
        public string HPOOrderBillNo { get; set; }
        public long HPOOrderEntryID { get; set; }
        public long HPOOrderInterID { get; set; }
        public double HPrice { get; set; }
        public long HPropertyID { get; set; }
        public double HQty { get; set; }
        public double HQtyMust { get; set; }
        /// <summary>
        /// HRelationMoney and HRelationQty are also doubles stored as given.
        /// </summary>
        public double HRelationMoney { get; set; }
        public double HRelationQty { get; set; }
        public string HRemark { get; set; }
        public long HSCSPID { get; set; }
        public long HSCWHID { get; set; }
        public long HSPGroupID { get; set; }
        public long HSPID { get; set; }
        /// <summary>
        /// The line can carry PO order, sales order and source bill references at once, each as a
        /// bill number with two long IDs, the source reference adding HSourceBillType.
        /// </summary>
        public string HSeOrderBillNo { get; set; }
        public long HSeOrderEntryID { get; set; }
        public long HSeOrderInterID { get; set; }
        /// <summary>
        /// HSecUnitID and HSecUnitRate sit beside HUnitID; this class does no unit conversion.
        /// </summary>
        public long HSecUnitID { get; set; }
        public double HSecUnitRate { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }
        public string HUnderPanNum { get; set; }
        public long HUnitID { get; set; }
        public long HWHID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsKf_ProductInBillSub_K3  产品入库单 表体
    /// </summary>
    public class ClsKf_ProductInBillSub_K3
    {
        #region Model

        /// <summary>
        /// F-prefixed fields cover batch, stock, FICMO bill, item, unit, amount, price, quantity
        /// and note, sitting beside H-prefixed barcode and source fields on one line.
        /// </summary>
        public string FBatchNo { get; set; }
        public long FDCStockID { get; set; }
        public string FICMOBillNo { get; set; }
        public long FICMOInterID { get; set; }
        public long FItemID { get; set; }
        public long FUnitID { get; set; }
        /// <summary>
        /// Famount is a double stored as given, not computed from Fauxprice and Fauxqty here.
        /// </summary>
        public double Famount { get; set; }
        public double Fauxprice { get; set; }
        public double Fauxqty { get; set; }
        public string Fnote { get; set; }
        public string HBarCode { get; set; }
        public long HEntryID { get; set; }
        public long HInterID { get; set; }
        public long HSPID { get; set; }
        public string HSourceBillNo { get; set; }
        public string HSourceBillType { get; set; }
        public long HSourceEntryID { get; set; }
        public long HSourceInterID { get; set; }

        #endregion Model
    }
}
