/*
 * Loads one bill from two tables: the header row from Cg_POInStockBillMain and its detail rows
 * from Cg_POInStockBillSub, both matched on HInterID. The data goes into a header model and a list
 * of row models. The constructor fills the table names, web view names and bill type codes held by
 * the ClsXt_BaseBill base class. ShowBill then reads through the inherited oCn connection. Callers
 * should read omodel and DetailColl only after ShowBill returns true. Each call overwrites both,
 * and clears DetailColl first so rows from an earlier bill do not remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLHelper;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsCg_POInStockBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that ShowBill fills in place. The same instance is reused, so any field
        /// ShowBill does not assign keeps its earlier value.
        /// </summary>
        public Model.ClsCg_POInStockBillMain omodel = new Model.ClsCg_POInStockBillMain();
        /// <summary>
        /// One entry per row of Cg_POInStockBillSub for the loaded bill. Entries follow the order
        /// the query returns, because the select has no ORDER BY.
        /// </summary>
        public List<Model.ClsCg_POInStockBillSub> DetailColl = new List<Model.ClsCg_POInStockBillSub>();
        public ClsCg_POInStockBill()
            : base()
        {
            // View names used for web listing of the header and the detail rows.
            this.MvarItemKeyForWeb = "h_v_Cg_POInStockBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_Cg_POInStockBillSub_ForWeb";
            this.MvarItemKeySub = "Cg_POInStockBillSub";
            // Empty names mean this bill has only one detail table.
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";

            MvarItemKey = "Cg_POInStockBillMain";
            MvarReportTitle = "收料通知单";
            // The bill type and the sub type carry the same code.
            BillType = "1103";
            HBillSubType = "1103";
        }

        ~ClsCg_POInStockBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Returns false with a message when no header row has this key, and true once the header
        /// and all detail rows are loaded. On any exception the message is put in sReturn and the
        /// exception is rethrown, so the caller gets both.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is appended as the text of an Int64, so it can only ever be digits and
                // an optional minus sign.
                DataSet oDs = oCn.RunProcReturn("Select * from Cg_POInStockBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_POInStockBillMain");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first returned row is used. Typed columns go through the ClsPub
                // converters. Plain text columns use ToString().Trim(), which turns a DBNull into
                // an empty string.
                this.omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);

                this.omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(oDs.Tables[0].Rows[0]["HBillStatus"]);
                
                this.omodel.HCheckItemNowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckFlowID"]);                
                this.omodel.HRemark = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are kept as trimmed
                // strings, unlike HDate, which goes through isDate.
                this.omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType becomes a bool through isBool.
                this.omodel.HCloseType = ClsPub.isBool(oDs.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HAddress = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HAddress"]);
                this.omodel.HSupID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSupID"]);
                this.omodel.HCurID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCurID"]);
                this.omodel.HWHID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HWHID"]);
                // The exchange rate is held as a single-precision value.
                this.omodel.HExRate = ClsPub.isSingle(oDs.Tables[0].Rows[0]["HExRate"]);
                this.omodel.HEmpID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HMangerID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HMangerID"]);
                this.omodel.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HInnerBillNo"]);
                
                //显示子表
                DataSet oDsS = oCn.RunProcReturn("Select * from Cg_POInStockBillSub Where HInterID=" + lngBillKey.ToString(), "Cg_POInStockBillSub");
                // Clearing is needed because DetailColl is a shared field that still holds the
                // last bill's rows.
                DetailColl.Clear();
                // If the bill has no detail rows, DetailColl stays empty and the method still
                // reports success.
                for (int j = 0; j < oDsS.Tables[0].Rows.Count; j++)
                {
                    Model.ClsCg_POInStockBillSub omodelS = new Model.ClsCg_POInStockBillSub();

                    omodelS.HInterID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["HInterID"]);
                    omodelS.HEntryID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["HEntryID"]);
                    omodelS.HSourceInterID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["HSourceInterID"]);
                    omodelS.HSourceEntryID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["HSourceEntryID"]);
                    omodelS.HSourceBillType = oDsS.Tables[0].Rows[j]["HSourceBillType"].ToString().Trim();
                    omodelS.HSourceBillNo = oDsS.Tables[0].Rows[j]["HSourceBillNo"].ToString().Trim();
                    // Quantities and amounts are converted to double through isDoule.
                    omodelS.HRelationQty = ClsPub.isDoule(oDsS.Tables[0].Rows[j]["HRelationQty"]);
                    omodelS.HRelationMoney = ClsPub.isDoule(oDsS.Tables[0].Rows[j]["HRelationMoney"]);
                    omodelS.HCloseMan = ClsPub.isStrNull(oDsS.Tables[0].Rows[j]["HCloseMan"]);
                    omodelS.HCloseType = ClsPub.isBool(oDsS.Tables[0].Rows[j]["HCloseType"]);
                    // The row close date goes through isDate, while the header keeps its close
                    // date as text.
                    omodelS.HEntryCloseDate = ClsPub.isDate(oDsS.Tables[0].Rows[j]["HEntryCloseDate"]);
                    omodelS.HRemark = oDsS.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                    omodelS.HMaterID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["HMaterID"]);
                    omodelS.HUnitID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["HUnitID"]);
                    omodelS.HQty = ClsPub.isDoule(oDsS.Tables[0].Rows[j]["HQty"]);
                    omodelS.HPassQty = ClsPub.isDoule(oDsS.Tables[0].Rows[j]["HPassQty"]);
                    omodelS.HBadQty = ClsPub.isDoule(oDsS.Tables[0].Rows[j]["HBadQty"]);
                    omodelS.HCheckQty = ClsPub.isDoule(oDsS.Tables[0].Rows[j]["HCheckQty"]);
                    omodelS.HPrice = ClsPub.isDoule(oDsS.Tables[0].Rows[j]["HPrice"]);
                    omodelS.HMoney = ClsPub.isDoule(oDsS.Tables[0].Rows[j]["HMoney"]);                    
                    omodelS.HWHID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["HWHID"]);
                    // These three fields carry the purchase order row this line refers to,
                    // separate from the generic HSource fields above.
                    omodelS.HPOOrderInterID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["HPOOrderInterID"]);
                    omodelS.HPOOrderEntryID = ClsPub.isLong(oDsS.Tables[0].Rows[j]["HPOOrderEntryID"]);
                    omodelS.HPOOrderBillNo = ClsPub.isStrNull(oDsS.Tables[0].Rows[j]["HPOOrderBillNo"]);

                    this.DetailColl.Add(omodelS);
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




    }
}
