/*
 * Reads one sales special invoice from the database: the header row of Xs_InvoiceBillMain goes
 * into omodel and every Xs_InvoiceBillSub row with the same HInterID becomes an entry in
 * DetailColl. The constructor sets the inherited view names, which are specific to this invoice
 * kind, along with the shared invoice table names, the report title and bill type 1406. ShowBill
 * must succeed before omodel or DetailColl describe the requested bill. On a miss it returns false
 * without touching either, and on an error it reports the message and rethrows.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsXs_InvoiceSpecBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Holds the header of the last bill ShowBill found; a not-found call leaves the earlier
        /// contents in place.
        /// </summary>
        public ClsXs_InvoiceSpecBillMain omodel = new ClsXs_InvoiceSpecBillMain();

        /// <summary>
        /// One entry per Xs_InvoiceBillSub row of the loaded bill, rebuilt on each successful
        /// lookup, in the order the query returns them.
        /// </summary>
        public List<ClsXs_InvoiceSpecBillSub> DetailColl = new List<ClsXs_InvoiceSpecBillSub>();

        public ClsXs_InvoiceSpecBill()
        {
            this.MvarItemKeyForWeb = "h_v_Xs_InvoiceSpecBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_Xs_InvoiceSpecBillSub_ForWeb";
            // The main and sub table keys name the Xs_InvoiceBill tables, the same ones ShowBill
            // queries, while the web view keys carry the InvoiceSpec name.
            this.MvarItemKeySub = "Xs_InvoiceBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Xs_InvoiceBillMain";

            this.MvarReportTitle = "销售专用发票";

            // Bill type and sub-type are set to 1406 here; the values loaded by ShowBill come from
            // the row itself and are not checked against these.
            base.BillType = "1406";
            this.HBillSubType = "1406";
        }

        ~ClsXs_InvoiceSpecBill()
        {
            DetailColl = null;
        }

        #region 显示单据
        /// <summary>
        /// Returns true once header and details are loaded. It returns false with a message when no
        /// header row has that HInterID, and otherwise reports any exception through sReturn and
        /// rethrows it.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // For lngBillKey 88 the header query is "Select * from Xs_InvoiceBillMain Where
            // HInterID=88"; the detail query uses the same key against Xs_InvoiceBillSub.
            try
            {
                //单据
                System.Data.DataSet objDs = oCn.RunProcReturn("Select * from Xs_InvoiceBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_InvoiceBillMain");

                // The early return also skips the detail load, so DetailColl still lists the
                // previous bill's lines after a miss.
                if (objDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first returned row is used. Text fields trimmed with ToString() become
                // empty strings for database nulls, and the other fields rely on the ClsPub
                // converters.
                omodel.HYear = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(objDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = objDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(objDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = objDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = objDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = objDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = objDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = objDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = objDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = objDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = objDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = objDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = objDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = objDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(objDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = objDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = objDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Receive date is kept as text through isStrNull, unlike HDate, which goes through
                // isDate.
                omodel.HSSID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HSSID"]);
                omodel.HReceiveDate = Pub_Class.ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HReceiveDate"]);
                omodel.HCusID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCusID"]);
                omodel.HCurID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCurID"]);
                // The exchange rate is read as single while the check and remaining money fields
                // below are double; each helper's type has to match the model property it is
                // assigned to.
                omodel.HExRate = Pub_Class.ClsPub.isSingle(objDs.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HInnerBillNo"]);
                // The red or blue flag is read as a boolean through isBool.
                omodel.HRedBlueFlag = Pub_Class.ClsPub.isBool(objDs.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HCheckMoney = Pub_Class.ClsPub.isDoule(objDs.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor = Pub_Class.ClsPub.isDoule(objDs.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney = Pub_Class.ClsPub.isDoule(objDs.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckStatus"]);
                omodel.HSellSID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HSellSID"]);
                // Hook man and hook date are stored as text, the same way as the receive date.
                omodel.HHookMan = Pub_Class.ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HHookMan"]);
                omodel.HHookDate = Pub_Class.ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HHookDate"]);

                //分录
                System.Data.DataSet objDs2 = oCn.RunProcReturn("Select * from Xs_InvoiceBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_InvoiceBillSub");

                // Clearing before the loop means a bill with no detail rows yields an empty list
                // while the method still returns true.
                DetailColl.Clear();
                for (int t = 0; t < objDs2.Tables[0].Rows.Count; t++)
                {
                    ClsXs_InvoiceSpecBillSub obj = new ClsXs_InvoiceSpecBillSub();
                    obj.HInterID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HInterID"]);
                    obj.HEntryID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HEntryID"]);
                    obj.HSourceInterID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HSourceInterID"]);
                    obj.HSourceEntryID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HSourceEntryID"]);
                    obj.HSourceBillType = objDs2.Tables[0].Rows[t]["HSourceBillType"].ToString().Trim();
                    obj.HSourceBillNo = objDs2.Tables[0].Rows[t]["HSourceBillNo"].ToString().Trim();
                    obj.HRelationQty = Pub_Class.ClsPub.isDoule(objDs2.Tables[0].Rows[t]["HRelationQty"]);
                    obj.HRelationMoney = Pub_Class.ClsPub.isDoule(objDs2.Tables[0].Rows[t]["HRelationMoney"]);
                    obj.HCloseMan = Pub_Class.ClsPub.isStrNull(objDs2.Tables[0].Rows[t]["HCloseMan"]);
                    obj.HCloseType = Pub_Class.ClsPub.isBool(objDs2.Tables[0].Rows[t]["HCloseType"]);
                    obj.HEntryCloseDate = Pub_Class.ClsPub.isDate(objDs2.Tables[0].Rows[t]["HEntryCloseDate"]);
                    obj.HRemark = objDs2.Tables[0].Rows[t]["HRemark"].ToString().Trim();
                    obj.HMaterID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HMaterID"]);
                    obj.HUnitID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HUnitID"]);
                    // Quantity, price, money, tax money and line total are doubles, while the tax
                    // rate is single.
                    obj.HQty = Pub_Class.ClsPub.isDoule(objDs2.Tables[0].Rows[t]["HQty"]);
                    obj.HPrice = Pub_Class.ClsPub.isDoule(objDs2.Tables[0].Rows[t]["HPrice"]);
                    obj.HMoney = Pub_Class.ClsPub.isDoule(objDs2.Tables[0].Rows[t]["HMoney"]);
                    obj.HTaxRate = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HTaxRate"]);
                    obj.HTaxMoney = Pub_Class.ClsPub.isDoule(objDs2.Tables[0].Rows[t]["HTaxMoney"]);
                    obj.HlineTotal = Pub_Class.ClsPub.isDoule(objDs2.Tables[0].Rows[t]["HlineTotal"]);
                    // Each line can point back to both a purchase order and a sales order entry,
                    // each stored as an internal ID, entry ID and bill number.
                    obj.HPOOrderInterID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HPOOrderInterID"]);
                    obj.HPOOrderEntryID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HPOOrderEntryID"]);
                    obj.HPOOrderBillNo = Pub_Class.ClsPub.isStrNull(objDs2.Tables[0].Rows[t]["HPOOrderBillNo"]);
                    obj.HSeOrderInterID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HSeOrderInterID"]);
                    obj.HSeOrderEntryID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HSeOrderEntryID"]);
                    obj.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(objDs2.Tables[0].Rows[t]["HSeOrderBillNo"]);
                    // From here on, tax prices, discount rate and the BB line total and money are
                    // read as single-precision, unlike HMoney and HlineTotal above. Changing one
                    // of these helpers requires the model property type to match.
                    obj.HTaxPrice = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HTaxPrice"]);
                    obj.HDiscountRate = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HDiscountRate"]);
                    obj.HRelTaxPrice = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HRelTaxPrice"]);
                    obj.HlineTotalBB = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HlineTotalBB"]);
                    obj.HMoneyBB = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HMoneyBB"]);
                    obj.HSeOrderTaxPrice = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HSeOrderTaxPrice"]);
                    DetailColl.Add(obj);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // Assigning the ref parameter before rethrowing lets the caller read the error
                // text from its own variable in its catch block.
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
    }
}
