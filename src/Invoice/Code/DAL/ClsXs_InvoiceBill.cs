/*
 * Loads one sales invoice from the database into memory. The header row fills the single omodel
 * object and the detail rows fill DetailColl; callers read both public fields after ShowBill
 * returns true. The constructor supplies the table names, web view names and the 1404 type codes
 * that the inherited bill class works with. Each successful ShowBill call overwrites the header
 * fields and rebuilds the detail list. A failure leaves the previous contents in place, reports
 * the message through sReturn and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Pub_Class;
using Model ;

namespace DAL
{
    /// <summary>
    /// Invoice-specific subclass of the shared bill base. It adds no save logic here, only naming
    /// in the constructor and a loader that fills the two public fields.
    /// </summary>
    public class ClsXs_InvoiceBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// The same header object is reused across loads. ShowBill assigns its fields one at a time
        /// instead of creating a new object, so any property it does not assign keeps its earlier
        /// value.
        /// </summary>
        public Model.ClsXs_InvoiceBillMain omodel = new Model.ClsXs_InvoiceBillMain();
        /// <summary>
        /// Detail lines in the order the detail query returns them. The list is emptied and
        /// refilled on each load that finds a header row.
        /// </summary>
        public List<Model.ClsXs_InvoiceBillSub> DetailColl = new List<Model.ClsXs_InvoiceBillSub>();
        #region "构造函数"
        /// <summary>
        /// Only one detail table name is given; the second to fourth detail keys are set to empty
        /// strings. BillType and HBillSubType both carry the same code.
        /// </summary>
        public ClsXs_InvoiceBill()
        {
            MvarItemKeyForWeb = "h_v_Xs_InvoiceBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Xs_InvoiceBillSub_ForWeb";
            MvarItemKeySub = "Xs_InvoiceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_InvoiceBillMain";
            MvarReportTitle = "销售发票";
            BillType = "1404";
            HBillSubType = "1404";
        }
        #endregion
        #region "析构"
        /// <summary>
        /// This finalizer only drops the list reference, and it runs whenever garbage collection
        /// reaches the object, not at a fixed point.
        /// </summary>
        ~ClsXs_InvoiceBill()
        {
            DetailColl = null;
        }
        #endregion

        #region "显示单据"
        /// <summary>
        /// Reads the header and then the details by the same HInterID. It returns false with a
        /// not-found message when no header row exists. Any exception from the query or the
        /// conversions is written to sReturn and then rethrown, so the caller must catch it as well
        /// as check the return value.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet mobjData;
                //主表
                mobjData = oCn.RunProcReturn("Select * from Xs_InvoiceBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_InvoiceBillMain");
                // This returns before DetailColl.Clear, so after a miss both omodel and DetailColl
                // still describe whichever bill was shown last.
                if (mobjData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is read, so the code relies on HInterID matching at most one header
                // row. Numeric, boolean and date columns go through the ClsPub converters.
                omodel.HYear = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(mobjData.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(mobjData.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(mobjData.Tables[0].Rows[0]["HDate"]);
                // ToString on DBNull yields an empty string, so null text columns become "". The
                // audit dates (back, check, make, update, close, delete) are kept as trimmed text,
                // while HDate is converted to a date.
                omodel.HBillNo = mobjData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(mobjData.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = mobjData.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = mobjData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = mobjData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = mobjData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = mobjData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = mobjData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = mobjData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = mobjData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = mobjData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = mobjData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = mobjData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(mobjData.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = mobjData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = mobjData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // The fields from here on are the invoice-specific header columns. The exchange
                // rate is read as single precision, while the check and remaining money amounts
                // are read as double.
                omodel.HSSID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HSSID"]);
                omodel.HReceiveDate = ClsPub.isStrNull(mobjData.Tables[0].Rows[0]["HReceiveDate"]);
                omodel.HCusID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HCusID"]);
                omodel.HCurID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(mobjData.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(mobjData.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(mobjData.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(mobjData.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HCheckMoney = ClsPub.isDoule(mobjData.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor = ClsPub.isDoule(mobjData.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney = ClsPub.isDoule(mobjData.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HCheckStatus"]);
                omodel.HSellSID = ClsPub.isLong(mobjData.Tables[0].Rows[0]["HSellSID"]);
                omodel.HHookMan = ClsPub.isStrNull(mobjData.Tables[0].Rows[0]["HHookMan"]);
                omodel.HHookDate = ClsPub.isStrNull(mobjData.Tables[0].Rows[0]["HHookDate"]);
                //明细
                mobjData = oCn.RunProcReturn("Select * from Xs_InvoiceBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_InvoiceBillSub");
                // Clearing first keeps repeated loads from appending duplicate lines. A header
                // with no detail rows leaves an empty list.
                DetailColl.Clear();
                for (int x = 0; x < mobjData.Tables[0].Rows.Count; x++)
                {
                    // A fresh object per row keeps list entries from sharing state.
                    Model.ClsXs_InvoiceBillSub oDetail = new Model.ClsXs_InvoiceBillSub();
                    oDetail.HInterID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HSourceEntryID"]);
                    oDetail.HSourceBillType = mobjData.Tables[0].Rows[x]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = mobjData.Tables[0].Rows[x]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(mobjData.Tables[0].Rows[x]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(mobjData.Tables[0].Rows[x]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(mobjData.Tables[0].Rows[x]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(mobjData.Tables[0].Rows[x]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(mobjData.Tables[0].Rows[x]["HEntryCloseDate"]);
                    oDetail.HRemark = mobjData.Tables[0].Rows[x]["HRemark"].ToString().Trim();

                    oDetail.HMaterID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HMaterID"]);
                    oDetail.HUnitID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HUnitID"]);
                    oDetail.HQty = ClsPub.isDoule(mobjData.Tables[0].Rows[x]["HQty"]);
                    oDetail.HPrice = ClsPub.isDoule(mobjData.Tables[0].Rows[x]["HPrice"]);
                    oDetail.HMoney = ClsPub.isDoule(mobjData.Tables[0].Rows[x]["HMoney"]);
                    // Tax rate, tax prices and discount rate are read as single precision, while
                    // quantities and money amounts, including the base-currency BB totals, are
                    // read as double.
                    oDetail.HTaxRate = ClsPub.isSingle(mobjData.Tables[0].Rows[x]["HTaxRate"]);
                    oDetail.HTaxMoney = ClsPub.isDoule(mobjData.Tables[0].Rows[x]["HTaxMoney"]);
                    oDetail.HlineTotal = (ClsPub.isDoule(mobjData.Tables[0].Rows[x]["HlineTotal"]));
                    oDetail.HPOOrderInterID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HPOOrderInterID"]);
                    oDetail.HPOOrderEntryID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HPOOrderEntryID"]);
                    oDetail.HPOOrderBillNo = ClsPub.isStrNull(mobjData.Tables[0].Rows[x]["HPOOrderBillNo"]);
                    oDetail.HSeOrderInterID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HSeOrderInterID"]);
                    oDetail.HSeOrderEntryID = ClsPub.isLong(mobjData.Tables[0].Rows[x]["HSeOrderEntryID"]);
                    oDetail.HSeOrderBillNo = ClsPub.isStrNull(mobjData.Tables[0].Rows[x]["HSeOrderBillNo"]);
                    oDetail.HTaxPrice = ClsPub.isSingle(mobjData.Tables[0].Rows[x]["HTaxPrice"]);
                    oDetail.HDiscountRate = ClsPub.isSingle(mobjData.Tables[0].Rows[x]["HDiscountRate"]);
                    oDetail.HRelTaxPrice = ClsPub.isSingle(mobjData.Tables[0].Rows[x]["HRelTaxPrice"]);
                    oDetail.HlineTotalBB = ClsPub.isDoule(mobjData.Tables[0].Rows[x]["HlineTotalBB"]);
                    oDetail.HMoneyBB = ClsPub.isDoule(mobjData.Tables[0].Rows[x]["HMoneyBB"]);
                    oDetail.HSeOrderTaxPrice = ClsPub.isSingle(mobjData.Tables[0].Rows[x]["HSeOrderTaxPrice"]);
                    DetailColl.Add(oDetail);
                }
                // Reached only after the header and every detail row have loaded without an
                // exception.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is set before rethrowing, so a caller that catches the exception can
                // still read sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
    }
}
