/*
 * Loads a bill of type 1503 from Sup_EvaluateSchemeBillMain and its lines from
 * Sup_EvaluateSchemeBillSub through the oCn connection. ShowBill copies the single header row into
 * omodel and each line row into DetailColl. Both hold data only after a successful call and are
 * overwritten by the next one. The constructor sets the table, view and report key strings on
 * inherited members, including the ForWeb view names.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    public class ClsSup_EvaluateSchemeBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Reused for every ShowBill call; each call reassigns the header fields it reads.
        /// </summary>
        public Model.ClsSup_EvaluateSchemeBillMain omodel = new Model.ClsSup_EvaluateSchemeBillMain();

        public List<Model.ClsSup_EvaluateSchemeBillSub> DetailColl = new List<Model.ClsSup_EvaluateSchemeBillSub>();
        public List<Model.ClsSup_EvaluateSchemeBillSub> DetailColl_Source = new List<Model.ClsSup_EvaluateSchemeBillSub>();


        public ClsSup_EvaluateSchemeBill()
        {
            // Names of the ForWeb views, kept alongside the table-based keys below.
            MvarItemKeyForWeb = "h_v_Sup_EvaluateSchemeBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Sup_EvaluateSchemeBillSub_ForWeb";

            MvarItemKeySub = "Sup_EvaluateSchemeBillSub";  //查看明细时用的Key
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sup_EvaluateSchemeBillMain";   //打印
            MvarReportTitle = "供应商评估方案";
            this.BillType = "1503";
            this.HBillSubType = "1503";
        }
        ~ClsSup_EvaluateSchemeBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Reads the header by HInterID and returns false only when no row exists; any other error,
        /// such as a missing column, is rethrown after its message is put in sReturn.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //查询单据,只能查内部用id查表，外部id用v表查
                DataSet odata_main = this.oCn.RunProcReturn("Select * from Sup_EvaluateSchemeBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_EvaluateSchemeBillMain");

                if (odata_main.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only Rows[0] is read, so the query is expected to match one header row.
                omodel.HYear = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["HPeriod"]);
                // Typed cells go through the Pub_Class.ClsPub converters, while the plain text
                // fields below use ToString().Trim(), which turns a DBNull cell into an empty
                // string.
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(odata_main.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(odata_main.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(odata_main.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = odata_main.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(odata_main.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["HCheckFlowID"]);

                omodel.HRemark = odata_main.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // Back, check, make, update, close and delete dates are kept as trimmed text
                // rather than parsed, so an empty or unusual value is stored as is and cannot fail
                // the load through parsing.
                omodel.HBackDate = odata_main.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odata_main.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odata_main.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odata_main.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = odata_main.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odata_main.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odata_main.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odata_main.Tables[0].Rows[0]["HUpDater"].ToString().Trim();

                omodel.HCloseDate = odata_main.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odata_main.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType here is a bool flag, read the same way as on each line.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(odata_main.Tables[0].Rows[0]["HCloseType"]);

                omodel.HDeleteDate = odata_main.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odata_main.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSchemeName = odata_main.Tables[0].Rows[0]["HSchemeName"].ToString().Trim();
                omodel.HSchemeType = odata_main.Tables[0].Rows[0]["HSchemeType"].ToString().Trim();

                // HSchemeMark and HCheckMark are whole numbers, unlike the per-line HMark, which
                // is read as single precision.
                omodel.HSchemeMark = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["HSchemeMark"]);
                omodel.HCheckMark = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["HCheckMark"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(odata_main.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = odata_main.Tables[0].Rows[0]["HExplanation"].ToString().Trim();


                //显示明细
                DataSet odata_sub = this.oCn.RunProcReturn("Select * from Sup_EvaluateSchemeBillSub Where HInterID=" + lngBillKey.ToString(), "Sup_EvaluateSchemeBillSub");

                // Clearing first stops lines from a previously shown bill from staying in the
                // list.
                DetailColl.Clear();
                for (int i = 0; i < odata_sub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSup_EvaluateSchemeBillSub owb = new Model.ClsSup_EvaluateSchemeBillSub();

                    owb.HInterID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["HInterID"]);
                    owb.HEntryID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["HEntryID"]);
                    // The source bill ids, type and number are copied as stored; nothing here
                    // checks that the source bill exists.
                    owb.HSourceInterID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["HSourceInterID"]);
                    owb.HSourceEntryID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["HSourceEntryID"]);
                    owb.HSourceBillType = odata_sub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    owb.HSourceBillNo = odata_sub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    owb.HRelationQty = Pub_Class.ClsPub.isDoule(odata_sub.Tables[0].Rows[i]["HRelationQty"]);
                    owb.HRelationMoney = Pub_Class.ClsPub.isDoule(odata_sub.Tables[0].Rows[i]["HRelationMoney"]);
                    owb.HCloseMan = Pub_Class.ClsPub.isStrNull(odata_sub.Tables[0].Rows[i]["HCloseMan"]);
                    owb.HCloseType = Pub_Class.ClsPub.isBool(odata_sub.Tables[0].Rows[i]["HCloseType"]);
                    // Unlike the header dates, the line close date goes through ClsPub.isDate
                    // instead of staying as text.
                    owb.HEntryCloseDate = Pub_Class.ClsPub.isDate(odata_sub.Tables[0].Rows[i]["HEntryCloseDate"]);

                    owb.HRemark = odata_sub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    owb.HSupTargetID = Pub_Class.ClsPub.isLong(odata_sub.Tables[0].Rows[i]["HSupTargetID"]);
                    owb.HEvaluateTarget = odata_sub.Tables[0].Rows[i]["HEvaluateTarget"].ToString().Trim();
                    // HRate and HMark are read as float through isSingle.
                    owb.HRate = Pub_Class.ClsPub.isSingle(odata_sub.Tables[0].Rows[i]["HRate"]);
                    owb.HMark = Pub_Class.ClsPub.isSingle(odata_sub.Tables[0].Rows[i]["HMark"]);

                    this.DetailColl.Add(owb);
                }

                // Success is reported only after every line row has been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception oerr)
            {
                sReturn = oerr.Message;
                // throw oerr restarts the exception's stack trace here, so callers see it as
                // raised in ShowBill.
                throw oerr;
            }

        }


    }
}
