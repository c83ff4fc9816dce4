/*
 * Loads one inquiry bill from Sup_AskPriceBillMain and its two line tables, Sup_AskPriceBillSub
 * and Sup_AskPriceBillSub_Sup, through the inherited oCn connection. ShowBill fills omodel from
 * the header row, then clears and refills DetailColl with material lines and DetailEmpColl with
 * supplier lines, all keyed by the same HInterID. The constructor sets the table names, the web
 * view names, BillType and HBillSubType for the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model;
using Pub_Class;
namespace DAL
{
    public class ClsSup_AskPriceBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 单据
        /// </summary>
        public ClsSup_AskPriceBillMain omodel = new ClsSup_AskPriceBillMain();
        /// <summary>
        /// 单据
        /// </summary>
        public System.Collections.Generic.List<ClsSup_AskPriceBillSub> DetailColl = new System.Collections.Generic.List<ClsSup_AskPriceBillSub>();

        /// <summary>
        /// 单据
        /// </summary>
        public System.Collections.Generic.List<ClsSup_AskPriceBillSub_Sup> DetailEmpColl = new System.Collections.Generic.List<ClsSup_AskPriceBillSub_Sup>();
        /// <summary>
        /// 新建一个询价单实例,用于对其进行初始化
        /// </summary>
        public ClsSup_AskPriceBill()
        {
            // Names of the web views for the header and lines, set next to the table names for the
            // header and both line tables.
            MvarItemKeyForWeb = "h_v_Sup_AskPriceBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Sup_AskPriceBillSub_ForWeb";
            MvarItemKeySub = "Sup_AskPriceBillSub";
            MvarItemKeySub2 = "Sup_AskPriceBillSub_Sup";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sup_AskPriceBillMain";
            MvarReportTitle = "询价单";
            // Both type codes get the same value, 1506.
            BillType = "1506";
            HBillSubType = "1506";

        }
        /// <summary>
        /// 释放资源
        /// </summary>
        ~ClsSup_AskPriceBill()
        {
            // The finalizer only drops DetailColl; DetailEmpColl and omodel are not touched.
            DetailColl = null;
        }
        /// <summary>
        /// 显示一张单据的
        /// </summary>
        /// <param name="lngBillKey">要显示的单据的ID</param>
        /// <returns>是否显示成功</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // All three queries use lngBillKey as HInterID, so the header and both line sets
                // belong to the same bill.
                DataSet ds = oCn.RunProcReturn("Select * from Sup_AskPriceBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_AskPriceBillMain");
                // With no header row, false is returned before either collection is cleared, so
                // earlier lines stay in place.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                // Numeric, boolean and date columns go through the ClsPub converters, while
                // several text columns are read with ToString().Trim().
                this.omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are kept as trimmed text,
                // not as dates.
                this.omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                this.omodel.HProcType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HProcType"]);
                this.omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HBeginDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBeginDate"]);
                this.omodel.HEndDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HEndDate"]);
                this.omodel.HPayConditionID = ClsPub.isLong(ds.Tables[0].Rows[0]["HPayConditionID"]);
                this.omodel.HCurID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);

                DataSet ds1 = oCn.RunProcReturn("Select * from Sup_AskPriceBillSub Where HInterID=" + lngBillKey.ToString(), "Sup_AskPriceBillSub");
                // Cleared before filling, so a second ShowBill replaces the lines rather than
                // appending to them.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSup_AskPriceBillSub oSub = new Model.ClsSup_AskPriceBillSub();
                    oSub.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSub.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    oSub.HUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HUnitID"]);
                    oSub.HQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    // The line date is kept as text through isStrNull, while HEntryCloseDate above
                    // goes through isDate.
                    oSub.HDate = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HDate"]);
                    oSub.HBagType = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBagType"]);
                    oSub.HCarryType = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCarryType"]);
                    oSub.HAddress = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HAddress"]);
                    DetailColl.Add(oSub);

                }



                DataSet ds2 = new DataSet();
                ds2 = oCn.RunProcReturn("Select * from Sup_AskPriceBillSub_Sup Where HInterID=" + lngBillKey.ToString(), "Sup_AskPriceBillMain");
                // Follows the same clear-then-fill order as DetailColl.
                DetailEmpColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSup_AskPriceBillSub_Sup oSub2 = new Model.ClsSup_AskPriceBillSub_Sup();
                    oSub2.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    oSub2.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    oSub2.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub2.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub2.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub2.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub2.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    oSub2.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub2.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    oSub2.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    oSub2.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub2.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // Each supplier line pairs a supplier HSupID with a material HMaterID.
                    oSub2.HSupID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSupID"]);
                    oSub2.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    oSub2.HFlag = ClsPub.isBool(ds2.Tables[0].Rows[i]["HFlag"]);
                    DetailEmpColl.Add(oSub2);




                }
                // Reached only after all three queries and both fills succeed.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception e)
            {
                // Any failure stores the message and rethrows, so the caller sees the exception;
                // the collections may then be only partly filled.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
