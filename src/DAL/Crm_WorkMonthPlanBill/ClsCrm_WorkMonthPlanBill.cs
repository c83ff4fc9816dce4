/*
 * Loads one monthly task bill, its main row and its detail lines, from Crm_WorkMonthPlanBillMain
 * and Crm_WorkMonthPlanBillSub into omodel and DetailColl. The constructor sets the table names,
 * web view names, report title and bill type codes that the base bill class and ShowBill use.
 * ShowBill queries the main table by HInterID and copies the row field by field. It then rebuilds
 * DetailColl from every sub row with the same HInterID. Callers read the bill from the two public
 * fields after ShowBill returns true, so the fields hold whichever bill was shown last.
 */
using System;
using System.Collections.Generic;

using Pub_Class;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using DBUtility;
using Model;


namespace DAL
{
    public class ClsCrm_WorkMonthPlanBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Holds the main row of the bill last loaded by ShowBill; when a bill is not found it
        /// keeps its earlier values, because ShowBill returns before touching it.
        /// </summary>
        public ClsCrm_WorkMonthPlanBillMain omodel = new ClsCrm_WorkMonthPlanBillMain();
        /// <summary>
        /// Detail lines of the loaded bill, in the order the sub query returns them; ShowBill
        /// clears and refills it, so lines of an earlier bill never mix with the new one.
        /// </summary>
        public List<ClsCrm_WorkMonthPlanBillSub> DetailColl = new List<ClsCrm_WorkMonthPlanBillSub>();

        public ClsCrm_WorkMonthPlanBill()
        {
            // ShowBill passes MvarItemKeySub as the name of the returned detail table; Sub2 to
            // Sub4 stay empty, as this bill reads only one detail table.
            MvarItemKeySub = "Crm_WorkMonthPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_WorkMonthPlanBillMain";
            MvarItemKeySubForWeb = "h_v_Crm_WorkMonthPlanBillSub";
            MvarItemKeyForWeb = "h_v_Crm_WorkMonthPlanBillMain";
            MvarReportTitle = "月度任务单";
            // The same code is set as both the bill type and the bill sub type.
            BillType = "4018";
            HBillSubType = "4018";
        }

        ~ClsCrm_WorkMonthPlanBill()
        {
            DetailColl = null;
        }



        /// <summary>
        /// 显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //**取得主表信息
                DataSet Data = oCn.RunProcReturn("Select * from Crm_WorkMonthPlanBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // A missing bill is reported through sReturn and a false result rather than an
                // exception, and leaves omodel and DetailColl as they were.
                if (Data.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, date and flag columns go through the ClsPub conversion helpers, while
                // the audit columns (maker, updater, checker, closer, deleter and their dates) are
                // kept as the trimmed text of the column value.
                omodel.HInterID = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = Data.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = Pub_Class.ClsPub.isDate(Data.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = Data.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(Data.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(Data.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(Data.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = Data.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Data.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Data.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Data.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = Data.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Data.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Data.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Data.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = Data.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Data.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = Data.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Data.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = Pub_Class.ClsPub.isStrNull(Data.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(Data.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = Pub_Class.ClsPub.isStrNull(Data.Tables[0].Rows[0]["HEmpNumber"]);

                 //** 获取明细信息
                DataSet Data2 = oCn.RunProcReturn("Select * from Crm_WorkMonthPlanBillSub Where HInterID=" + lngBillKey.ToString(), MvarItemKeySub);
                // Clearing only after the main row was found keeps a failed lookup from emptying
                // the lines of the bill shown before.
                DetailColl.Clear();
                for (int intRow = 0; intRow < Data2.Tables[0].Rows.Count; intRow++)
                {
                    ClsCrm_WorkMonthPlanBillSub Line = new ClsCrm_WorkMonthPlanBillSub();
                    Line.HInterID = Pub_Class.ClsPub.isLong(Data2.Tables[0].Rows[intRow]["HInterID"]);
                    Line.HEntryID = Pub_Class.ClsPub.isLong(Data2.Tables[0].Rows[intRow]["HEntryID"]);
                    Line.HSourceInterID = Pub_Class.ClsPub.isLong(Data2.Tables[0].Rows[intRow]["HSourceInterID"]);
                    Line.HSourceEntryID = Pub_Class.ClsPub.isLong(Data2.Tables[0].Rows[intRow]["HSourceEntryID"]);
                    Line.HSourceBillType = Data2.Tables[0].Rows[intRow]["HSourceBillType"].ToString().Trim();
                    Line.HSourceBillNo = Data2.Tables[0].Rows[intRow]["HSourceBillNo"].ToString().Trim();
                    Line.HRelationQty = Pub_Class.ClsPub.isDoule(Data2.Tables[0].Rows[intRow]["HRelationQty"]);
                    Line.HRelationMoney = Pub_Class.ClsPub.isDoule(Data2.Tables[0].Rows[intRow]["HRelationMoney"]);
                    Line.HCloseMan = Pub_Class.ClsPub.isStrNull(Data2.Tables[0].Rows[intRow]["HCloseMan"]);
                    Line.HCloseType = Pub_Class.ClsPub.isBool(Data2.Tables[0].Rows[intRow]["HCloseType"]);
                    // Line dates are stored as short date strings, so their text follows the
                    // current culture's short date pattern, unlike the audit dates on the main
                    // row, which keep the raw column text.
                    Line.HEntryCloseDate = Pub_Class.ClsPub.isDate(Data2.Tables[0].Rows[intRow]["HEntryCloseDate"]).ToShortDateString();
                    Line.HRemark = Data2.Tables[0].Rows[intRow]["HRemark"].ToString().Trim();
                    Line.HWorkItemID = Pub_Class.ClsPub.isLong(Data2.Tables[0].Rows[intRow]["HWorkItemID"]);
                    Line.HItemNote = Data2.Tables[0].Rows[intRow]["HItemNote"].ToString().Trim();
                    Line.HBeginDate = Pub_Class.ClsPub.isDate(Data2.Tables[0].Rows[intRow]["HBeginDate"]).ToShortDateString();
                    Line.HEndDate = Pub_Class.ClsPub.isDate(Data2.Tables[0].Rows[intRow]["HEndDate"]).ToShortDateString();
                    Line.HLev = Data2.Tables[0].Rows[intRow]["HLev"].ToString().Trim();
                    Line.HAddr = Data2.Tables[0].Rows[intRow]["HAddr"].ToString().Trim();
                    Line.HCusID = Pub_Class.ClsPub.isLong(Data2.Tables[0].Rows[intRow]["HCusID"]);
                    Line.HLinkManID = Pub_Class.ClsPub.isLong(Data2.Tables[0].Rows[intRow]["HLinkManID"]);
                    DetailColl.Add(Line);
                }

                // An empty detail result still counts as success; the bill then has no lines.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is placed in sReturn before rethrowing, so a caller that catches the
                // exception can still read it there.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
