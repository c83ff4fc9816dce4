/*
 * Reads, writes and looks up mould stock bills of the "3832" scrap-out type in
 * Sc_MouldStockBillMain and Sc_MouldStockBillSub through the inherited oCn connection. ShowBill
 * loads one bill by HInterID into the shared omodel header and the DetailColl line list, and
 * AddBill_PDA writes omodel back as a header row inside one transaction. Add1 sums a usage column
 * over detail lines for one material. get_MouldProdOutInfoByBarCode turns a scanned barcode into
 * one detail model through a stored procedure. All SQL is built as text, with string values passed
 * through SqlText first.
 */
using System;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System.Collections.Generic;

namespace DAL
{
    /// <summary>
    /// 功能：制单单据体操作类
    /// </summary>
    public class ClsSc_MouldScrapOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model shared by ShowBill, which fills it, and AddBill_PDA, which reads it; the
        /// instance is reused, so any field ShowBill does not assign keeps its earlier value.
        /// </summary>
        public Model.ClsSc_MouldStockBillMain omodel = new Model.ClsSc_MouldStockBillMain();
        /// <summary>
        /// Detail lines filled by ShowBill; AddBill_PDA does not read this list.
        /// </summary>
        public List<Model.ClsSc_MouldStockBillSub> DetailColl = new List<Model.ClsSc_MouldStockBillSub>();

        /// <summary>
        /// BillType and HBillSubType both get "3832" here, and AddBill_PDA writes these two values
        /// into every header row it inserts.
        /// </summary>
        public ClsSc_MouldScrapOutBill()
        {
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";

            //报表相关项目的名称变量
            MvarReportTitle = "模具处理出库单";

            //单据类型
            BillType = "3832";
            HBillSubType = "3832";
        }


