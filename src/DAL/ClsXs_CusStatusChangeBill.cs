/*
 * Loads a customer status change bill (bill type 1409) from the database into memory: its header
 * row into omodel and its detail rows into DetailColl. ShowBill reads Xs_CusStatusChangeBillMain
 * first and returns false if the key is missing, so detail rows are only read for an existing
 * header. Both queries select by the same HInterID, which links each detail row to its header. All
 * reads go through the inherited oCn connection, with values converted by the ClsPub helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using SQLHelper;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Bill class for customer status changes, filling in the inherited table names and bill type.
    /// </summary>
    public class ClsXs_CusStatusChangeBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Header values of the loaded bill, overwritten by each successful ShowBill call.
        /// </summary>
        public Model.ClsXs_CusStatusChangeBillMain omodel = new Model.ClsXs_CusStatusChangeBillMain();
        /// <summary>
        /// Detail rows of the loaded bill; ShowBill clears it and refills it from
        /// Xs_CusStatusChangeBillSub.
        /// </summary>
        public List<Model.ClsXs_CusStatusChangeBillSub> DetailColl = new List<Model.ClsXs_CusStatusChangeBillSub>();
        /// <summary>
        /// Sets the inherited main and detail table names, the report title and the bill type code
        /// "1409".
        /// </summary>
        public ClsXs_CusStatusChangeBill()
        {
            MvarItemKeySub = "Xs_CusStatusChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_CusStatusChangeBillMain";
            MvarReportTitle="客户状态变更单";
            BillType = "1409";
        }
        ~ClsXs_CusStatusChangeBill()
        {
            DetailColl = null;

        }
        #region  显示单据头+分录
        /// <summary>
        /// Reads the header for lngBillKey and then all of its detail rows; returns false with a
        /// message when the header is missing, true after both are loaded.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref  string sReturn)
        {
            try
            {
                DataSet ods = oCn.RunProcReturn("Select * from Xs_CusStatusChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_CusStatusChangeBillMain");
                // With no header row the method leaves omodel and DetailColl untouched and skips
                // the detail query.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Copies header columns from the first row; workflow IDs such as HCheckFlowID are
                // read as long and HBillStatus as int.
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is converted to a bool by ClsPub.isBool, both here and for each
                // detail row.
                omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HOldStatus = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HOldStatus"]);
                omodel.HCusID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
                omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HNewStatus = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HNewStatus"]);
                omodel.HReason = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HReason"]);

                // Detail rows share the header's HInterID, so the same key selects all entries of
                // this bill.
                DataSet ods2 = oCn.RunProcReturn("Select * from Xs_CusStatusChangeBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_CusStatusChangeBillSub");
                // Clearing first keeps rows from an earlier load from mixing with this bill's
                // entries.
                DetailColl.Clear();
                // Each detail row becomes a new object appended in the order the query returns
                // them; zero rows leaves DetailColl empty and still returns true.
                for (int i=0;i<ods2.Tables[0].Rows.Count;i++)
                {
                    Model.ClsXs_CusStatusChangeBillSub rsub = new Model.ClsXs_CusStatusChangeBillSub();
					rsub.HInterID=ClsPub.isLong(ods2.Tables[0].Rows[i]["HInterID"]);
					rsub.HEntryID=ClsPub.isLong(ods2.Tables[0].Rows[i]["HEntryID"]);
					rsub.HSourceInterID=ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceInterID"]);
					rsub.HSourceEntryID=ClsPub.isLong(ods2.Tables[0].Rows[i]["HSourceEntryID"]);
					rsub.HSourceBillType=ods2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
					rsub.HSourceBillNo=ods2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
					rsub.HRelationQty=ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationQty"]);
					rsub.HRelationMoney=ClsPub.isDoule(ods2.Tables[0].Rows[i]["HRelationMoney"]);
					rsub.HCloseMan=ClsPub.isStrNull(ods2.Tables[0].Rows[i]["HCloseMan"]);
					rsub.HCloseType=ClsPub.isBool(ods2.Tables[0].Rows[i]["HCloseType"]);
					rsub.HEntryCloseDate=ClsPub.isDate(ods2.Tables[0].Rows[i]["HEntryCloseDate"]);
					rsub.HRemark=ods2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
					DetailColl.Add(rsub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception oerr)
            {
                // Passes the error text back and rethrows; omodel may already hold some header
                // fields from this call.
                sReturn = oerr.Message;
                throw oerr;

            }
        }
        #endregion
    }
}
