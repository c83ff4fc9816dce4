/*
 * Loads a wage settlement bill of type 2206 from Pay_OtherBalBillMain and Pay_OtherBalBillSub into
 * the header model omodel and the detail list DetailColl. The constructor stores the table names,
 * report title and bill type codes in inherited fields. ShowBill reads the header by HInterID,
 * then all detail rows with the same HInterID. Both results stay on the instance until the next
 * call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;
   
namespace DAL
{
    /// <summary>
    /// 类型:工资[工资结算单（其他）业务]
    /// 说明:该类主要用于对应用层产生对工资结算单据的操作,及数据库操作
    /// </summary>
    public class ClsPay_OtherBalBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the bill last loaded by ShowBill. It is reused and overwritten on each
        /// successful load.
        /// </summary>
        public ClsPay_OtherBalBillMain omodel = new ClsPay_OtherBalBillMain();
        /// <summary>
        /// Detail rows of the last loaded bill. ShowBill clears the list before refilling it, so it
        /// never mixes two bills.
        /// </summary>
        public List<Model.ClsPay_OtherBalBillSub> DetailColl = new List<ClsPay_OtherBalBillSub>();

        /// <summary>
        /// The main and sub names match the two tables that ShowBill queries.
        /// </summary>
        public ClsPay_OtherBalBill()
        {
            MvarItemKeySub = "Pay_OtherBalBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_OtherBalBillMain";
            MvarReportTitle = "工资结算单（其他）";
            BillType = "2206";
            HBillSubType = "2206";
        }
        ~ClsPay_OtherBalBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示单据数据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long concatenated into the SQL, so the text holds only digits and
                // possibly a minus sign.
                DataSet ds = oCn.RunProcReturn("Select * from Pay_OtherBalBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_OtherBalBillMain");
                // With no header row, the method returns false, and omodel and DetailColl keep
                // whatever an earlier call loaded.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned header row is read; any further rows are ignored.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                // These ToString().Trim() columns come back as an empty string for DBNull. The
                // date-like columns here stay as text instead of being converted.
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                // HPayType is read as a long, like the ID columns, not as text.
                omodel.HPayType = ClsPub.isLong(ds.Tables[0].Rows[0]["HPayType"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                // Details are loaded only after the header is found. A header with no detail rows
                // still returns true with an empty DetailColl.
                DataSet ds2 = oCn.RunProcReturn("Select * from Pay_OtherBalBillSub Where HInterID=" + lngBillKey.ToString(), "Pay_OtherBalBillSub");
                // Clearing first drops the rows of any bill shown earlier on this instance.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsPay_OtherBalBillSub omodelpSub1 = new ClsPay_OtherBalBillSub();
                    omodelpSub1.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    omodelpSub1.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    omodelpSub1.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelpSub1.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelpSub1.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelpSub1.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelpSub1.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    omodelpSub1.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelpSub1.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    omodelpSub1.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    omodelpSub1.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelpSub1.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelpSub1.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    omodelpSub1.HProcID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcID"]);
                    // Each detail row carries its own HEmpID, read separately from the header's
                    // HEmpID.
                    omodelpSub1.HEmpID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEmpID"]);
                    omodelpSub1.HTimes = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HTimes"]);
                    omodelpSub1.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    omodelpSub1.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    omodelpSub1.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                    // The HICMO, HProcReport and HProcPlan link IDs and bill numbers are copied as
                    // stored; nothing here looks them up.
                    omodelpSub1.HICMOInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HICMOInterID"]);
                    omodelpSub1.HICMOBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HICMOBillNo"]);
                    omodelpSub1.HProcReportInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcReportInterID"]);
                    omodelpSub1.HProcReportEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcReportEntryID"]);
                    omodelpSub1.HProcReportBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HProcReportBillNo"]);
                    omodelpSub1.HProcPlanInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcPlanInterID"]);
                    omodelpSub1.HProcPlanEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    omodelpSub1.HProcPlanBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    DetailColl.Add(omodelpSub1);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception E)
            {
                // Sets the message, then rethrows, so the caller still receives the exception.
                sReturn = E.Message;
                throw E;
            }
        }

    }
}
