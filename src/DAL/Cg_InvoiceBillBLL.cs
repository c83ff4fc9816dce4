/*
 * Loads a single purchase invoice from the database into memory: the header row from
 * Cg_InvoiceBillMain goes into omodel, and every matching row from Cg_InvoiceBillSub goes into
 * DetailColl, both looked up by the same HInterID key. The constructor fills the base-class
 * settings (query keys, report title, bill type and subtype) that shared bill code relies on.
 * ShowBill is the only data method shown, and it reuses the same omodel and DetailColl instances
 * on every call. A failed lookup returns false with a message in sReturn. A database or conversion
 * error sets sReturn to the exception text and rethrows it.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using Model;
using System.Data.SqlClient;
using System.Data;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 采购发票 的摘要说明
    /// </summary>
    public class ClsCg_InvoiceBill : ClsXt_BaseBill
    {
        #region 本类需要定义属性
        /// <summary>
        /// Header model for the bill. It is created once per instance, and ShowBill overwrites its
        /// fields in place rather than replacing it, so any field a later load does not assign
        /// keeps its earlier value.
        /// </summary>
        public ClsCg_InvoiceBillMain omodel = new ClsCg_InvoiceBillMain();
        /// <summary>
        /// Detail lines of the loaded invoice. ShowBill clears and refills the list, so after a
        /// successful call it holds only the current bill's lines.
        /// </summary>
        public List<ClsCg_InvoiceBillSub> DetailColl = new List<ClsCg_InvoiceBillSub>();
        #endregion

        #region 架构函数
        /// <summary>
        /// Sets the base-class keys that name the main and sub tables and the web views. BillType
        /// and HBillSubType are both set to "1106" here.
        /// </summary>
        public ClsCg_InvoiceBill()
        {
            //查询为Web提供字段
            MvarItemKeyForWeb = "h_v_Cg_InvoiceBillMain_ForWeb";
            //子查询为Web提供字段
            MvarItemKeySubForWeb = "h_v_Cg_InvoiceBillSub_ForWeb";

            //作为子查询提供字段，可指定多个
            MvarItemKeySub = "Cg_InvoiceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            //作为主查询提供字段，有且只能指定一个
            MvarItemKey = "Cg_InvoiceBillMain";
            MvarReportTitle = "采购发票";
            BillType = "1106";
            HBillSubType = "1106";     //单据子类型:采购
        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsCg_InvoiceBill()
        {
            DetailColl = null;
        }
        #endregion

        #region 本类基础函数
        //显示单据
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            //得到单据集
            try
            {
                // The key is appended as a number, so lngBillKey 1001 produces "Select * from
                // Cg_InvoiceBillMain Where HInterID=1001". The result is read from table index 0.
                DataSet BillSet = oCn.RunProcReturn("Select * from Cg_InvoiceBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_InvoiceBillMain");
                // On no match this returns before anything is assigned, so omodel and DetailColl
                // still hold whatever an earlier successful call left there.
                if (BillSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is read. Each column goes through the ClsPub converter that matches
                // the model property's type: isLong, isInt, isDate, isBool, isSingle, isDoule or
                // isStrNull.
                omodel.HYear = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(BillSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(BillSet.Tables[0].Rows[0]["HBillSubType"]); ;
                omodel.HInterID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(BillSet.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() become an empty string when the value is
                // DBNull, because DBNull.ToString() returns "".
                omodel.HBillNo = BillSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(BillSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = BillSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = BillSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = BillSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = BillSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = BillSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = BillSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = BillSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = BillSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = BillSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = BillSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = BillSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(BillSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = BillSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = BillSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSSID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HSSID"]);
                omodel.HReceiveDate = ClsPub.isStrNull(BillSet.Tables[0].Rows[0]["HReceiveDate"]);
                omodel.HSupID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HCurID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HCurID"]);
                // HExRate is read through isSingle, while the money fields just below are read
                // through isDoule.
                omodel.HExRate = ClsPub.isSingle(BillSet.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(BillSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(BillSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(BillSet.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HCheckMoney = ClsPub.isDoule(BillSet.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor = ClsPub.isDoule(BillSet.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney = ClsPub.isDoule(BillSet.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HCheckStatus"]);
                omodel.HHookMan = ClsPub.isStrNull(BillSet.Tables[0].Rows[0]["HHookMan"]);
                omodel.HHookDate = ClsPub.isStrNull(BillSet.Tables[0].Rows[0]["HHookDate"]);
                omodel.HPSStyleID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HPSStyleID"]);
                #region 显示单据体
                // Detail rows are selected with the same HInterID. This query runs only after the
                // header row was found and fully copied.
                DataSet DetailSet = oCn.RunProcReturn("Select * from Cg_InvoiceBillSub Where HInterID=" + lngBillKey.ToString(), "Cg_InvoiceBillSub");
                // Clearing first keeps lines from a previously shown bill out of the list. If this
                // query throws, the header has already been overwritten while the old lines are
                // still present.
                DetailColl.Clear();
                // Adds one model per returned row, in the order the database returns them, since
                // the query has no ORDER BY. Zero rows leaves DetailColl empty while the call
                // still succeeds.
                for (int i = 0; i < DetailSet.Tables[0].Rows.Count; i++)
                {

                    ClsCg_InvoiceBillSub oDetail = new ClsCg_InvoiceBillSub();
                    oDetail.HInterID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = DetailSet.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = DetailSet.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(DetailSet.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(DetailSet.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(DetailSet.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = DetailSet.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oDetail.HMaterID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HUnitID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HUnitID"]);
                    oDetail.HQty = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HQty"]);
                    oDetail.HPrice = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HMoney = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HMoney"]);
                    oDetail.HTaxRate = ClsPub.isSingle(DetailSet.Tables[0].Rows[i]["HTaxRate"]);
                    oDetail.HTaxMoney = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HTaxMoney"]);
                    oDetail.HlineTotal = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HlineTotal"]);
                    oDetail.HPOOrderInterID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oDetail.HPOOrderEntryID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oDetail.HPOOrderBillNo = ClsPub.isStrNull(DetailSet.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    oDetail.HSeOrderInterID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oDetail.HSeOrderEntryID = ClsPub.isLong(DetailSet.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oDetail.HSeOrderBillNo = ClsPub.isStrNull(DetailSet.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    oDetail.HlineTotalBB = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HlineTotalBB"]);
                    oDetail.HPOOrderTaxPrice = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HPOOrderTaxPrice"]);
                    // HTaxPrice, HDiscountRate and HMoneyBB go through isSingle, whereas the
                    // neighbouring price and money columns use isDoule.
                    oDetail.HTaxPrice = ClsPub.isSingle(DetailSet.Tables[0].Rows[i]["HTaxPrice"]);
                    oDetail.HDiscountRate = ClsPub.isSingle(DetailSet.Tables[0].Rows[i]["HDiscountRate"]);
                    oDetail.HRelTaxPrice = ClsPub.isDoule(DetailSet.Tables[0].Rows[i]["HRelTaxPrice"]);
                    oDetail.HMoneyBB = ClsPub.isSingle(DetailSet.Tables[0].Rows[i]["HMoneyBB"]);
                    DetailColl.Add(oDetail);
                }
                #endregion
                // Success is reported only after both the header and the detail lines are loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored before the rethrow, so a caller that catches the exception
                // can still read it. omodel and DetailColl may be partly filled at this point.
                sReturn = e.Message;
                throw e;
            }
        }
        #endregion


    }

}
