/*
 * Loads a company news bill, with the header from OA_NewMain and the lines from OA_NewSub, both
 * matched on HInterID. The constructor sets the inherited table names, title and bill type codes
 * for the base bill class. The ShowBill override returns false with a message when no header row
 * exists. Otherwise it copies every header column into omodel, then clears DetailColl and refills
 * it with one model per detail row. On an exception it puts the message in sReturn and rethrows,
 * so failures reach the caller as exceptions rather than a false result.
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
	public class ClsOA_New:ClsXt_BaseBill
	{
        /// <summary>
        /// 主表结构
        /// </summary>
        public Model.ClsOA_NewMain omodel = new Model.ClsOA_NewMain();
        /// <summary>
        /// 明细表结构
        /// </summary>
        public List<Model.ClsOA_NewSub> DetailColl = new List<Model.ClsOA_NewSub>();
        /// <summary>
        /// 构造
        /// </summary>

        public ClsOA_New()
        {
            // Only one detail table is used; the second to fourth detail table names are left as
            // empty strings.
            MvarItemKeySub = "OA_NewSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "OA_NewMain";
            MvarReportTitle = "企业新闻";
            // Both the bill type and the sub type are set to the same code.
            BillType = "4514";
            HBillSubType = "4514";
        }
        ~ClsOA_New()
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
        public override  bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DS;
                DataSet DS2;
                //获取主表内容
                DS = oCn.RunProcReturn("Select * from OA_NewMain Where HInterID=" + lngBillKey.ToString(), "OA_NewMain");
                if (DS.Tables[0].Rows.Count == 0)
                {
                    // With no header row, the method returns before the detail query, so omodel
                    // and DetailColl keep whatever the previous load left in them.
                    sReturn = "单据未找到！";
                    return false;
                }
                // The existing omodel instance is updated in place rather than replaced.
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                // Only HDate goes through ClsPub.isDate; the audit dates below are kept as trimmed
                // strings.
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
                // The news body and description go through ClsPub.isStrNull rather than
                // ToString().Trim().
                omodel.HContext = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HContext"]);
                omodel.HDescription = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDescription"]);
                //获取明细内容
                DS2 = oCn.RunProcReturn("Select * from OA_NewSub Where HInterID=" + lngBillKey.ToString(), "OA_NewSub");
                // Cleared so that the lines of a previously shown bill do not remain.
                DetailColl.Clear();
                for (int i = 0; i < DS2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsOA_NewSub oModel = new Model.ClsOA_NewSub();
                    oModel.HInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HInterID"]);
                    oModel.HEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEntryID"]);
                    oModel.HSourceInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceInterID"]);
                    oModel.HSourceEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModel.HSourceBillType = DS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModel.HSourceBillNo = DS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Both the quantity and the money are converted with ClsPub.isDoule.
                    oModel.HRelationQty = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationQty"]);
                    oModel.HRelationMoney = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationMoney"]);
                    oModel.HCloseMan = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HCloseMan"]);
                    oModel.HCloseType = ClsPub.isBool(DS2.Tables[0].Rows[i]["HCloseType"]);
                    oModel.HEntryCloseDate = ClsPub.isDate(DS2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModel.HRemark = DS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    DetailColl.Add(oModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                    // Both sReturn and the exception reach the caller; this path never returns
                    // false.
                    throw ex;
            }
        }
	}


}
