/*
 * Reads and writes purchase order bills in the K3 tables POOrder (header) and POOrderEntry (lines)
 * through the inherited oK3Cn connection. The omodel and DetailColl fields are shared state:
 * ShowBill fills them from a stored bill, while AddBill and ModifyBill read them and write them
 * out. Writes run inside one transaction on oK3Cn that is committed at the end or rolled back on
 * any exception. IsExistBillNo and DeleteBill report errors only through sReturn and their return
 * value, while AddBill, ModifyBill and ShowBill set sReturn and then rethrow. SQL is built by
 * string concatenation, with QuoteSafe applied to text values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;
using System.Windows.Forms;
namespace DAL
{
    /// <summary>
    /// Derives from ClsXt_BaseBill, which supplies oK3Cn, BillType and the MvarItemKey fields set
    /// in the constructor.
    /// </summary>
    public class ClsCg_POOrderBill_K3 : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the current bill. AddBill overwrites HInterID with the newly allocated key, so
        /// after a successful add it holds the stored bill's FInterID.
        /// </summary>
        public ClsCg_POOrderBillMain_K3 omodel = new ClsCg_POOrderBillMain_K3();

        /// <summary>
        /// Lines of the current bill, inserted in list order. HEntryID is written exactly as each
        /// element holds it; no renumbering happens here.
        /// </summary>
        public List<ClsCg_POOrderBillSub_K3> DetailColl = new List<ClsCg_POOrderBillSub_K3>();
        public ClsCg_POOrderBill_K3()
        {
            MvarItemKeySub = "POOrderEntry"; //表体资料数据表
            MvarItemKeySub2 = "";//第2表体资料数据表
            MvarItemKeySub3 = "";//第3表体资料数据表
            MvarItemKeySub4 = "";//第4表体资料数据表
            MvarItemKey = "POOrder";
            MvarReportTitle = "采购订单";
            BillType = "71";
        }

        /// <summary>
        /// Only drops the list reference; no connection or transaction is released here.
        /// </summary>
        ~ClsCg_POOrderBill_K3()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil. Null is returned unchanged, and string concatenation then writes it as
        /// an empty literal ''.
        /// </summary>
        private static string QuoteSafe(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Returns true when another POOrder row with the same FTranType already uses sBillNo. For
        /// Add, any match counts; otherwise the bill's own row (FInterID = lngBillKey) is excluded,
        /// so editing bill 100 numbered PO-1 only flags other bills numbered PO-1. On an exception
        /// it returns false with the error text in sReturn, so callers must read sReturn as well as
        /// the result.
        /// </summary>
        public bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSql = "";
                DataSet oDataSet;

                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                {
                    sSql = "Select FInterID from POOrder where FTranType='" + BillType + "' and FBillNo ='" + QuoteSafe(sBillNo) + "'";
                }
                else
                {
                    sSql = "Select FInterID from POOrder where FTranType='" + BillType + "' and FBillNo ='" + QuoteSafe(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }
                oDataSet = oK3Cn.RunProcReturn(sSql, "POOrder");
                if (oDataSet.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                else
                {
                    sReturn = "单号未重复";
                    return false;
                }
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Removes every line of the bill. It opens no transaction itself, so atomicity depends on
        /// the caller.
        /// </summary>
        public void DeleteBillSub(long lngBillKey)
        {
            string sSql;

            sSql = "Delete From POOrderEntry where FInterID=" + lngBillKey.ToString();
            oK3Cn.RunProc(sSql);
        }

        public void DeleteBillMain(long lngBillKey)
        {
            string sSql;

            sSql = "Delete From POOrder where FInterID=" + lngBillKey.ToString();
            oK3Cn.RunProc(sSql);
        }

        /// <summary>
        /// Deletes the lines before the header inside one transaction. If either statement fails,
        /// both are rolled back and false is returned with the error message.
        /// </summary>
        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            DataSet oDataSet = new DataSet();

            try
            {
                oK3Cn.BeginTran();

                DeleteBillSub(lngBillKey);
                DeleteBillMain(lngBillKey);

                sReturn = "删除单据成功！";
                oK3Cn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oK3Cn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Replaces the stored bill by deleting its header and lines and reinserting them from
        /// omodel and DetailColl under the same FInterID, so the key never changes. Unlike AddBill,
        /// it does not run p_UpdateBillRelateData, the request-line update or
        /// h_p_Cg_POOrderToUpdate_K3.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oK3Cn.BeginTran();

                DeleteBillMain(lngBillKey);
                DeleteBillSub(lngBillKey);

                // Fixed constants are written as they stand. FExplanation comes from omodel and
                // FSettleDate from ClsPub.GetServerDate(-1), and FSysStatus is 0 here but 2 in
                // AddBill. Dates use ToShortDateString, so their text follows the current culture.
                oK3Cn.RunProc("Insert Into POOrder (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FSupplyID,Fdate,FCurrencyID,FCheckDate,FMangerID,FDeptID,FEmpID,FBillerID,FExchangeRateType,FExchangeRate,FPOStyle,FRelateBrID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FSelTranType,FBrID,FExplanation,FSettleID,FSettleDate,FAreaPS,FPOOrdBillNo,FManageType,FSysStatus,FValidaterName,FConsignee,FVersionNo,FChangeDate,FChangeUser,FChangeCauses,FChangeMark,FPrintCount,FDeliveryPlace)  values(" + lngBillKey.ToString() + ",'" + QuoteSafe(omodel.HBillNo) + "','0'," + BillType + ",0,0," + omodel.HCusID.ToString() + ",'" + omodel.HDate.ToShortDateString() + "'," + omodel.HCurID.ToString() + ",null," + omodel.HMangerID.ToString() + "," + omodel.HDeptID.ToString() + "," + omodel.HEmpID.ToString() + ",16394,1," + omodel.HExRate.ToString() + ",252,0,null,null,null,null,null,null,70,0,'" + QuoteSafe(omodel.HExplanation) + "',0,'" + ClsPub.GetServerDate(-1) + "',20302,'',0,0,'',0,'000',Null,0,'','',0,'') ");
                foreach (ClsCg_POOrderBillSub_K3 sDetail in DetailColl)
                {
                    // HQty fills both FQty and Fauxqty, and FCess is the constant 17, independent
                    // of HTaxRate. Numbers use the culture-dependent ToString().
                    oK3Cn.RunProc("Insert into POOrderEntry  (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FQty,FUnitID,Fauxqty,FSecCoefficient,FSecQty,Fauxprice,FAuxTaxPrice,Famount,FTaxRate,FAuxPriceDiscount,FDescount,FCess,FTaxAmount,FAllAmount,Fdate,Fnote,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FContractBillNo,FContractInterID,FContractEntryID,FAuxQtyInvoice,FSecInvoiceQty,FQtyInvoice,FMrpLockFlag,FReceiveAmountFor_Commit,FPlanMode,FMTONo) values(" + lngBillKey.ToString() + "," + sDetail.HEntryID.ToString() + ",'0','','',"
                        + sDetail.HMaterID.ToString() + ",0," + sDetail.HQty.ToString() + "," + sDetail.HUnitID.ToString() + "," + sDetail.HQty.ToString() + ",0,0," + sDetail.HPrice.ToString() + "," + sDetail.HTaxPrice.ToString() + "," + sDetail.HMoney.ToString() + "," + sDetail.HTaxRate.ToString() + ",0,0,17," + sDetail.HTaxMoney.ToString() + "," + sDetail.HlineTotal.ToString() + ",'" + sDetail.HDate.ToShortDateString() + "','" + QuoteSafe(sDetail.HRemark) + "'," + "'" + QuoteSafe(sDetail.HSourceBillNo) + "','"
                        + QuoteSafe(sDetail.HSourceBillType) + "'," + sDetail.HSourceInterID.ToString() + "," + sDetail.HSourceEntryID.ToString() + "," + "'',0,0,0,0,0,0,0,14036,'') ");
                }
                sReturn = "修改单据成功！";
                oK3Cn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oK3Cn.RollBack();
                throw (ex);
            }
        }
        /// <summary>
        /// Allocates a new key, then inserts the header, each line, related-data updates and a
        /// final procedure call in one transaction, rethrowing after rollback.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // GetICMaxNum runs before BeginTran, so the key allocation lies outside the
                // transaction and a later rollback does not undo it. The key is read from the
                // first cell of the result.
                System.Data.DataSet returnDS = oK3Cn.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNum 'POOrder', @InterID output, 1, 16394 select ltrim(@InterID)", "GetICMaxNum");

                omodel.HInterID = ClsPub.isLong(returnDS.Tables[0].Rows[0][0]);
                oK3Cn.BeginTran();
                // Unlike ModifyBill, FExplanation is the fixed text '自动导入' instead of
                // omodel.HExplanation, and FSettleDate is the bill date omodel.HDate.
                oK3Cn.RunProc("Insert Into POOrder (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FSupplyID,Fdate,FCurrencyID,FCheckDate,FMangerID,FDeptID,FEmpID,FBillerID,FExchangeRateType,FExchangeRate,FPOStyle,FRelateBrID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FSelTranType,FBrID,FExplanation,FSettleID,FSettleDate,FAreaPS,FPOOrdBillNo,FManageType,FSysStatus,FValidaterName,FConsignee,FVersionNo,FChangeDate,FChangeUser,FChangeCauses,FChangeMark,FPrintCount,FDeliveryPlace)  values(" + omodel.HInterID.ToString() + ",'" + QuoteSafe(omodel.HBillNo) + "','0'," + BillType + ",0,0," + omodel.HCusID.ToString() + ",'" + omodel.HDate.ToShortDateString() + "'," + omodel.HCurID.ToString() + ",null," + omodel.HMangerID.ToString() + "," + omodel.HDeptID.ToString() + "," + omodel.HEmpID.ToString() + ",16394,1," + omodel.HExRate.ToString() + ",252,0,null,null,null,null,null,null,70,0,'自动导入',0,'" + omodel.HDate.ToShortDateString() + "',20302,'',0,2,'',0,'000',Null,0,'','',0,'') ");

                foreach (ClsCg_POOrderBillSub_K3 sDetail in DetailColl)
                {
                    oK3Cn.RunProc("Insert into POOrderEntry  (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FQty,FUnitID,Fauxqty,FSecCoefficient,FSecQty,Fauxprice,FAuxTaxPrice,Famount,FTaxRate,FAuxPriceDiscount,FDescount,FCess,FTaxAmount,FAllAmount,Fdate,Fnote,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FContractBillNo,FContractInterID,FContractEntryID,FAuxQtyInvoice,FSecInvoiceQty,FQtyInvoice,FMrpLockFlag,FReceiveAmountFor_Commit,FPlanMode," +
                        "FMTONo) values(" + omodel.HInterID.ToString() + "," + sDetail.HEntryID.ToString() + ",'0','','',"
                        + sDetail.HMaterID.ToString() + ",0,"
                        + sDetail.HQty.ToString() + "," + sDetail.HUnitID.ToString() + "," + sDetail.HQty.ToString() + ",0,0,"
                        + sDetail.HPrice.ToString()
                        + "," + sDetail.HTaxPrice.ToString()
                        + "," + sDetail.HMoney.ToString()
                        + "," + sDetail.HTaxRate.ToString() + ",0,0,17,"
                        + sDetail.HTaxMoney.ToString() + "," + sDetail.HlineTotal.ToString()
                        + ",'" + sDetail.HDate.ToShortDateString() + "','" + QuoteSafe(sDetail.HRemark) + "',"
                        + "'" + QuoteSafe(sDetail.HSourceBillNo) + "','" + QuoteSafe(sDetail.HSourceBillType) + "',"
                        + sDetail.HSourceInterID.ToString() + "," + sDetail.HSourceEntryID.ToString()
                        + ",'',0,0,0,0,0,0,0,14036,'') ");

                    // Runs once per line, with the same arguments each time: three lines mean
                    // three identical calls, and an empty DetailColl means none.
                    oK3Cn.RunProc("EXEC p_UpdateBillRelateData "
                                   + this.BillType + ","
                                   + omodel.HInterID.ToString()
                                   + ",'POOrder','POOrderEntry'");

                    // Marks as fully committed and closed every not-yet-closed porequestentry row
                    // whose item matches this line's material, not just the row named by the
                    // line's source fields.
                    oK3Cn.RunProc("update porequestentry set fcommitqty=Fqty,fauxcommitqty=Fauxqty,FMRPClosed=1 where FMRPClosed<>1 "
                                    + " and Fitemid=" + sDetail.HMaterID);
                }
                // Runs once after all lines are written, still inside the transaction, so its
                // failure also rolls back the inserted bill.
                oK3Cn.RunProc("EXEC h_p_Cg_POOrderToUpdate_K3 " + omodel.HInterID.ToString());
                sReturn = "新增单据成功！";
                oK3Cn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oK3Cn.RollBack();
                throw (ex);
            }
        }
        /// <summary>
        /// Loads the header into omodel and the lines into DetailColl. It returns false with a
        /// message when no header row exists; a header with no lines yields an empty DetailColl.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet = oK3Cn.RunProcReturn("Select * from POOrder Where FInterID=" + lngBillKey.ToString(), "POOrder");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                // If a conversion below throws (for example, Convert.ToDateTime on an empty date),
                // the omodel fields already assigned keep their new values before the exception is
                // rethrown.
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FInterID"]);
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                omodel.HDate = Convert.ToDateTime(oDataSet.Tables[0].Rows[0]["Fdate"].ToString().Trim());
                omodel.HExplanation = oDataSet.Tables[0].Rows[0]["FExplanation"].ToString().Trim();
                omodel.HCusID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FSupplyID"]);
                omodel.HCurID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FCurrencyID"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FDeptID"]);
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FEmpID"]);
                omodel.HMangerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FMangerID"]);
                omodel.HSSID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FSettleID"]);
                omodel.HExRate = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["FExchangeRate"]);
                // FFetchAdd is read here, but neither insert statement in this class writes it.
                omodel.HAddress = oDataSet.Tables[0].Rows[0]["FFetchAdd"].ToString().Trim();
                // HMaker receives the FBillerID value as text, and HMakeDate repeats the bill date
                // Fdate.
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["FBillerID"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["Fdate"].ToString().Trim();
                DataSet rDataSet = oK3Cn.RunProcReturn("Select * from POOrderEntry Where FInterID=" + lngBillKey.ToString(), "POOrderEntry");

                // Cleared first so that repeated calls do not append lines from a previously shown
                // bill.
                DetailColl.Clear();
                for (int i = 0; i < rDataSet.Tables[0].Rows.Count; i++)
                {
                    ClsCg_POOrderBillSub_K3 oDetail = new ClsCg_POOrderBillSub_K3();
                    oDetail.HInterID = ClsPub.isLong(rDataSet.Tables[0].Rows[i]["FInterID"].ToString());
                    oDetail.HEntryID = ClsPub.isLong(rDataSet.Tables[0].Rows[i]["FEntryID"].ToString());
                    oDetail.HMaterID = ClsPub.isLong(rDataSet.Tables[0].Rows[i]["FItemID"].ToString());
                    oDetail.HUnitID = ClsPub.isLong(rDataSet.Tables[0].Rows[i]["FUnitID"].ToString());
                    // HQty is read from Fauxqty, the same value the inserts write into both
                    // quantity columns.
                    oDetail.HQty = ClsPub.isDoule(rDataSet.Tables[0].Rows[i]["Fauxqty"].ToString());
                    oDetail.HPrice = ClsPub.isDoule(rDataSet.Tables[0].Rows[i]["Fauxprice"].ToString());
                    oDetail.HTaxPrice = ClsPub.isDoule(rDataSet.Tables[0].Rows[i]["FAuxTaxPrice"].ToString());
                    oDetail.HMoney = ClsPub.isDoule(rDataSet.Tables[0].Rows[i]["Famount"].ToString());
                    oDetail.HTaxRate = ClsPub.isDoule(rDataSet.Tables[0].Rows[i]["FTaxRate"].ToString());
                    oDetail.HTaxMoney = ClsPub.isDoule(rDataSet.Tables[0].Rows[i]["FTaxAmount"].ToString());
                    oDetail.HlineTotal = ClsPub.isDoule(rDataSet.Tables[0].Rows[i]["FAllAmount"].ToString());
                    oDetail.HDate = Convert.ToDateTime(rDataSet.Tables[0].Rows[i]["FDate"].ToString().Trim());
                    oDetail.HRemark = rDataSet.Tables[0].Rows[i]["Fnote"].ToString().Trim();
                    oDetail.HSourceInterID = ClsPub.isLong(rDataSet.Tables[0].Rows[i]["FSourceInterID"].ToString());
                    oDetail.HSourceEntryID = ClsPub.isLong(rDataSet.Tables[0].Rows[i]["FSourceEntryID"].ToString());
                    oDetail.HSourceBillType = rDataSet.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();
                    oDetail.HSourceBillNo = rDataSet.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();

                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw (ex);
            }
        }
    }
}
