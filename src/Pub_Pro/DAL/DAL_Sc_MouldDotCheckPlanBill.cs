/*
 * Holds one mould spot-check plan bill in memory: the header row in omodel and the entry rows in
 * DetailColl. The constructor names the main table and a single entry table and sets bill type and
 * subtype to 3820. ShowBill reads the header by HInterID and returns false with a message when it
 * is missing; otherwise it fills omodel, then reloads DetailColl from the entry table. The queries
 * run on the inherited oCn connection. On an exception, sReturn receives the message and the error
 * is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// 模具点检计划维护
    /// </summary>
    public class ClsSc_MouldDotCheckPlanBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last shown; reused across calls, and ShowBill overwrites every field
        /// it reads.
        /// </summary>
        public Model.ClsSc_MouldDotCheckPlanBillMain omodel = new Model.ClsSc_MouldDotCheckPlanBillMain();
        /// <summary>
        /// Entry rows of the bill last shown, emptied and refilled on each successful header
        /// lookup.
        /// </summary>
        public List<Model.ClsSc_MouldDotCheckPlanBillSub> DetailColl = new List<Model.ClsSc_MouldDotCheckPlanBillSub>();
        /// <summary>
        /// 初始化模具点检计划维护类
        /// </summary>        
        public ClsSc_MouldDotCheckPlanBill()
        {
            MvarItemKeySub = "Sc_MouldDotCheckPlanBillSub";
            // Left empty: only one entry table is named for this bill.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldDotCheckPlanBillMain";
            //单据标题；
            MvarReportTitle = "模具点检计划表";
            //单据类型；
            BillType = "3820";
            //单据子类型。
            HBillSubType = "3820";
        }
        /// <summary>
        /// Only drops the reference to the entry list; nothing else is released.
        /// </summary>
        ~ClsSc_MouldDotCheckPlanBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示模具点检计划表
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">出错或成功信息</param>
        /// <returns>true or false</returns>
        public override bool ShowBill(long lngBillKey, ref String sReturn)
        {
            try
            {
                // The key is a long, so it is embedded without quotes.
                DataSet DS = oCn.RunProcReturn("Select * from Sc_MouldDotCheckPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldDotCheckPlanBillMain");
                if (DS.Tables[0].Rows.Count == 0)
                {
                    // When the bill is missing, omodel and DetailColl keep whatever the previous
                    // call loaded.
                    sReturn = "单据未找到！";
                    return false;
                }

                #region 主表
                omodel.HInterID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // HDate goes through isDate, while the audit dates below are kept as trimmed
                // strings, where a DBNull becomes an empty string.
                omodel.HDate = Pub_Class.ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Numeric columns pass through the ClsPub helpers rather than direct casts.
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Cycle unit as text with HCheckCycle as its count, plus the mould and the plan's
                // begin and end dates kept as strings.
                omodel.HCycleUnit = DS.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HCheckCycle = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckCycle"]);
                omodel.HMouldID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HMouldID"]);
                omodel.HBeginDate = DS.Tables[0].Rows[0]["HBeginDate"].ToString().Trim();
                omodel.HEndDate = DS.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
                //系统单据号
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(DS.Tables[0].Rows[0]["HInnerBillNo"]);
                //说明
	            omodel.HExplanation = Pub_Class.ClsPub.isStrNull(DS.Tables[0].Rows[0]["HExplanation"]); 
                #endregion
                #region 分录
                // No ORDER BY, so DetailColl follows whatever order the database returns the
                // entries in.
                DataSet DS2 = oCn.RunProcReturn("Select * from Sc_MouldDotCheckPlanBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldDotCheckPlanBillSub");
                // Cleared only here, after the header is filled: if this second query throws,
                // omodel already holds the new header while DetailColl still lists the previous
                // bill's entries.
                DetailColl.Clear();
                for (int i = 0; i < DS2.Tables[0].Rows.Count; i++)
                {
                    // One new model per entry row, so list items never share an instance.
                    Model.ClsSc_MouldDotCheckPlanBillSub SubModel = new Model.ClsSc_MouldDotCheckPlanBillSub();
                    SubModel.HInterID = Pub_Class.ClsPub.isLong(DS2.Tables[0].Rows[i]["HInterID"]);
                    SubModel.HEntryID = Pub_Class.ClsPub.isLong(DS2.Tables[0].Rows[i]["HEntryID"]);
                    SubModel.HSourceInterID = Pub_Class.ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceInterID"]);
                    SubModel.HSourceEntryID = Pub_Class.ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceEntryID"]);
                    SubModel.HSourceBillType = DS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    SubModel.HSourceBillNo = DS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Quantities and amounts are read as doubles through the helper isDoule.
                    SubModel.HRelationQty = Pub_Class.ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationQty"]);
                    SubModel.HRelationMoney = Pub_Class.ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationMoney"]);
                    SubModel.HCloseMan = Pub_Class.ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HCloseMan"]);
                    // Close type is read as a bool, and the close date through isDate.
                    SubModel.HCloseType = Pub_Class.ClsPub.isBool(DS2.Tables[0].Rows[i]["HCloseType"]);
                    SubModel.HEntryCloseDate = Pub_Class.ClsPub.isDate(DS2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    SubModel.HRemark = DS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Spot-check item, part and requirement are plain trimmed text; HManagerID is
                    // the entry's responsible person's ID.
                    SubModel.HDotCheckItem = DS2.Tables[0].Rows[i]["HDotCheckItem"].ToString().Trim();
                    SubModel.HDotCheckPart = DS2.Tables[0].Rows[i]["HDotCheckPart"].ToString().Trim();
                    SubModel.HClaim = DS2.Tables[0].Rows[i]["HClaim"].ToString().Trim();
                    SubModel.HManagerID = Pub_Class.ClsPub.isLong(DS2.Tables[0].Rows[i]["HManagerID"]);
                    DetailColl.Add(SubModel);
                }
                #endregion
                // Reached even when the bill has no entries; DetailColl is then empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // The message is stored before rethrowing, so a caller that catches the error can
                // still read it from sReturn.
                sReturn = Err.Message;
                throw Err;
            }
        }
    }
}
