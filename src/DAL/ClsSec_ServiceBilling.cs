/*
 * Loads one service billing document from its header table Sec_ServiceBillingMain and its entry
 * table Sec_ServiceBillingSub. ShowBill reads the header row with the given HInterID into omodel.
 * It then replaces DetailColl with one ClsSec_ServiceBillingSub for each entry row that has the
 * same HInterID. The constructor sets the table names, the title, and the same code for BillType
 * and HBillSubType in base-class fields.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using System.Collections.Generic;
namespace DAL
{
    public class ClsSec_ServiceBilling : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last loaded bill, overwritten field by field by ShowBill.
        /// </summary>
        public Model.ClsSec_ServiceBillingMain omodel = new Model.ClsSec_ServiceBillingMain();
        /// <summary>
        /// Entry rows of the last loaded bill, in the order the query returns them.
        /// </summary>
        public List<ClsSec_ServiceBillingSub> DetailColl = new List<ClsSec_ServiceBillingSub>();

        /// <summary>
        /// 无参构造 客户开票单
        /// </summary>
        public ClsSec_ServiceBilling()
        {
            // Only the first sub-table key is given a table name; the other three are blank.
            MvarItemKeySub = "Sec_ServiceBillingSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sec_ServiceBillingMain";
            MvarReportTitle = "服务开票";
            BillType = "3006";
            HBillSubType = "3006";
        }

        /// <summary>
        /// 释构 客户开票单
        /// </summary>
        ~ClsSec_ServiceBilling()
        {
            // Runs at garbage collection and only drops the list reference.
            DetailColl = null;
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Sec_ServiceBillingMain Where HInterID=" + lngBillKey.ToString(), "Sec_ServiceBillingMain");
                // A missing header returns false with a not-found message before omodel or
                // DetailColl is touched, so both keep the previous bill's data.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric and flag columns go through ClsPub converters on the raw cell, but most
                // date and person columns are kept as trimmed strings, so HCheckDate stays text
                // while HDate is converted.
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
                omodel.HCusID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HWorkCompID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWorkCompID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HSSID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HSumMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HSumMoneyBig = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSumMoneyBig"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRebate = ClsPub.isDoule(ds.Tables[0].Rows[0]["HRebate"]);//折扣。
                omodel.HRelMoney = ClsPub.isDoule(ds.Tables[0].Rows[0]["HRelMoney"]);
                omodel.HName = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HName"]);
                omodel.HArea = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HArea"]);
                omodel.HInvoiceNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInvoiceNo"]);
                omodel.HBilling = ClsPub.isBool(ds.Tables[0].Rows[0]["HBilling"]);
                // Entries are matched on the same HInterID as the header.
                DataSet ds1 = oCn.RunProcReturn("Select * from Sec_ServiceBillingSub Where HInterID=" + lngBillKey.ToString(), "Sec_ServiceBillingSub");
                // Cleared only after the header is read, so if the entry query throws, omodel
                // already holds the new header while DetailColl still holds the old entries.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    var model = new Model.ClsSec_ServiceBillingSub();
                    model.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    model.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    model.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    model.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    model.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    model.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    model.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    model.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    model.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    model.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    // Converted with isDate, unlike the header's HCloseDate, which stays text.
                    model.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    model.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    model.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    model.HUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HUnitID"]);
                    model.HQtyMust = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQtyMust"]);
                    model.HQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    model.HPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HPrice"]);
                    model.HMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HMoney"]);
                    model.HBarCode = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBarCode"]);
                    model.HRelMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelMoney"]);
                    model.HBatchNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBatchNo"]);
                    DetailColl.Add(model);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The caller's sReturn gets the message and the exception is rethrown, so database
                // errors reach the caller as a throw rather than a false result.
                sReturn = e.Message;
                throw (e);
            }
        }
    }
}
