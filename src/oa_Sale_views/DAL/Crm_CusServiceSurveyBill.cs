/*
 * Loads a customer satisfaction survey bill, with the header from Crm_CusServiceSurveyBillMain and
 * the survey lines from Crm_CusServiceSurveyBillSub, both matched on HInterID. The constructor
 * sets the inherited table names, title and bill type for the base bill class. The ShowBill
 * override first reads the header and stops with false and a message if it is missing. Otherwise
 * it copies the standard bill columns and the score summary into omodel, clears DetailColl and
 * adds one model per survey line. Exceptions put the message in sReturn and are then rethrown.
 */
using System;
using Pub_Class;
using SQLHelper;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using Model;

namespace DAL 
{
	public class ClsCrm_CusServiceSurveyBill:ClsXt_BaseBill
	{
        /// <summary>
        /// 主表结构
        /// </summary>
        public Model.ClsCrm_CusServiceSurveyBillMain omodel = new Model.ClsCrm_CusServiceSurveyBillMain();
        /// <summary>
        /// 明细表结构
        /// </summary>
        public List<Model.ClsCrm_CusServiceSurveyBillSub> DetailColl = new List<Model.ClsCrm_CusServiceSurveyBillSub>();
        /// <summary>
        /// 构造
        /// </summary>

        public ClsCrm_CusServiceSurveyBill()
        {
            // Only one detail table is used; the second to fourth detail table names are empty
            // strings.
            MvarItemKeySub = "Crm_CusServiceSurveyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Crm_CusServiceSurveyBillMain";
            MvarReportTitle = "客户满意度调查单";
            // Only BillType is assigned here; the sub type keeps whatever value it inherits.
            BillType = "4022";
        }
        ~ClsCrm_CusServiceSurveyBill()
        {
            // The finalizer only drops the reference to the detail list.
            DetailColl = null;
        }
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回的提示信息，正确则为“显示单据成功！”，否则返回出错原因</param>
        /// <returns>成功返回True，否则返回False</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DS;
                DataSet DS2;
                //获取主表内容
                DS = oCn.RunProcReturn("Select * from Crm_CusServiceSurveyBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusServiceSurveyBillMain");
                if (DS.Tables[0].Rows.Count == 0)
                {
                    // Returning here skips the detail query, so omodel and DetailColl still hold
                    // the previously shown bill.
                    sReturn = "单据未找到！";
                    return false;
                }
                // Fields are written onto the existing omodel rather than onto a new instance.
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                // HDate is converted with ClsPub.isDate, while the check, close and delete dates
                // stay as trimmed strings.
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                // The survey note is read as trimmed text. The score summary below (sum, max, min,
                // average, question counts) is read with ClsPub.isLong, as stored on the header
                // row rather than computed from the lines here.
                omodel.HSurveyNote = DS.Tables[0].Rows[0]["HSurveyNote"].ToString().Trim();
                omodel.HSumMark = ClsPub.isLong(DS.Tables[0].Rows[0]["HSumMark"]);
                omodel.HMaxMark = ClsPub.isLong(DS.Tables[0].Rows[0]["HMaxMark"]);
                omodel.HMinMark = ClsPub.isLong(DS.Tables[0].Rows[0]["HMinMark"]);
                omodel.HAvgMark = ClsPub.isLong(DS.Tables[0].Rows[0]["HAvgMark"]);
                omodel.HSumQuestion = ClsPub.isLong(DS.Tables[0].Rows[0]["HSumQuestion"]);
                omodel.HUsequestion = ClsPub.isLong(DS.Tables[0].Rows[0]["HUsequestion"]);
                //获取明细内容
                DS2 = oCn.RunProcReturn("Select * from Crm_CusServiceSurveyBillSub Where HInterID=" + lngBillKey.ToString(), "Crm_CusServiceSurveyBillSub");
                // Cleared so lines from an earlier bill are not mixed into this one.
                DetailColl.Clear();
                for (int i = 0; i < DS2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCrm_CusServiceSurveyBillSub oModel = new Model.ClsCrm_CusServiceSurveyBillSub();
                    oModel.HInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HInterID"]);
                    oModel.HEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEntryID"]);
                    oModel.HSourceInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceInterID"]);
                    oModel.HSourceEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModel.HSourceBillType = DS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModel.HSourceBillNo = DS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Quantity and money are converted with ClsPub.isDoule.
                    oModel.HRelationQty = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationQty"]);
                    oModel.HRelationMoney = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationMoney"]);
                    oModel.HCloseMan = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HCloseMan"]);
                    oModel.HCloseType = ClsPub.isBool(DS2.Tables[0].Rows[i]["HCloseType"]);
                    oModel.HEntryCloseDate = ClsPub.isDate(DS2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModel.HRemark = DS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Besides the common line columns, each line carries who surveyed whom and
                    // when, the respondent, a use flag, the score and a status.
                    oModel.HSurveyEmpID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSurveyEmpID"]);
                    oModel.HSurveyDate = ClsPub.isDate(DS2.Tables[0].Rows[i]["HSurveyDate"]);
                    oModel.HSurveyCusID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSurveyCusID"]);
                    oModel.HAnswerMan = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HAnswerMan"]);
                    oModel.HUseFlag = ClsPub.isBool(DS2.Tables[0].Rows[i]["HUseFlag"]);
                    // Each line's score is read with ClsPub.isLong, like the header totals.
                    oModel.HSurveyMark = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSurveyMark"]);
                    oModel.HSurveyStatus = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HSurveyStatus"]);
                    DetailColl.Add(oModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                    // The message is set before rethrowing, so the caller gets both the exception
                    // and the text in sReturn; this path never returns false.
                    throw ex;
            }
        }
	}


}