        /// <summary>
        /// Only drops the reference to the detail list; omodel is left as it is.
        /// </summary>
        ~ClsSc_MouldScrapOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null comes back as null, and C# concatenation turns null into an empty
        /// string, giving ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The numeric key goes straight into the SQL text; no row gives false with a
                // message, otherwise only row 0 is used.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString() + "", "Sc_MouldStockBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //主表的相关属性加载
                this.omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Audit dates and user names are kept as trimmed text, not converted; a DBNull
                // cell gives an empty string, since DBNull.ToString returns empty.
                this.omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                this.omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                this.omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                this.omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                this.omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                this.omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);


                //子表的相关属性加载
                DataSet ds2 = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString() + "", "Sc_MouldStockBillSub");
                // Cleared first so a second ShowBill call does not append to lines from an earlier
                // bill; a bill with no sub rows leaves the list empty and still succeeds.
                this.DetailColl.Clear();
                // One model per row, in the order the query returns them; the query has no ORDER
                // BY, so HEntryID order is not guaranteed.
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldStockBillSub omodel2 = new Model.ClsSc_MouldStockBillSub();
                    omodel2.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    omodel2.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    omodel2.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel2.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel2.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel2.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel2.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    omodel2.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel2.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    omodel2.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    omodel2.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel2.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodel2.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    omodel2.HPropertyID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPropertyID"]);
                    omodel2.HSecUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitID"]);
                    // Rate, price, money and life values are read as single precision, while the
                    // quantity fields are read as double.
                    omodel2.HSecUnitRate = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodel2.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);
                    omodel2.HQtyMust = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"]);
                    omodel2.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    omodel2.HPrice = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HPrice"]);
                    omodel2.HMoney = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HMoney"]);
                    omodel2.HWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWHID"]);
                    omodel2.HSCWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCWHID"]);
                    omodel2.HSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPID"]);
                    omodel2.HSCSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCSPID"]);
                    omodel2.HSPGroupID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPGroupID"]);
                    omodel2.HBatchNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBatchNo"]);
                    omodel2.HDesignLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HDesignLife"]);
                    omodel2.HLeaveLife = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HLeaveLife"]);
                    DetailColl.Add(omodel2);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message goes into sReturn and the exception is rethrown, so database errors
                // reach the caller as exceptions and false is returned only for a missing header.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// 获取模具累计使用模次
        /// </summary>
        /// <returns>累计使用模次</returns>
        /// <param name="HMould">模具id</param>
        public long Add1(long HMould)
        {
            try
            {
                // Sums HUseLIfe over every detail line with this HMaterID, across all bills in the
                // table; an aggregate without GROUP BY returns one row even when nothing matches,
                // with a NULL sum.
                DataSet ds = oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID="
                                               + HMould, "Sc_MouldStockBillSub");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                else
                {
                    return ClsPub.isLong(ds.Tables[0].Rows[0]["sHUseLife"]);
                }
            }
            catch (Exception)
            {
                // Any failure returns -1, which callers can tell apart from the 0 of the
                // empty-result branch.
                return -1;
            }
        }

        /// <summary>
        /// 新增单据PDA
        /// </summary>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                //开始事务
                oCn.BeginTran();

                #region 处理表头
                // Deletes any header with the same HInterID first, so saving the same HInterID
                // again replaces the header instead of adding a second one.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                // Runs the stored procedure with HInterID and HBillNo before the header insert;
                // the delete, this call and the insert share one transaction, so they commit or
                // roll back together.
                oCn.RunProc("EXEC h_p_Sc_MouldScrapOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                // HDate and HMakeDate come from the server's getdate(), not from omodel.HDate, and
                // HMaker is the current user name; ids are concatenated unquoted, and checker,
                // closer and updater fields are not written.
                oCn.RunProc("Insert Into Sc_MouldStockBillMain   (" +
                        "HBillType," +
                        "HBillSubType," +
                        "HInterID," +
                        "HBillNo," +
                        "HDate," +
                        "HYear," +
                        "HPeriod," +
                        "HRemark," +
                        "HMaker," +
                        "HMakeDate," +
                        "HSupID," +
                        "HWHID," +
                        "HManagerID," +
                        "HKeeperID," +
                        "HDeptID," +
                        "HExplanation," +
                        "HInnerBillNo," +
                        "HRedBlueFlag)  " +
                        " values('" +
                        BillType + "','" +
                        HBillSubType + "'," +
                        omodel.HInterID.ToString() + ",'" +
                        SqlText(omodel.HBillNo) + "'," +
                        "getdate(), " +
                        omodel.HYear.ToString() + "," +
                        omodel.HPeriod.ToString() + ",'" +
                        SqlText(omodel.HRemark) + "','" +
                        SqlText(ClsPub.CurUserName) + "'," +
                        "getdate(), " +
                        omodel.HSupID + "," +
                        omodel.HWHID + "," +
                        omodel.HManagerID + ", " +
                        omodel.HKeeperID + "," +
                        omodel.HDeptID + ",'" +
                        SqlText(omodel.HExplanation) + "','" +
                        SqlText(omodel.HInnerBillNo) + "'," +
                        ClsPub.BoolToString(omodel.HRedBlueFlag) +
                        ") ");
                #endregion

                // Set before Commit; if Commit throws, the catch block overwrites it with the
                // error message.
                sReturn = "新增单据成功！";

                //提交事务
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The transaction is rolled back before the exception is rethrown, so none of the
                // three statements persists.
                sReturn = ex.Message;
                //回滚
                oCn.RollBack();
                throw ex;
            }

        }

        /// <summary>
        /// 通过条码信息 获取相应信息
        /// </summary>
        /// <returns></returns>
        public Model.ClsSc_MouldStockBillSub get_MouldProdOutInfoByBarCode(string sBarCode)
        {
            try
            {
                Model.ClsSc_MouldStockBillSub model = new Model.ClsSc_MouldStockBillSub();
                // The barcode is quoted through SqlText; the shared static ClsPub.sExeReturnInfo
                // is passed by reference, so the call can write into it.
                DataSet ds = oCn.RunProcReturn("exec h_p_Sc_MouldProdOutInfoByBarCode '" + SqlText(sBarCode) + "'",
                    "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                // A null DataSet or an empty first table gives null, so callers must check for
                // null before use.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    //(检验) 扫入的条码信息无效或条码信息已经转库失败！
                    return null;
                }
                else
                {
                    // The procedure's HAmount column maps to HMoney; only these six fields are
                    // set, and HBarCode is the input string, not a database value.
                    model.HMoney = ClsPub.isSingle(ds.Tables[0].Rows[0]["HAmount"]);
                    model.HPrice = ClsPub.isSingle(ds.Tables[0].Rows[0]["HPrice"]);
                    model.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                    model.HBarCode = sBarCode;
                    model.HBatchNo = ds.Tables[0].Rows[0]["HBatchNo"].ToString();
                    model.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                    return model;
                }
            }
            catch (Exception ex)
            {
                // The message is appended to the shared static text rather than replacing it, so
                // it builds up across calls; null here means failure, while the earlier null means
                // no match.
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + ex.Message;
                return null;
            }
        }
    }
}
