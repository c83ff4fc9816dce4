/*
 * Builds SQL INSERT text for stock-bill headers and entry rows, and one production-task header,
 * but never runs any of it; callers execute the strings. Each builder takes a model object and a
 * version string VNum, picks a column list in a switch, and splices the model's values into a
 * literal VALUES clause. Header builders write ICStockBill (or ICMO) keyed by HInterID, and entry
 * builders write ICStockBillEntry with the HInterID and HEntryID carried on each row. The private
 * SqlText helper escapes the text fields that go through it. Builders with no matching case return
 * an empty string.
 */
using System;

using System.Data.SqlClient;
using System.Data.OleDb;

using SQLHelper;
using DBUtility;
using Model;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class K3_BaseFun
    {
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 获取添加K3单据-出入库-生产入库-主表保存语句
        /// </summary>
        public static string Fun_GetAddBillMainSQL_ProdIn(ClsKf_ProductInBillMain_K3 omodel, string VNum)
        {
            string SQLStr = "";
            // Only "12.2" is matched explicitly. The "12.1" and default branches produce the same
            // statement, so any other version string, including null, gets the column list that
            // ends in FHeadSelfA0228.
            switch (VNum)
            {
                case "12.2":
                    // Unlike the other branches, this one passes HBillNo through SqlText and
                    // leaves out FHeadSelfA0228. HDate is written with DateTime.ToString(), so its
                    // date and time layout follows the current thread culture.
                    SQLStr = "INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FDeptID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FVchInterID,FSelTranType,FManageType,FPrintCount,FNote) Values (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0','" + omodel.HBillType + "',0,0,0,1,0,'" + omodel.HDate.ToString() + "'," + omodel.FDeptID.ToString() + ",null," + omodel.FFManagerID.ToString() + "," + omodel.FSManagerID.ToString() + "," + omodel.HBillerID + ",null,null,null,null,null,null,0," + omodel.FSelTranType.ToString() + ",0,0,'" + SqlText(omodel.HRemark) + "')";
                    break;
                case "12.1":
                    // Same as the 12.2 statement, plus a trailing FHeadSelfA0228 column filled
                    // from HGroupID without quotes.
                    SQLStr = "INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FDeptID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FVchInterID,FSelTranType,FManageType,FPrintCount,FNote,FHeadSelfA0228) Values (" + omodel.HInterID.ToString() + ",'" + omodel.HBillNo + "','0','" + omodel.HBillType + "',0,0,0,1,0,'" + omodel.HDate.ToString() + "'," + omodel.FDeptID.ToString() + ",null," + omodel.FFManagerID.ToString() + "," + omodel.FSManagerID.ToString() + "," + omodel.HBillerID + ",null,null,null,null,null,null,0," + omodel.FSelTranType.ToString() + ",0,0,'" + SqlText(omodel.HRemark) + "'," + omodel.HGroupID.ToString() + ")";
                    break;
                default:
                    SQLStr = "INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FDeptID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FVchInterID,FSelTranType,FManageType,FPrintCount,FNote,FHeadSelfA0228) Values (" + omodel.HInterID.ToString() + ",'" + omodel.HBillNo + "','0','" + omodel.HBillType + "',0,0,0,1,0,'" + omodel.HDate.ToString() + "'," + omodel.FDeptID.ToString() + ",null," + omodel.FFManagerID.ToString() + "," + omodel.FSManagerID.ToString() + "," + omodel.HBillerID + ",null,null,null,null,null,null,0," + omodel.FSelTranType.ToString() + ",0,0,'" + SqlText(omodel.HRemark) + "'," + omodel.HGroupID.ToString() + ")";
                    break;
            }
            return SQLStr;
        }

         /// <summary>
        /// 获取添加K3单据-出入库-采购入库-主表保存语句
        /// </summary>
        public static string Fun_GetAddBillMainSQL_POStockIn(ClsKf_POStockInBillMain_K3 omodel, string VNum)
        {
            string SQLStr = "";
            switch (VNum)
            {
                case "12.2":
                    // FDate uses ToShortDateString, so only the date part goes in, in the current
                    // culture's short format. The twelve FMultiCheckLevel/FMultiCheckDate columns
                    // are all NULL, FPOOrdBillNo is an empty string, and HExplanation is escaped
                    // into FExplanation.
                    SQLStr = "Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FPOStyle,FMultiCheckLevel1,FMultiCheckDate1,FMultiCheckLevel2,FMultiCheckDate2,FMultiCheckLevel3,FMultiCheckDate3,FMultiCheckLevel4,FMultiCheckDate4,FMultiCheckLevel5,FMultiCheckDate5,FMultiCheckLevel6,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FOrgBillInterID,FSelTranType,FBrID,FExplanation,FDeptID,FManagerID,FEmpID,FCussentAcctID)  values("
                    + omodel.HInterID.ToString() + ",'" + omodel.HBillNo + "','0','" + omodel.HBillType + "',0,0,0,0," + omodel.HRedBlueFlag.ToString() + ",0,'" + omodel.HDate.ToShortDateString() + "'," + omodel.HSupID.ToString() + ",null," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HBillerID + "," + omodel.HPOStyle.ToString()
                    + ",null,null,null,null,null,null,null,null,null,null,null,null,'',0,0,0,0,'" + SqlText(omodel.HExplanation) + "'," + omodel.HDeptID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HCussentAcctID.ToString() + ") ";
                    break;
                case "12.1":
                    // Adds FPOMode, FOrderAffirm, FPayCondition, FManageType, FSettleDate and
                    // FPrintCount to the 12.2 column list. The first three take fixed literals,
                    // and FSettleDate reuses HDate's short date, so the settle date equals the
                    // bill date.
                    SQLStr = "Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FPOStyle,FMultiCheckLevel1,FMultiCheckDate1,FMultiCheckLevel2,FMultiCheckDate2,FMultiCheckLevel3,FMultiCheckDate3,FMultiCheckLevel4,FMultiCheckDate4,FMultiCheckLevel5,FMultiCheckDate5,FMultiCheckLevel6,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FOrgBillInterID,FSelTranType,FPOMode,FOrderAffirm,FPayCondition,FBrID,FExplanation,FDeptID,FManagerID,FEmpID,FCussentAcctID,FManageType,FSettleDate,FPrintCount)  values("
                    + omodel.HInterID.ToString() + ",'" + omodel.HBillNo + "','0','" + omodel.HBillType + "',0,0,0,0," + omodel.HRedBlueFlag.ToString() + ",0,'" + omodel.HDate.ToShortDateString() + "'," + omodel.HSupID.ToString() + ",null," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HBillerID + "," + omodel.HPOStyle.ToString()
                    + ",null,null,null,null,null,null,null,null,null,null,null,null,'',0,0,72,36680,0,0,0,'" + SqlText(omodel.HExplanation) + "'," + omodel.HDeptID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HCussentAcctID.ToString() + ",0,'" + omodel.HDate.ToShortDateString() + "',0) ";
                    break;
            }
            return SQLStr;
        }

        /// <summary>
        /// 获取添加K3单据-出入库-生产入库-子表保存语句
        /// </summary>
        public static string Fun_GetAddBillSubSQL_ProdIn(ClsKf_ProductInBillSub_K3 oSub, string VNum)
        {
            return "Insert into ICStockBillEntry (FInterID,FEntryID,FBrNo,FItemID,FBatchNo,FQty,FUnitID,Fauxqty,Fauxprice,Famount,Fnote,FDCStockID,FDCSPID,FICMOBillNo,FICMOInterID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID)"
                + " values(" + oSub.HInterID.ToString() + "," + oSub.HEntryID.ToString() + ",'0'," + oSub.FItemID.ToString() + ",'" + SqlText(oSub.FBatchNo) + "'," + oSub.Fauxqty.ToString() + ","
                + oSub.FUnitID.ToString() + "," + oSub.Fauxqty.ToString() + "," + oSub.Fauxprice.ToString() + "," + oSub.Famount.ToString() + ",'" + SqlText(oSub.Fnote) + "',"
                + oSub.FDCStockID.ToString() + "," + oSub.HSPID.ToString() + ",'" + SqlText(oSub.FICMOBillNo) + "'," + oSub.FICMOInterID.ToString() + ",'"
                + SqlText(oSub.HSourceBillNo) + "','" + SqlText(oSub.HSourceBillType) + "'," + oSub.HSourceInterID.ToString() + "," + oSub.HSourceEntryID.ToString() + ")";
        }

         /// <summary>
        /// 获取添加K3单据-出入库-采购入库-子表保存语句
        /// </summary>
        public static string Fun_GetAddBillSubSQL_POStockIn(ClsKf_POStockInBillSub_K3 oSub, string VNum)
        {
            string SQLStr = "";
            switch (VNum)
            {
                case "12.2":
                    // FMapNumber and FMapName are empty strings, and the secondary-quantity and
                    // plan-price columns are zero. The purchase-order link comes from
                    // HPOOrderBillNo, HPOOrderInterID and HPOOrderEntryID, the hook and invoice
                    // quantities are zero, and FChkPassItem is a fixed literal.
                    SQLStr = "Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote,FKFDate,FKFPeriod,FPeriodDate,FDCStockID,FDCSPID,FOrgBillEntryID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FContractBillNo,FContractInterID,FContractEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID,FAllHookQTY,FAllHookAmount,FCurrentHookQTY,FCurrentHookAmount,FAuxQtyInvoice,FQtyInvoice,FChkPassItem)"
                              + " values(" + oSub.HInterID.ToString() + "," + oSub.HEntryID.ToString() + ",'0','','',"
                              + oSub.HMaterID.ToString() + "," + oSub.HPropertyID.ToString() + ",'" + SqlText(oSub.HBatchNo) + "'," + oSub.HQtyMust.ToString() + ","
                              + oSub.HQty.ToString() + "," + oSub.HUnitID.ToString() + "," + oSub.HQtyMust.ToString() + ","
                              + oSub.HAuxQty.ToString() + ",0,0,0,0," + oSub.HPrice.ToString() + "," + oSub.HMoney.ToString()
                              + ",'" + SqlText(oSub.HRemark) + "',null,0,null," + oSub.HWHID.ToString() + "," + oSub.HSPID.ToString() + ",0,0,'"
                              + SqlText(oSub.HSourceBillNo) + "','" + SqlText(oSub.HSourceBillType) + "'," + oSub.HSourceInterID.ToString() + "," + oSub.HSourceEntryID.ToString() + ",'',0,0,'"
                              + SqlText(oSub.HPOOrderBillNo) + "'," + oSub.HPOOrderInterID.ToString() + "," + oSub.HPOOrderEntryID.ToString() + ",0,0,0,0,0,0,1058)";

                    break;
                case "12.1":
                    // Same values as the 12.2 statement, with three extra columns before
                    // FChkPassItem: FSecInvoiceQty is 0, FPlanMode a fixed literal and FMTONo an
                    // empty string.
                    SQLStr = "Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote,FKFDate,FKFPeriod,FPeriodDate,FDCStockID,FDCSPID,FOrgBillEntryID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FContractBillNo,FContractInterID,FContractEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID,FAllHookQTY,FAllHookAmount,FCurrentHookQTY,FCurrentHookAmount,FAuxQtyInvoice,FQtyInvoice,FSecInvoiceQty,FPlanMode,FMTONo,FChkPassItem)"
                              + " values(" + oSub.HInterID.ToString() + "," + oSub.HEntryID.ToString() + ",'0','','',"
                              + oSub.HMaterID.ToString() + "," + oSub.HPropertyID.ToString() + ",'" + SqlText(oSub.HBatchNo) + "'," + oSub.HQtyMust.ToString() + ","
                              + oSub.HQty.ToString() + "," + oSub.HUnitID.ToString() + "," + oSub.HQtyMust.ToString() + ","
                              + oSub.HAuxQty.ToString() + ",0,0,0,0," + oSub.HPrice.ToString() + "," + oSub.HMoney.ToString()
                              + ",'" + SqlText(oSub.HRemark) + "',null,0,null," + oSub.HWHID.ToString() + "," + oSub.HSPID.ToString() + ",0,0,'"
                              + SqlText(oSub.HSourceBillNo) + "','" + SqlText(oSub.HSourceBillType) + "'," + oSub.HSourceInterID.ToString() + "," + oSub.HSourceEntryID.ToString() + ",'',0,0,'"
                              + SqlText(oSub.HPOOrderBillNo) + "'," + oSub.HPOOrderInterID.ToString() + "," + oSub.HPOOrderEntryID.ToString() + ",0,0,0,0,0,0,0,14036,'',1058)";
                    break;
            }
            return SQLStr;
        }


        /// <summary>
        /// 获取添加K3单据-出入库-其他入库-主表保存语句
        /// </summary>
        public static string Fun_GetAddBillMainSQL_OtherIn(ClsKf_OtherInBillMain_K3 omodel, string VNum)
        {
            string SQLStr = "";
            switch (VNum)
            {
                case "12.2":
                    // FBillTypeID and FVchInterID are 0 and the multi-check dates are NULL.
                    // HExplanation and HRemark are escaped into FExplanation and FNote, and FDate
                    // holds the current culture's short date of HDate.
                    SQLStr = "INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote) "
                           + "VALUES (" + omodel.HInterID.ToString() + ",'" + omodel.HBillNo + "','0'," + omodel.HBillType + ",0,0,0,1,0,'" + omodel.HDate.ToShortDateString() + "',"
                           + omodel.HSupplyID + ",Null," + omodel.HFManagerID + "," + omodel.HSManagerID + "," + omodel.HBillerID.ToString() + "," + omodel.HDeptID.ToString() + ",0,Null,Null,Null,Null,Null,0,Null,'',0,0,0,"
                           + omodel.HManagerID + "," + omodel.HEmpID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HRemark) + "') ";
                    break;
                case "12.1":
                    // Identical to the 12.2 statement except for an extra FManageType column set
                    // to 0 at the end.
                    SQLStr = "INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote,FManageType) "
                           + "VALUES (" + omodel.HInterID.ToString() + ",'" + omodel.HBillNo + "','0'," + omodel.HBillType + ",0,0,0,1,0,'" + omodel.HDate.ToShortDateString() + "',"
                           + omodel.HSupplyID + ",Null," + omodel.HFManagerID + "," + omodel.HSManagerID + "," + omodel.HBillerID.ToString() + "," + omodel.HDeptID.ToString() + ",0,Null,Null,Null,Null,Null,0,Null,'',0,0,0,"
                           + omodel.HManagerID + "," + omodel.HEmpID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HRemark) + "',0) ";
                    break;
            }
            return SQLStr;
        }

        /// <summary>
        /// 获取添加K3单据-出入库-其他入库-子表保存语句
        /// </summary>
        public static string Fun_GetAddBillSubSQL_OtherIn(ClsKf_OtherInBillSub_K3 oSub, string VNum)
        {
            string SQLStr = "";
            switch (VNum)
            {
                case "12.2":
                    // Source-bill and order-link columns are blanked with '' and 0 rather than
                    // filled from the model. HDCStockID and HDCSPID set the receiving stock and
                    // place, and FChkPassItem is a fixed literal.
                    SQLStr = "INSERT INTO ICStockBillEntry (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote,FKFDate,FKFPeriod,FPeriodDate,FDCStockID,FDCSPID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID,FChkPassItem)"
                                + "VALUES (" + oSub.HInterID.ToString() + "," + oSub.HEntryID.ToString() + ",'0','','',"
                                + oSub.HMaterID + "," + oSub.HPropertyID + ",'" + SqlText(oSub.HBatchNo) + "'," + oSub.HQtyMust + "," + oSub.HQty + ","
                                + oSub.HUnitID + "," + oSub.HAuxQtyMust + "," + oSub.HAuxqty + ",0,0," + oSub.HAuxPlanPrice + ",0,"
                                + oSub.HAuxprice + "," + oSub.HAmount + ",'" + SqlText(oSub.HRemark) + "',Null,0,Null," + oSub.HDCStockID + "," + oSub.HDCSPID + ",0,'',0,0,0,'',0,0,1058)";
                    break;
                case "12.1":
                    // Adds FPlanMode (a fixed literal), FMTONo ('') and FCostPercentage (0) ahead
                    // of FChkPassItem. The other values match the 12.2 statement.
                    SQLStr = "INSERT INTO ICStockBillEntry (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote,FKFDate,FKFPeriod,FPeriodDate,FDCStockID,FDCSPID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID,FPlanMode,FMTONo,FCostPercentage,FChkPassItem)"
                               + "VALUES (" + oSub.HInterID.ToString() + "," + oSub.HEntryID.ToString() + ",'0','','',"
                               + oSub.HMaterID + "," + oSub.HPropertyID + ",'" + SqlText(oSub.HBatchNo) + "'," + oSub.HQtyMust + "," + oSub.HQty + ","
                               + oSub.HUnitID + "," + oSub.HAuxQtyMust + "," + oSub.HAuxqty + ",0,0," + oSub.HAuxPlanPrice + ",0,"
                               + oSub.HAuxprice + "," + oSub.HAmount + ",'" + SqlText(oSub.HRemark) + "',Null,0,Null," + oSub.HDCStockID + "," + oSub.HDCSPID + ",0,'',0,0,0,'',0,0,14036,'',0,1058)";
                    break;
            }
            return SQLStr;
        }

        /// <summary>
        /// 获取添加K3单据-出入库-移库单-主表保存语句
        /// </summary>
        public static string Fun_GetAddBillMainSQL_MoveStock(ClsKf_MoveStockBillMain_K3 omodel, string VNum)
        {
            string SQLStr = "";
            switch (VNum)
            {
                case "12.2":
                    // FROB is not in this column list, unlike the inbound headers. FCheckDate and
                    // the six multi-check dates are NULL, and FSelTranType and FBrID are 0.
                    SQLStr = "Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation "
                           + ",FStatus,FUpStockWhenSave,FHookStatus,Fdate,FCheckDate "
                           + ",FFManagerID,FSManagerID,FBillerID,FMultiCheckDate1,FMultiCheckDate2 "
                           + ",FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 "
                           + ",FSelTranType,FBrID,FDeptID,FEmpID,FRefType) "
                           + " values(" + omodel.HInterID.ToString() + ",'" + omodel.HBillNo + "','0'," + omodel.HBillType + ",0,0,0,0,'" + omodel.HDate.ToShortDateString() + "',null,"
                           + omodel.HSecManagerID + "," + omodel.HKeeperID + "," + omodel.HBillerID.ToString() + ",null,null,null,null,null,null,0,0," + omodel.HDeptID + "," + omodel.HEmpID + ",12561) ";
                    break;
                case "12.1":
                    // The 12.1 branch produces exactly the same statement as 12.2, so a column
                    // change has to be made in both places.
                    SQLStr = "Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation "
                           + ",FStatus,FUpStockWhenSave,FHookStatus,Fdate,FCheckDate "
                           + ",FFManagerID,FSManagerID,FBillerID,FMultiCheckDate1,FMultiCheckDate2 "
                           + ",FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 "
                           + ",FSelTranType,FBrID,FDeptID,FEmpID,FRefType) "
                           + " values(" + omodel.HInterID.ToString() + ",'" + omodel.HBillNo + "','0'," + omodel.HBillType + ",0,0,0,0,'" + omodel.HDate.ToShortDateString() + "',null,"
                           + omodel.HSecManagerID + "," + omodel.HKeeperID + "," + omodel.HBillerID.ToString() + ",null,null,null,null,null,null,0,0," + omodel.HDeptID + "," + omodel.HEmpID + ",12561) ";
                    break;
            }
            return SQLStr;
        }

        /// <summary>
        /// 获取添加K3单据-出入库-移库单-子表保存语句
        /// </summary>
        public static string Fun_GetAddBillSubSQL_MoveStock(ClsKf_MoveStockBillSub_K3 oSub, string VNum)
        {
            string SQLStr = "";
            switch (VNum)
            {
                case "12.2":
                    // HQty fills both FQty and Fauxqty, so the line carries a single quantity.
                    // FAuxPriceRef and FAmtRef are 0, and the production-order and sales-order
                    // link columns are blanked with '' and 0.
                    SQLStr = "Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FItemID,FAuxPropID "
                           + ",FBatchNo,FQty,FUnitID,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount "
                           + ",FAuxPriceRef,FAmtRef,Fnote,FKFDate,FKFPeriod,FPeriodDate,FSCStockID,FSCSPID "
                           + ",FDCStockID,FDCSPID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID "
                           + ",FICMOBillNo,FICMOInterID,FPPBomEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID,FChkPassItem)"
                           + " values(" + oSub.HInterID.ToString() + "," + oSub.HEntryID.ToString() + ",'0'," + oSub.HMaterID + "," + oSub.HPropertyID + ",'" + SqlText(oSub.HBatchNo) + "'," + oSub.HQty.ToString() + ","
                           + oSub.HUnitID.ToString() + "," + oSub.HQty.ToString() + ",0,0,0,0," + oSub.HPrice.ToString() + "," + oSub.HMoney.ToString()
                           + ",0,0,'" + SqlText(oSub.HRemark) + "',null,0,null,"
                           + oSub.HSCWHID.ToString() + "," + oSub.HSCSPID.ToString() + "," + oSub.HWHID.ToString() + "," + oSub.HSPID.ToString() + ",0,'"
                           + SqlText(oSub.HSourceBillNo) + "','" + SqlText(oSub.HSourceBillType) + "'," + oSub.HSourceInterID.ToString() + "," + oSub.HSourceEntryID.ToString() + ",'',0,0,'',0,0,1058)";
                    break;
                case "12.1":
                    // Same values as the 12.2 statement, with FPlanMode (a fixed literal) and
                    // FMTONo ('') inserted before FChkPassItem.
                    SQLStr = "Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FItemID,FAuxPropID "
                           + ",FBatchNo,FQty,FUnitID,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount "
                           + ",FAuxPriceRef,FAmtRef,Fnote,FKFDate,FKFPeriod,FPeriodDate,FSCStockID,FSCSPID "
                           + ",FDCStockID,FDCSPID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID "
                           + ",FICMOBillNo,FICMOInterID,FPPBomEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID"
                           + ",FPlanMode,FMTONo,FChkPassItem)"
                           + " values(" + oSub.HInterID.ToString() + "," + oSub.HEntryID.ToString() + ",'0'," + oSub.HMaterID + "," + oSub.HPropertyID + ",'" + SqlText(oSub.HBatchNo) + "'," + oSub.HQty.ToString() + ","
                           + oSub.HUnitID.ToString() + "," + oSub.HQty.ToString() + ",0,0,0,0," + oSub.HPrice.ToString() + "," + oSub.HMoney.ToString()
                           + ",0,0,'" + SqlText(oSub.HRemark) + "',null,0,null,"
                           + oSub.HSCWHID.ToString() + "," + oSub.HSCSPID.ToString() + "," + oSub.HWHID.ToString() + "," + oSub.HSPID.ToString() + ",0,'"
                           + SqlText(oSub.HSourceBillNo) + "','" + SqlText(oSub.HSourceBillType) + "'," + oSub.HSourceInterID.ToString() + "," + oSub.HSourceEntryID.ToString() + ",'',0,0,'',0,0,14036,'',1058)";
                    break;
            }
            return SQLStr;
        }

        /// <summary>
        /// 获取添加K3单据-生产管理-生产任务单-主表保存语句
        /// </summary>
        public static string Fun_GetAddBillMainSQL_ICMO(ClsSc_ICMOBillMain_K3 omodel, string VNum)
        {
            string SQLStr = "";
            switch (VNum)
            {
                case "13.0":
                    SQLStr = "";
                    break;
                case "12.2":
                    SQLStr = "";
                    break;
                case "12.1":
                    // FCheckDate is filled by the database's getdate(), so it records server time
                    // at execution. FWorkShop takes HDeptID, FBomInterID takes HBomID and
                    // FRoutingID takes HRoutingInterID. FOrderInterID and FSourceEntryID come from
                    // HSeOrderInterID and HSeOrderEntryID, and FCustID comes from HCusID.
                    SQLStr = "INSERT INTO ICMO(FInterID,FBillNo,FBrNo,FTranType,FCancellation " +
                            " ,FCheckDate,Fstatus,FMRP,FItemID,FCostObjID " +
                            " ,FBomInterID,FRoutingID,FWorkShop,FSupplyID,FWorktypeID " +
                            " ,FUnitID,Fauxqty,FPlanCommitDate,FPlanFinishDate,Fnote " +
                            " ,FCommitDate,FBillerID,FOrderInterID,FParentInterID,FPPOrderInterID,FType " +
                            " ,FSourceEntryID,FProcessPrice,FProcessFee,FPlanOrderInterID,FScheduleID " +
                            " ,FCustID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 " +
                            " ,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FConfirmDate " +
                            " ,FInHighLimit,FAuxInHighLimitQty,FInLowLimit,FAuxInLowLimitQty,FGMPBatchNo " +
                            " ,FChangeTimes,FMrpLockFlag,FCloseDate,FPlanMode,FMtoNo " +
                            " ,FPlanConfirmed,FPrintCount,FCardClosed,FHRReadyTime,FFinClosed " +
                            " ,FFinCloseer,FFinClosedate,FStockFlag,FHeadSelfJ0187)" +
                         " VALUES (" + omodel.HInterID.ToString() + ",'" + omodel.HBillNo + "'" +
                                 ",'0','" + omodel.HBillType + "',0" +
                                 ",getdate(),0,1052," + omodel.HMaterID.ToString() + "," + omodel.HCostObjID.ToString() +
                                 "," + omodel.HBomID.ToString() + "," + omodel.HRoutingInterID.ToString() + "," + omodel.HDeptID.ToString() + ",0,56" +
                                 "," + omodel.HUnitID.ToString() + "," + omodel.HPlanQty.ToString() + ",'" + omodel.HPlanBeginDate.ToShortDateString() + "','" + omodel.HPlanEndDate.ToShortDateString() + "','" + SqlText(omodel.HRemark) + "'" +
                                 ",Null," + omodel.HBillerID.ToString() + "," + omodel.HSeOrderInterID.ToString() + ",0,0,'" + SqlText(ClsPub.isStrNull(omodel.HType)) + "'" +
                                 "," + omodel.HSeOrderEntryID.ToString() + ",0,0,0,0," + omodel.HCusID.ToString() +
                                 ",Null,Null,Null,Null,Null,Null,Null,0," + omodel.HPlanQty.ToString() + ",0" +
                                 "," + omodel.HPlanQty.ToString() + ",'" + SqlText(omodel.HBatchNo) + "',0,0,Null" +
                                 ",14036,'',0,0,1059,0,0,0,Null,14215,'" + SqlText(omodel.HStockType) + "')";
                    break;
            }
            return SQLStr;
        }



    }
}
