/*
 * Loads a family-member bill, made of one header row from HR_FamilyMemberBillMain and its detail
 * rows from HR_FamilyMemberBillSub, into the shared omodel and DetailColl. Both queries run on the
 * inherited connection oCn and look up the same HInterID. The header is read first; when it is
 * missing, the method returns before any detail query runs. The detail list is cleared and rebuilt
 * in full on each successful call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
using Model;
using System.Data.SqlClient;


namespace DAL
{
    /// <summary>
    /// Table names, the web views and the bill type come from the constructor and feed the
    /// inherited base-class behaviour.
    /// </summary>
    public class ClsHR_FamilyMemberBill : DBUtility.ClsXt_BaseBill 
    {
        /// <summary>
        /// Header record that ShowBill fills.
        /// </summary>
        public Model.ClsHR_FamilyMemberBillMain omodel = new Model.ClsHR_FamilyMemberBillMain();
        /// <summary>
        /// Detail rows that ShowBill fills, one entry for each row of HR_FamilyMemberBillSub.
        /// </summary>
        public List<Model.ClsHR_FamilyMemberBillSub> DetailColl = new List<ClsHR_FamilyMemberBillSub>(); 

        /// <summary>
        /// Unlike the campaign bill, this sets both a main and a sub web view, and it sets
        /// HBillSubType equal to BillType.
        /// </summary>
        public ClsHR_FamilyMemberBill()
        {
            MvarItemKeyForWeb = "h_v_HR_FamilyMemberBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_HR_FamilyMemberBillSub_ForWeb";
            MvarItemKeySub = "HR_FamilyMemberBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "HR_FamilyMemberBillMain";
            MvarReportTitle = "家庭成员";
            BillType = "2324";
            HBillSubType = "2324";
        }

        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsHR_FamilyMemberBill()
        {
            DetailColl = null;
        }


        /// <summary>
        /// Reads the header into omodel and the details into DetailColl. It returns false with a
        /// not-found message if no header row exists; in that case DetailColl keeps its earlier
        /// contents.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet = oCn.RunProcReturn("Select * from HR_FamilyMemberBillMain Where HInterID=" + lngBillKey.ToString(), "HR_FamilyMemberBillMain");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric, boolean and date columns go through the ClsPub converters, while text
                // and audit columns use ToString().Trim(), which turns DBNull into an empty
                // string.
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool((oDataSet.Tables[0].Rows[0]["HCloseType"]));
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);

                // The detail query has no ORDER BY, so DetailColl holds the rows in whatever order
                // the database returns them.
                DataSet oDataSet1 = oCn.RunProcReturn("Select * from HR_FamilyMemberBillSub Where HInterID=" + lngBillKey.ToString(), "HR_FamilyMemberBillSub");
                // Clearing is needed so that repeated calls, for example two loads in a row, do
                // not keep rows from the previous bill.
                DetailColl.Clear();

                for (int i = 0; i < oDataSet1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsHR_FamilyMemberBillSub omodelSub = new Model.ClsHR_FamilyMemberBillSub();
                    omodelSub.HInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = oDataSet1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = oDataSet1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(oDataSet1.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(oDataSet1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(oDataSet1.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(oDataSet1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = oDataSet1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HEmpName = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HEmpName"]);
                    omodelSub.HRelation = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HRelation"]);
                    // The detail HDate is kept as a string, unlike the header HDate, which is a
                    // date.
                    omodelSub.HDate = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HDate"]);
                    omodelSub.HVisage = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HVisage"]);
                    omodelSub.HBusiness = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HBusiness"]);
                    omodelSub.HPostName = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HPostName"]);
                    omodelSub.HLinkPhone1 = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HLinkPhone1"]);
                    omodelSub.HLinkPhone2 = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HLinkPhone2"]);
                    omodelSub.HWorkComp = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HWorkComp"]);
                    omodelSub.HCompAddr = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HCompAddr"]);
                    omodelSub.HHomeAddr = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[i]["HHomeAddr"]);

                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // The message is kept in sReturn, and the exception is then rethrown to the
                // caller.
                sReturn = er.Message;
                throw er;
            }

        }
    
    }
}
