/*
 * Loads a mould processing plan bill: ShowBill reads one Sc_MouldPlanBillMain header row into
 * omodel and all matching Sc_MouldPlanBillSub rows into DetailColl, keyed by HInterID. The
 * constructor sets the inherited table keys, report title and bill type.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using Pub_Class;
using Model;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// Bill object for the Sc_MouldPlanBillMain / Sc_MouldPlanBillSub table pair.
    /// </summary>
    public class ClsSc_MouldPlanBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded plan bill; each ShowBill call overwrites its fields.
        /// </summary>
        public ClsSc_MouldPlanBillMain omodel = new ClsSc_MouldPlanBillMain();
        /// <summary>
        /// Plan detail rows, cleared and refilled by ShowBill.
        /// </summary>
        public List<ClsSc_MouldPlanBillSub> DetailColl = new List<ClsSc_MouldPlanBillSub>();

        #region 构造函数_析构函数
        public ClsSc_MouldPlanBill()
        {
            // Only one detail table is used, so the extra detail keys are blank. HBillSubType is
            // not assigned in this constructor.
            MvarItemKeySub = "Sc_MouldPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldPlanBillMain";
            MvarReportTitle = "模具加工计划单";
            BillType = "3808";
        }
        ~ClsSc_MouldPlanBill()
        {
            DetailColl = null;
        }
        #endregion 构造函数_析构函数

        #region show单据
        /// <summary>
        /// Returns false with a message when no header matches the key. Otherwise it fills omodel
        /// from the first row, then rebuilds DetailColl from the detail table. Exceptions set
        /// sReturn to the message and are rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oData = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_MouldPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldPlanBillMain");
                // An empty header result leaves omodel and DetailColl as they were.
                if (oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is used; status and IDs are converted with ClsPub helpers, and
                // date-stamp and user columns are kept as trimmed text.
                omodel.HYear = ClsPub.isLong(oData.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oData.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oData.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oData.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oData.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // Plan-specific header fields: department, group, mould, total times, explanation
                // and inner bill number.
                omodel.HDeptID = ClsPub.isLong(oData.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(oData.Tables[0].Rows[0]["HGroupID"]);
                omodel.HMouldID = ClsPub.isLong(oData.Tables[0].Rows[0]["HMouldID"]);
                omodel.HSumTimes = ClsPub.isLong(oData.Tables[0].Rows[0]["HSumTimes"]);
                omodel.HExplanation = oData.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = oData.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // Details share the header's HInterID; without an ORDER BY, entry order depends on
                // the server.
                DataSet oData1 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_MouldPlanBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldPlanBillSub");
                // Cleared first so rows from a previously shown bill do not remain.
                DetailColl.Clear();
                for (int i = 0; i < oData1.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldPlanBillSub oSub = new ClsSc_MouldPlanBillSub();

                    oSub.HInterID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HSourceInterID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = oData1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = oData1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(oData1.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(oData1.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = ClsPub.isStrNull(oData1.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(oData1.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(oData1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = oData1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSub.HMaterID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HMaterID"]);
                    oSub.HPropertyID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HPropertyID"]);
                    oSub.HSecUnitID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSecUnitID"]);
                    // Here the unit rate and life values are read through isLong, as whole
                    // numbers.
                    oSub.HSecUnitRate = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSecUnitRate"]);
                    oSub.HUnitID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HUnitID"]);
                    oSub.HBatchNo = oData1.Tables[0].Rows[i]["HBatchNo"].ToString().Trim();
                    oSub.HDesignLife = ClsPub.isLong(oData1.Tables[0].Rows[i]["HDesignLife"]);
                    oSub.HLeaveLife = ClsPub.isLong(oData1.Tables[0].Rows[i]["HLeaveLife"]);
                    oSub.HEmpID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HEmpID"]);
                    oSub.HEmpNumber = oData1.Tables[0].Rows[i]["HEmpNumber"].ToString().Trim();
                    // Source ID, the planned begin and end dates and the times count are read per
                    // entry.
                    oSub.HSourceID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSourceID"]);
                    oSub.HBeginDate = ClsPub.isDate(oData1.Tables[0].Rows[i]["HBeginDate"]);
                    oSub.HEndDate = ClsPub.isDate(oData1.Tables[0].Rows[i]["HEndDate"]);
                    oSub.HTimes = ClsPub.isLong(oData1.Tables[0].Rows[i]["HTimes"]);
                    // Quantity, price and money are read as doubles through isDoule.
                    oSub.HQty = ClsPub.isDoule(oData1.Tables[0].Rows[i]["HQty"]);
                    oSub.HPrice = ClsPub.isDoule(oData1.Tables[0].Rows[i]["HPrice"]);
                    oSub.HMoney = ClsPub.isDoule(oData1.Tables[0].Rows[i]["HMoney"]);
                    // The process ID is the last field copied before the entry is appended.
                    oSub.HProcID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HProcID"]);
                    DetailColl.Add(oSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion show单据
    }
}
