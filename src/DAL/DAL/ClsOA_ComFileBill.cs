/*
 * Loads one company-file bill: the header row from OA_ComFileBillMain goes into omodel and its
 * detail lines from OA_ComFileBillSub go into DetailColl, both matched on HInterID. ShowBill
 * reports its outcome through sReturn as well as its return value. A missing header sets a
 * not-found message and returns false, and success sets a success message. Any exception puts its
 * message in sReturn before being rethrown. The constructor sets the table keys, report title and
 * bill type codes held in inherited fields.
 */
using DBUtility;
using Model;
using Pub_Class;
using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    public class ClsOA_ComFileBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Detail lines of the bill last loaded by ShowBill. They are cleared and refilled each
        /// time a header is found.
        /// </summary>
        public List<ClsOA_ComFileBillSub> DetailColl = new List<ClsOA_ComFileBillSub>();
        public ClsOA_ComFileBillMain omodel = new ClsOA_ComFileBillMain();

        public ClsOA_ComFileBill()
        {
            // Only one detail table is used; the other three sub-table keys are left empty.
            this.MvarItemKeySub = "OA_ComFileBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "OA_ComFileBillMain";
            this.MvarReportTitle = "公司文件";
            this.BillType = "4507";
            this.HBillSubType = "4507";
        }

        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsOA_ComFileBill()
        {
            this.DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The bill key goes into the query as its decimal text. The table names are
                // written out here rather than read from MvarItemKey and MvarItemKeySub.
                DataSet set = this.oCn.RunProcReturn("Select * from OA_ComFileBillMain Where HInterID=" + lngBillKey.ToString(), "OA_ComFileBillMain");
                if (set.Tables[0].Rows.Count == 0)
                {
                    // When the header is missing, DetailColl and omodel are left as they were.
                    sReturn = "单据未找到！";
                    return false;
                }
                // omodel is not recreated, so each field below is overwritten in place; any model
                // field not assigned here keeps its value from an earlier bill. Numeric, date and
                // flag columns go through ClsPub converters, while most text columns use
                // ToString().Trim(), which turns DBNull into an empty string.
                this.omodel.HYear = ClsPub.isLong(set.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(set.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(set.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(set.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(set.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(set.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = set.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(set.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(set.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(set.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(set.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = set.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = set.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = set.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = set.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = set.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = set.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = set.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = set.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = set.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = set.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = set.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(set.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = set.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = set.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HSendMan = ClsPub.isLong(set.Tables[0].Rows[0]["HSendMan"]);
                this.omodel.HDeptID = ClsPub.isLong(set.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HWord = ClsPub.isStrNull(set.Tables[0].Rows[0]["HWord"]);
                this.omodel.HMark = ClsPub.isStrNull(set.Tables[0].Rows[0]["HMark"]);
                this.omodel.HContext = ClsPub.isStrNull(set.Tables[0].Rows[0]["HContext"]);
                this.omodel.HReceiveMan = ClsPub.isStrNull(set.Tables[0].Rows[0]["HReceiveMan"]);
                this.omodel.HLevel = ClsPub.isStrNull(set.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HDescription = ClsPub.isStrNull(set.Tables[0].Rows[0]["HDescription"]);
                // Detail rows are read only after the header was found. A bill with no detail rows
                // ends with an empty DetailColl.
                DataSet set2 = this.oCn.RunProcReturn("Select * from OA_ComFileBillSub Where HInterID=" + lngBillKey.ToString(), "OA_ComFileBillSub");
                // Clearing first keeps repeated ShowBill calls from piling up lines from several
                // bills.
                this.DetailColl.Clear();
                // Lines are added in the order the query returns them. The query has no ORDER BY,
                // so HEntryID order is not guaranteed.
                for (int i = 0; i < set2.Tables[0].Rows.Count; i++)
                {
                    ClsOA_ComFileBillSub item = new ClsOA_ComFileBillSub();
                    item.HInterID = ClsPub.isLong(set2.Tables[0].Rows[i]["HInterID"]);
                    item.HEntryID = ClsPub.isLong(set2.Tables[0].Rows[i]["HEntryID"]);
                    item.HSourceInterID = ClsPub.isLong(set2.Tables[0].Rows[i]["HSourceInterID"]);
                    item.HSourceEntryID = ClsPub.isLong(set2.Tables[0].Rows[i]["HSourceEntryID"]);
                    item.HSourceBillType = set2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    item.HSourceBillNo = set2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    item.HRelationQty = ClsPub.isDoule(set2.Tables[0].Rows[i]["HRelationQty"]);
                    item.HRelationMoney = ClsPub.isDoule(set2.Tables[0].Rows[i]["HRelationMoney"]);
                    item.HCloseMan = ClsPub.isStrNull(set2.Tables[0].Rows[i]["HCloseMan"]);
                    item.HCloseType = ClsPub.isBool(set2.Tables[0].Rows[i]["HCloseType"]);
                    item.HEntryCloseDate = ClsPub.isDate(set2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    item.HRemark = set2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Each line reads HReceiveMan as a number, while the header reads its
                    // HReceiveMan as a string.
                    item.HReceiveMan = ClsPub.isLong(set2.Tables[0].Rows[i]["HReceiveMan"]);
                    item.HReadFlag = ClsPub.isBool(set2.Tables[0].Rows[i]["HReadFlag"]);
                    this.DetailColl.Add(item);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exception)
            {
                // The message is set before rethrowing, so a caller that catches the exception can
                // still read sReturn. At this point omodel and DetailColl may be partly updated.
                sReturn = exception.Message;
                throw exception;
            }
        }
    }
}
