/*
 * Reads and writes sales order bills in two tables, a header table and an entry table, through the
 * base class's oK3Cn connection, with one more call through oCn. The public omodel header and the
 * DetailColl lines are the state that moves between the caller and the database. ShowBill fills
 * them from a stored bill. AddBill and ModifyBill write them back inside one transaction: first
 * the header row, then one entry row per line. Callers must fill omodel and DetailColl before
 * AddBill or ModifyBill, and may check the bill number first with IsExistBillNo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// Sales order bill access class: the base class supplies the oK3Cn and oCn connections and the
    /// table key and title fields set in the constructor.
    /// </summary>
    public class ClsXs_SeOrderBill_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// Header values of the current bill: ShowBill overwrites them, AddBill and ModifyBill read
        /// them, and AddBill also stores the newly issued interior ID here.
        /// </summary>
        public Model.ClsXs_SeOrderBillMain_K3 omodel = new Model.ClsXs_SeOrderBillMain_K3();
        /// <summary>
        /// Lines of the current bill, in insert order; each element becomes one row in the entry
        /// table, and ShowBill clears the list before refilling it.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsXs_SeOrderBillSub_K3> DetailColl = new System.Collections.Generic.List<Model.ClsXs_SeOrderBillSub_K3>();

        /// <summary>
        /// Sets the base class's main and entry table keys, the report title and the bill type; the
        /// unused extra entry keys are left empty.
        /// </summary>
        public ClsXs_SeOrderBill_K3()
        {
            //初始化表头
            MvarItemKeySub = "SEOrderEntry";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "SEOrder";

            MvarReportTitle = "销售订单";
            // Bill type code written into FTranType on insert and used to filter the
            // duplicate-number check; it is quoted as a string there but inserted unquoted in the
            // header insert.
            BillType = "81";

        }
        ~ClsXs_SeOrderBill_K3()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 缺省为新增时，否则传入单据号码
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>       
        #region "判断单据是否存在"
        public bool IsExistBillNo(ref string sReturn, string sBillNo, Pub_Class.ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {

            // Returns true only when another header of this bill type already has the number; on
            // any exception it returns false with the error text in sReturn, so a false result
            // alone does not prove the number is free.
            try
            {                
                string sSql = "";

                // In Add mode any header with the same number counts; otherwise the bill's own
                // FInterID is excluded, so a bill being edited does not match itself.
                if (oBillStatus == Pub_Class.ClsPub.Enum_BillStatus.Add)
                {
                    sSql = "Select FInterID from SEOrder where FTranType='" + BillType + "' and FBillNo ='" + SqlStr(sBillNo) + "'";
                }
                else
                {
                    sSql = "Select FInterID from SEOrder where FTranType='" + BillType + "' and FBillNo ='" + SqlStr(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }

                DataSet tmpds = oK3Cn.RunProcReturn(sSql, "SEOrder");

                if (tmpds.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复"; return true;
                }
                sReturn = "单号未重复"; return false;
            }
            catch (Exception er)
            {
                sReturn = er.Message; return false;
            }
        }
        #endregion

        #region 删除表体的资料
        /// <summary>
        /// Runs without its own transaction, so it joins whatever transaction the caller has opened
        /// on oK3Cn.
        /// </summary>
        public void DeleteBillSub(long lngBillKey)
        {
            string sSql = "";
            //删除表体           

            sSql = "Delete From SEOrderEntry where FInterID=" + lngBillKey.ToString();
            oK3Cn.RunProc(sSql);
        }
        #endregion

        #region 删除表头的资料
        /// <summary>
        /// Like DeleteBillSub, this relies on the caller's transaction for atomicity.
        /// </summary>
        public void DeleteBillMain(long lngBillKey)
        {
            //删除表头
            oK3Cn.RunProc("Delete From SEOrder where FInterID=" + lngBillKey.ToString());
        }
        #endregion 

        /// <summary>
        /// Removes the entry rows and then the header in one transaction; on error it rolls back,
        /// puts the message in sReturn and returns false instead of throwing.
        /// </summary>
        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            DataSet ds = new DataSet();
            try
            {
                oK3Cn.BeginTran();

                DeleteBillSub(lngBillKey);

                DeleteBillMain(lngBillKey);

                sReturn = "删除单据成功！";
                oK3Cn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;                
                oK3Cn.RollBack();
                return false;
            }
        } 

        #region 修改单据
        /// <summary>
        /// Replaces the stored bill by deleting its header and entries and inserting them again
        /// from omodel and DetailColl, all in one transaction. The header reuses lngBillKey as
        /// FInterID, so the bill keeps its key, and omodel.HInterID is not consulted.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            string sSql = "";
            try
            {
                //开启服务器事务
                oK3Cn.BeginTran();

                DeleteBillMain(lngBillKey);

                DeleteBillSub(lngBillKey);

                // Most columns come from omodel. The rest are fixed literals, FSettleDate is
                // filled from Pub_Class.ClsPub.GetServerDate(-1), FUUID gets a fresh NEWID() on
                // each save, and dates use the current culture's short date pattern.
                sSql = "Insert Into SEOrder (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FDiscountType,Fdate,FCustID,FCustAddress,FSaleStyle,FFetchStyle,FCurrencyID,FFetchAdd,FCheckDate,FMangerID,FDeptID,FEmpID,FBillerID,FSettleID,FExchangeRateType,FExchangeRate,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FTransitAheadTime,FImport,FSelTranType,FBrID,FSettleDate,FExplanation,FAreaPS,FManageType,FSysStatus,FValidaterName,FConsignee,FVersionNo,FChangeDate,FChangeUser,FChangeCauses,FChangeMark,FPrintCount,FPlanCategory,FUUID) " +
                             " values(" + lngBillKey.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','0'," + this.BillType + ",0,0,0,'" + omodel.HDate.ToShortDateString() + "'," + omodel.HCusID.ToString() + ",0,101,''," + omodel.HCurID.ToString()
                             + ",'" + SqlStr(omodel.HAddress) + "',null," + omodel.HMangerID.ToString() + "," + omodel.HDeptID.ToString() + "," + omodel.HEmpID.ToString() + ",16394," + omodel.HSSID.ToString() + ","
                             + "1," + omodel.HExRate.ToString() + ",null,null,null,null,null,null,''," + "0,'0',0,0,0,'" + Pub_Class.ClsPub.GetServerDate(-1) + "','" + SqlStr(omodel.HExplanation) + "',20302,0,2,'',0,'000',Null,0,'','',0,'1',NEWID()) ";

                oK3Cn.RunProc(sSql);

                // Each line keeps the HEntryID already set on it; no numbering is done here, so
                // the caller must supply distinct entry IDs.
                foreach (Model.ClsXs_SeOrderBillSub_K3 tmpdetail in this.DetailColl)
                {
                    // Several model values fill two columns each: HQty goes to FQty and Fauxqty,
                    // HTaxRate to FCess and FTaxRate, HTaxPrice to FAuxTaxPrice and
                    // FAuxPriceDiscount, HTaxMoney to FTaxAmount and FTaxAmt, HlineTotal to
                    // FAllAmount and FAllStdAmount, and HDate to FDate and FAdviceConsignDate.
                    sSql = "Insert into SEOrderEntry  (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FQty,FUnitID,Fauxqty,FSecCoefficient,FSecQty,Fauxprice,FAuxTaxPrice,Famount,FCess,FTaxRate,FUniDiscount,FTaxAmount,FAuxPriceDiscount,FTaxAmt,FAllAmount,FTranLeadTime,FInForecast,FDate,Fnote,FPlanMode,FMTONo,FBOMCategory,FBomInterID,FOrderBOMStatus,FCostObjectID,FAdviceConsignDate,FATPDeduct,FLockFlag,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FContractBillNo,FContractInterID,FContractEntryID,FAuxQtyInvoice,FSecInvoiceQty,FQtyInvoice,FSecCommitInstall,FCommitInstall,FAuxCommitInstall,FAllStdAmount,FMrpLockFlag,FHaveMrp,FReceiveAmountFor_Commit,FOrderBillNo,FOrderEntryID,FOrderBOMInterID) " +
                              " values(" + lngBillKey.ToString() + "," + tmpdetail.HEntryID.ToString() + ",'0','','',"
                              + tmpdetail.HMaterID.ToString() + ",0,"
                              + tmpdetail.HQty.ToString() + "," + tmpdetail.HUnitID.ToString() + ","
                              + tmpdetail.HQty.ToString() + ",0,0,"
                              + tmpdetail.HPrice.ToString() + "," + tmpdetail.HTaxPrice.ToString() + "," + tmpdetail.HMoney.ToString() + ","
                              + tmpdetail.HTaxRate.ToString() + "," + tmpdetail.HTaxRate.ToString() + ",0,"
                              + tmpdetail.HTaxMoney.ToString() + "," + tmpdetail.HTaxPrice.ToString() + "," + tmpdetail.HTaxMoney.ToString() + ","
                              + tmpdetail.HlineTotal.ToString() + ",'',0,'" + tmpdetail.HDate.ToShortDateString() + "','" + SqlStr(tmpdetail.HRemark) + "',"
                              + "14036,'',36820,0,0,'0','" + tmpdetail.HDate.ToShortDateString() + "',0,0,'" + SqlStr(tmpdetail.HSourceBillNo) + "','" + SqlStr(tmpdetail.HSourceBillType) + "'," + tmpdetail.HSourceInterID.ToString() + "," + tmpdetail.HSourceEntryID.ToString() + ",'',0,0,0,0,0,0,0,0," + tmpdetail.HlineTotal.ToString() + ",0,0,0,'','',0) ";
                    oK3Cn.RunProc(sSql);
                }


                sReturn = "修改单据成功！";
                //关闭服务器事务
                oK3Cn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // After rollback the exception is thrown again, so callers get both the message in
                // sReturn and the exception; the method never returns false.
                sReturn = err.Message;
                //返回服务器事务
                oK3Cn.RollBack();
                throw err;
            }
        }
        #endregion

        #region 新增单据；新增单据主要有三步：1刷新单据表头；2刷新单据表体；3刷新单据表体
        /// <summary>
        /// Gets a new interior ID from the GetICMaxNum procedure, then inserts the header and all
        /// lines in one transaction using that ID as FInterID.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {

            string sSql = "";
            DataSet ds = new DataSet();
            try
            {
                // The ID is fetched before BeginTran, through a separate RunProcReturn call whose
                // result is text from ltrim; isLong then turns the first cell into the key.
                ds = oK3Cn.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNum 'SEOrder', @InterID output, 1, 16394 select ltrim(@InterID)", "GetICMaxNum");
                // Storing the key on omodel lets the caller read the new bill's ID after a
                // successful save.
                omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0][0]);
               
                //开启服务器事务
                oK3Cn.BeginTran();
                // Same header insert as in ModifyBill, except that FInterID comes from
                // omodel.HInterID; the two statements must be kept in step when columns change.
                sSql = "Insert Into SEOrder (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FDiscountType,Fdate,FCustID,FCustAddress,FSaleStyle,FFetchStyle,FCurrencyID,FFetchAdd,FCheckDate,FMangerID,FDeptID,FEmpID,FBillerID,FSettleID,FExchangeRateType,FExchangeRate,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FTransitAheadTime,FImport,FSelTranType,FBrID,FSettleDate,FExplanation,FAreaPS,FManageType,FSysStatus,FValidaterName,FConsignee,FVersionNo,FChangeDate,FChangeUser,FChangeCauses,FChangeMark,FPrintCount,FPlanCategory,FUUID) " +
                " values(" + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','0'," + this.BillType + ",0,0,0,'" + omodel.HDate.ToShortDateString() + "'," + omodel.HCusID.ToString() + ",0,101,''," + omodel.HCurID.ToString()
                + ",'" + SqlStr(omodel.HAddress) + "',null," + omodel.HMangerID.ToString() + "," + omodel.HDeptID.ToString() + "," + omodel.HEmpID.ToString() + ",16394," + omodel.HSSID.ToString() + ","
                + "1," + omodel.HExRate.ToString() + ",null,null,null,null,null,null,''," + "0,'0',0,0,0,'" + Pub_Class.ClsPub.GetServerDate(-1) + "','" + SqlStr(omodel.HExplanation) + "',20302,0,2,'',0,'000',Null,0,'','',0,'1',NEWID()) ";

                oK3Cn.RunProc(sSql);


                foreach (Model.ClsXs_SeOrderBillSub_K3 tmpdetail in this.DetailColl)
                {
                    // Same line insert as in ModifyBill, keyed by the new omodel.HInterID; changes
                    // to column mapping must be made in both places.
                    sSql = "Insert into SEOrderEntry  (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FQty,FUnitID,Fauxqty,FSecCoefficient,FSecQty,Fauxprice,FAuxTaxPrice,Famount,FCess,FTaxRate,FUniDiscount,FTaxAmount,FAuxPriceDiscount,FTaxAmt,FAllAmount,FTranLeadTime,FInForecast,FDate,Fnote,FPlanMode,FMTONo,FBOMCategory,FBomInterID,FOrderBOMStatus,FCostObjectID,FAdviceConsignDate,FATPDeduct,FLockFlag,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FContractBillNo,FContractInterID,FContractEntryID,FAuxQtyInvoice,FSecInvoiceQty,FQtyInvoice,FSecCommitInstall,FCommitInstall,FAuxCommitInstall,FAllStdAmount,FMrpLockFlag,FHaveMrp,FReceiveAmountFor_Commit,FOrderBillNo,FOrderEntryID,FOrderBOMInterID) " +
                              " values(" + omodel.HInterID.ToString() + "," + tmpdetail.HEntryID.ToString() + ",'0','','',"
                              + tmpdetail.HMaterID.ToString() + ",0,"
                              + tmpdetail.HQty.ToString() + "," + tmpdetail.HUnitID.ToString() + ","
                              + tmpdetail.HQty.ToString() + ",0,0,"
                              + tmpdetail.HPrice.ToString() + "," + tmpdetail.HTaxPrice.ToString() + "," + tmpdetail.HMoney.ToString() + ","
                              + tmpdetail.HTaxRate.ToString() + "," + tmpdetail.HTaxRate.ToString() + ",0,"
                              + tmpdetail.HTaxMoney.ToString() + "," + tmpdetail.HTaxPrice.ToString() + "," + tmpdetail.HTaxMoney.ToString() + ","
                              + tmpdetail.HlineTotal.ToString() + ",'',0,'" + tmpdetail.HDate.ToShortDateString() + "','" + SqlStr(tmpdetail.HRemark) + "',"
                              + "14036,'',36820,0,0,'0','" + tmpdetail.HDate.ToShortDateString() + "',0,0,'" + SqlStr(tmpdetail.HSourceBillNo) + "','" + SqlStr(tmpdetail.HSourceBillType) + "'," + tmpdetail.HSourceInterID.ToString() + "," + tmpdetail.HSourceEntryID.ToString() + ",'',0,0,0,0,0,0,0,0," + tmpdetail.HlineTotal.ToString() + ",0,0,0,'','',0) ";
                    oK3Cn.RunProc(sSql);
                }

                sReturn = "新增单据成功！";
                //关闭服务器事务
                oK3Cn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;

                //返回服务器事务
                oK3Cn.RollBack();
                // As in ModifyBill, the rollback is followed by a rethrow, so a failed add
                // surfaces as an exception.
                throw err;
            }
        }
        #endregion

        #region 显示单据，需要两步：1读取单据表头资料；2读取单据表体资料
        /// <summary>
        /// Loads one bill into omodel and DetailColl by FInterID; returns false with a message when
        /// no header exists, and leaves DetailColl unchanged in that case.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            string sSql = "";
            try
            {
                sSql = "Select * from SEOrder Where FInterID=" + lngBillKey.ToString();
                DataSet ds = oK3Cn.RunProcReturn(sSql, "SEOrder");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                // Only the first header row is read; FInterID is the key used for the lookup.
                omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["FInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                omodel.HDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["Fdate"].ToString().Trim());
                omodel.HExplanation = ds.Tables[0].Rows[0]["FExplanation"].ToString().Trim();

                omodel.HCusID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["FCustID"]);
                omodel.HCurID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["FCurrencyID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["FDeptID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["FEmpID"]);
                omodel.HMangerID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["FMangerID"]);
                omodel.HSSID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["FSettleID"]);
                omodel.HExRate = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["FExchangeRate"]);
                omodel.HAddress = ds.Tables[0].Rows[0]["FFetchAdd"].ToString().Trim();

                // HMaker gets the biller ID as text, not a name, and HMakeDate reuses the bill
                // date column Fdate.
                omodel.HMaker = ds.Tables[0].Rows[0]["FBillerID"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["Fdate"].ToString().Trim();

                sSql = "Select * from SEOrderEntry Where FInterID=" + lngBillKey.ToString();
                DataSet ds2 = oK3Cn.RunProcReturn(sSql, "SEOrderEntry");
                // Clearing first keeps repeated ShowBill calls from adding the lines of several
                // bills together.
                DetailColl.Clear();
                // Lines are added in the order the query returns them; no ORDER BY is applied, so
                // FEntryID order is not enforced here.
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_SeOrderBillSub_K3 Node = new Model.ClsXs_SeOrderBillSub_K3();
                    Node.HInterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["FInterID"].ToString());
                    Node.HEntryID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["FEntryID"].ToString());
                    Node.HMaterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["FItemID"].ToString());

                    Node.HUnitID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["FUnitID"].ToString());
                    // Quantity and prices are read from the aux columns (Fauxqty, Fauxprice,
                    // FAuxTaxPrice), which the inserts fill with the same values as FQty and the
                    // plain price fields.
                    Node.HQty = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["Fauxqty"].ToString());
                    Node.HPrice = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["Fauxprice"].ToString());
                    Node.HTaxPrice = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["FAuxTaxPrice"].ToString());
                    Node.HMoney = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["Famount"].ToString());
                    // HTaxRate is read from FCess; FTaxRate, written with the same value on
                    // insert, is not read back.
                    Node.HTaxRate = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["FCess"].ToString());
                    Node.HTaxMoney = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["FTaxAmount"].ToString());
                    Node.HlineTotal = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["FAllAmount"].ToString());

                    Node.HDate = Convert.ToDateTime(ds2.Tables[0].Rows[i]["FDate"].ToString().Trim());
                    Node.HRemark = ds2.Tables[0].Rows[i]["Fnote"].ToString().Trim();
                    Node.HSourceInterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["FSourceInterID"].ToString());
                    Node.HSourceEntryID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["FSourceEntryID"].ToString());

                    Node.HSourceBillType = ds2.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();
                    Node.HSourceBillNo = ds2.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();

                    DetailColl.Add(Node);
                }


                sReturn = "显示单据成功！";
                return true;
            } 
            catch (Exception err)
            {
                // Errors, such as a failed date conversion, are rethrown after the message is put
                // in sReturn.
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion

        /// <summary>
        /// Calls the h_p_Xs_SeOrderBill_K3_Check procedure for one bill line, passing the interior
        /// ID, entry ID, date, the current user's name and sType unchanged. This uses oCn instead
        /// of oK3Cn and opens no transaction.
        /// </summary>
        public bool ConFirmBill(long HInterID, long HEntryID, DateTime HDate, long sType, ref string sReturn)
        {
            try
            {
                string HEmpName = Pub_Class.ClsPub.CurUserName;
                // The user name goes through SqlStr because it is quoted; the numeric arguments
                // are written as plain numbers and the date in the current culture's short date
                // form.
                oCn.RunProc("exec h_p_Xs_SeOrderBill_K3_Check " + HInterID.ToString() + "," + HEntryID.ToString() + ",'" + HDate.ToShortDateString() + "','" + SqlStr(HEmpName) + "'," + sType.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception err)
            {
                // On failure the message is put in sReturn and the exception is rethrown; on
                // success sReturn is set to an empty string.
                sReturn = err.Message;
                throw err;
            }
        }

    }
}
