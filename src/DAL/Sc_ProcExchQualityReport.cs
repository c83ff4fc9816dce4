/*
 * Loads one quality report bill for a process transfer card from the database into memory, found
 * by its internal key. The constructor fills the base-class settings: the list keys for the main
 * and first detail table, the report title, and bill type and subtype "3774". ShowBill reads the
 * main row into the public omodel field. It then rebuilds the public DetailColl list from the
 * detail rows that share that key. Callers read omodel and DetailColl only after ShowBill returns
 * true, because a missing bill returns false and leaves both fields as they were.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLHelper;
using System.Data;
using System.Windows.Forms;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产单据管理_工序流转卡质量汇报单
    /// </summary>
    public class ClsSc_ProcExchQualityReport : DBUtility.ClsXt_BaseBill
    {
        #region BillData
        //单据模型
        public ClsSc_ProcExchQualityReportMain omodel = new ClsSc_ProcExchQualityReportMain();
        //单据明细模型
        public List<ClsSc_ProcExchQualityReportSub> DetailColl = new List<ClsSc_ProcExchQualityReportSub>();
        //构造函数
        public ClsSc_ProcExchQualityReport()
        {
            //序时簿键值名称(从表1)
            MvarItemKeySub = "Sc_ProcExchQualityReportSub";
            //序时簿键值名称(从表2)
            MvarItemKeySub2 = "";
            //序时簿键值名称(从表3)
            MvarItemKeySub3 = "";
            //序时簿键值名称(从表4)
            MvarItemKeySub4 = "";
            //序时簿键值名称(主表)
            MvarItemKey = "Sc_ProcExchQualityReportMain";
            //序时簿菜单标题
            MvarReportTitle = "工序流转卡质量汇报单";
            //单据类型
            BillType = "3774";
            //单据子类型
            HBillSubType = "3774";
        }

        //析构
        ~ClsSc_ProcExchQualityReport()
        {
            // The finalizer only drops the reference to the detail list when the garbage collector
            // finalizes the object, so it does nothing at a predictable time and holds no cleanup
            // that callers depend on.
            DetailColl = null;
        }
        #endregion

        #region 显示
        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">函数的返回结果-正确或检验的错误信息</param>
        /// <returns>true-调用成功 false-调用失败</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Any exception from the queries or the column conversions below is caught once at the
            // end, so every failure passes through the same catch block.
            try
            {
                //显示单据主表.........................................
                DataSet SMain;
                // The key is a long and is appended to the SQL text as decimal digits, so a key of
                // 1024 gives "Where HInterID=1024". The oCn connection object comes from the base
                // class and is cast to ClsSqlHelper to run the query.
                SMain = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcExchQualityReportMain Where HInterID=" + lngBillKey.ToString(),"Sc_ProcExchQualityReportMain");
                // When no main row matches, the method returns before touching omodel or
                // DetailColl, so they keep whatever an earlier call loaded.
                if (SMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned row is read, and every main field below is copied from
                // that same row.
                omodel.HInterID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HInterID"]);
                // Text columns go through ToString().Trim(). DBNull.ToString() returns an empty
                // string, so NULL text columns become "" rather than null.
                omodel.HBillNo = SMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate is converted to a date, while the audit dates further down (make, update,
                // back, check, close, delete) are kept as trimmed text exactly as the database
                // returns them.
                omodel.HDate = ClsPub.isDate(SMain.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(SMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(SMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = SMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(SMain.Tables[0].Rows[0]["HBillStatus"]);
                // Bill type and subtype use the isStrNull helper instead of ToString().Trim(),
                // unlike the other text fields in this block.
                omodel.HBillType = ClsPub.isStrNull(SMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(SMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = SMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = SMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = SMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = SMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = SMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = SMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = SMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = SMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = SMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = SMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = SMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = SMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // The card and report links are stored twice: as internal ID and entry numbers,
                // and as bill-number text. Both forms are copied so the model carries the numeric
                // keys and the readable numbers.
                omodel.HICMOInterID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = SMain.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HProcExchInterID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HProcExchInterID"]);
                omodel.HProcExchEntryID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HProcExchEntryID"]);
                omodel.HProcExchBillNo = SMain.Tables[0].Rows[0]["HProcExchBillNo"].ToString().Trim();
                omodel.HProcExchReportInterID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HProcExchReportInterID"]);
                omodel.HProcExchReportEntryID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HProcExchReportEntryID"]);
                omodel.HProcExchReportBillNo = SMain.Tables[0].Rows[0]["HProcExchReportBillNo"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = SMain.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = SMain.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = SMain.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                // Plan and in-stock quantities are read as double, while HSumTimes is read as
                // single precision. Changing the model types means changing these helper calls to
                // match.
                omodel.HPlanQty = ClsPub.isDoule(SMain.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HInStockQty = ClsPub.isDoule(SMain.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HSumTimes = ClsPub.isSingle(SMain.Tables[0].Rows[0]["HSumTimes"]);
                omodel.HExplanation = SMain.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = SMain.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                //显示单据明细......................................
                DataSet SSub;
                int i;
                // The detail query runs only after omodel has been filled. If it throws, omodel
                // already holds the new bill while DetailColl still holds the earlier one.
                SSub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_ProcExchQualityReportSub Where HInterID=" + lngBillKey.ToString(), "Sc_ProcExchQualityReportSub");
                // The list is cleared before refilling so repeated ShowBill calls do not pile up
                // rows. A bill with no detail rows ends with an empty list, and still returns
                // true.
                DetailColl.Clear();
                // Rows are added in the order the database returns them. The query has no ORDER
                // BY, so HEntryID order is not guaranteed by the SQL.
                for (i = 0; i < SSub.Tables[0].Rows.Count; i++)
                {
                    // A new detail object is made for each row so list entries never share one
                    // instance.
                    ClsSc_ProcExchQualityReportSub Msub = new ClsSc_ProcExchQualityReportSub();
                    Msub.HInterID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HInterID"]);
                    Msub.HBillNo_bak = SSub.Tables[0].Rows[i]["HBillNo_bak"].ToString().Trim();
                    Msub.HEntryID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HEntryID"]);
                    // Source fields keep the upstream document link per row: interior key, entry
                    // number, bill type and bill number.
                    Msub.HSourceInterID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HSourceInterID"]);
                    Msub.HSourceEntryID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    Msub.HSourceBillType = SSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    Msub.HSourceBillNo = SSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    Msub.HRelationQty = ClsPub.isDoule(SSub.Tables[0].Rows[i]["HRelationQty"]);
                    Msub.HRelationMoney = ClsPub.isDoule(SSub.Tables[0].Rows[i]["HRelationMoney"]);
                    Msub.HCloseMan = ClsPub.isStrNull(SSub.Tables[0].Rows[i]["HCloseMan"]);
                    // The close flag is converted to bool, and the entry close date is converted
                    // to a date, unlike the text close dates on the main row.
                    Msub.HCloseType = ClsPub.isBool(SSub.Tables[0].Rows[i]["HCloseType"]);
                    Msub.HEntryCloseDate = ClsPub.isDate(SSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    Msub.HRemark = SSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    Msub.HProcID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HProcID"]);
                    Msub.HProcNumber = SSub.Tables[0].Rows[i]["HProcNumber"].ToString().Trim();
                    Msub.HMaterID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HMaterID"]);
                    Msub.HMaterNumber = SSub.Tables[0].Rows[i]["HMaterNumber"].ToString().Trim();
                    Msub.HEmpID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HEmpID"]);
                    Msub.HEmpNumber = SSub.Tables[0].Rows[i]["HEmpNumber"].ToString().Trim();
                    Msub.HGroupID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HGroupID"]);
                    Msub.HGroupNumber = SSub.Tables[0].Rows[i]["HGroupNumber"].ToString().Trim();
                    Msub.HSourceID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HSourceID"]);
                    Msub.HBadBarCode = SSub.Tables[0].Rows[i]["HBadBarCode"].ToString().Trim();
                    Msub.HBadReasonID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HBadReasonID"]);
                    // Bad count, unit price and amount are each read from their own columns as
                    // single precision. None of them is worked out here from the others.
                    Msub.HBadCount = ClsPub.isSingle(SSub.Tables[0].Rows[i]["HBadCount"]);
                    Msub.HBadPrirce = ClsPub.isSingle(SSub.Tables[0].Rows[i]["HBadPrirce"]);
                    Msub.HBadMoney = ClsPub.isSingle(SSub.Tables[0].Rows[i]["HBadMoney"]);
                    Msub.HCheckEmpID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HCheckEmpID"]);
                    Msub.HProcExchReportInterID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HProcExchReportInterID"]);
                    Msub.HProcExchReportEntryID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HProcExchReportEntryID"]);
                    Msub.HProcExchReportBillNo = SSub.Tables[0].Rows[i]["HProcExchReportBillNo"].ToString().Trim();
                    Msub.HICMOInterID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HICMOInterID"]);
                    Msub.HICMOBillNo = SSub.Tables[0].Rows[i]["HICMOBillNo"].ToString().Trim();
                    // Each detail row also carries its own links to outsourcing order, sales
                    // order, production order and transfer card, separate from the main row's
                    // links.
                    Msub.HWWOrderInterID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HWWOrderInterID"]);
                    Msub.HWWOrderEntryID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HWWOrderEntryID"]);
                    Msub.HWWOrderBillNo = SSub.Tables[0].Rows[i]["HWWOrderBillNo"].ToString().Trim();
                    Msub.HSeOrderInterID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    Msub.HSeOrderEntryID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    Msub.HSeOrderBillNo = SSub.Tables[0].Rows[i]["HSeOrderBillNo"].ToString().Trim();
                    Msub.HProcExchInterID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HProcExchInterID"]);
                    Msub.HProcExchEntryID = ClsPub.isLong(SSub.Tables[0].Rows[i]["HProcExchEntryID"]);
                    Msub.HProcExchBillNo = SSub.Tables[0].Rows[i]["HProcExchBillNo"].ToString().Trim();
                    // The row is appended only after all its columns have converted, so a failed
                    // conversion leaves DetailColl holding just the rows before it.
                    DetailColl.Add(Msub);
                }
                // The success message is set only after both tables have loaded fully.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is written to the ref parameter before rethrowing, so callers that
                // catch the exception can still read it from sReturn. Because the exception is
                // rethrown, callers never get a false return for a database or conversion error.
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
    }
}
