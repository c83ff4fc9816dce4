/*
 * Loads one bill by its internal id: the header row from Xs_SeOutStockBillMain goes into omodel,
 * and the matching rows from Xs_SeOutStockBillSub go into DetailColl. The constructor sets the
 * base-class table names, view names and bill type codes. ShowBill must run before omodel or
 * DetailColl are read. The same omodel instance is refilled field by field on each call rather
 * than recreated.
 */
using System;
using System.Data;
using System.Collections.Generic;

using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;


namespace DAL
{
    /// <summary>
    /// 发货通知单
    ///</summary>
    public class ClsXs_SeOutStockBill : ClsXt_BaseBill
    {
        //通过单据显示实体类得到数据源

        public Model.ClsXs_SeOutStockBillMain omodel = new Model.ClsXs_SeOutStockBillMain();
        /// <summary>
        /// Holds the detail lines from the most recent ShowBill call that found its header. The
        /// list is cleared before each refill, so lines from an earlier bill do not pile up.
        /// </summary>
        public List<Model.ClsXs_SeOutStockBillSub> DetailColl = new List<Model.ClsXs_SeOutStockBillSub>();

        public ClsXs_SeOutStockBill()
        {
            // These base-class fields hold view names for web display, kept apart from the raw
            // table names set below.
            MvarItemKeyForWeb = "h_v_Xs_SeOutStockBillMain_ForWeb"; //在Web里显示的表名
            MvarItemKeySubForWeb = "h_v_Xs_SeOutStockBillSub_ForWeb"; //在Web里显示的明细表名

            // Only one detail table is used, so the extra detail slots are set to empty strings.
            MvarItemKeySub = "Xs_SeOutStockBillSub"; //为已有单据增加单据用，单据发生的明细表
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Xs_SeOutStockBillMain"; //单据主表名称
            MvarReportTitle = "发货通知单";
            // The bill type and the sub type are given the same code.
            BillType = "1402";
            HBillSubType = "1402";
        }

        /// <summary>
        /// The finalizer only drops the list reference and releases nothing else.
        /// </summary>
        ~ClsXs_SeOutStockBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 显示要修改、审核、关闭、删除的单据内容，对应的是单据实体类
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>成功否</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // The header is read first. If it is missing, the method returns false before the
            // detail query runs.
            try
            {
                //--------------------------------单据主表-------------------------------
                DataSet DS = oCn.RunProcReturn("Select * from Xs_SeOutStockBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_SeOutStockBillMain");
                // On a missing header, omodel and DetailColl keep whatever the previous call left
                // in them, because nothing has been overwritten yet.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //---------以下为基类公用属性----
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                // These columns use ToString().Trim() directly, so a DBNull becomes an empty
                // string. HDate goes through ClsPub.isDate, but the other date columns are kept as
                // text.
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                //---以下为特有属性---
                omodel.HAddress = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HAddress"]);
                omodel.HSSID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSSID"]);
                omodel.HCusID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCusID"]);
                omodel.HWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HWHID"]);
                omodel.HCurID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(DS.Tables[0].Rows[0]["HExRate"]);
                omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HInnerBillNo"]);
                //--------------------------------单据子表-------------------------------
                DataSet DS1 = oCn.RunProcReturn("Select * from Xs_SeOutStockBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_SeOutStockBillSub");
                // The list is cleared before refilling, so showing the same object twice replaces
                // the lines instead of duplicating them. A bill with no detail rows ends with an
                // empty list and still returns true.
                DetailColl.Clear();
                // Rows are added in the order the query returns them. There is no ORDER BY, so the
                // database decides the order, not HEntryID.
                for (int i = 0; i < DS1.Tables[0].Rows.Count; i++)
                {
                    // A new model is created for each row so that every list entry is a separate
                    // object.
                    ClsXs_SeOutStockBillSub oSubModel = new ClsXs_SeOutStockBillSub();
                    //--以下为基类公用属性--
                    oSubModel.HInterID = ClsPub.isLong(DS1.Tables[0].Rows[i]["HInterID"]);
                    oSubModel.HEntryID = ClsPub.isLong(DS1.Tables[0].Rows[i]["HEntryID"]);
                    oSubModel.HSourceInterID = ClsPub.isLong(DS1.Tables[0].Rows[i]["HSourceInterID"]);
                    oSubModel.HSourceEntryID = ClsPub.isLong(DS1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSubModel.HSourceBillType = DS1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSubModel.HSourceBillNo = DS1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSubModel.HRelationQty = ClsPub.isDoule(DS1.Tables[0].Rows[i]["HRelationQty"]);
                    oSubModel.HRelationMoney = ClsPub.isDoule(DS1.Tables[0].Rows[i]["HRelationMoney"]);
                    oSubModel.HCloseMan = ClsPub.isStrNull(DS1.Tables[0].Rows[i]["HCloseMan"]);
                    oSubModel.HCloseType = ClsPub.isBool(DS1.Tables[0].Rows[i]["HCloseType"]);
                    oSubModel.HEntryCloseDate = ClsPub.isDate(DS1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSubModel.HRemark = DS1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    //--以下为特有属性--
                    oSubModel.HMaterID = ClsPub.isLong(DS1.Tables[0].Rows[i]["HMaterID"]);
                    oSubModel.HUnitID = ClsPub.isLong(DS1.Tables[0].Rows[i]["HUnitID"]);
                    oSubModel.HQty = ClsPub.isDoule(DS1.Tables[0].Rows[i]["HQty"]);
                    oSubModel.HPrice = ClsPub.isDoule(DS1.Tables[0].Rows[i]["HPrice"]);
                    oSubModel.HMoney = ClsPub.isDoule(DS1.Tables[0].Rows[i]["HMoney"]);
                    oSubModel.HWHID = ClsPub.isLong(DS1.Tables[0].Rows[i]["HWHID"]);
                    oSubModel.HSeOrderInterID = ClsPub.isLong(DS1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oSubModel.HSeOrderEntryID = ClsPub.isLong(DS1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oSubModel.HSeOrderBillNo = ClsPub.isStrNull(DS1.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    DetailColl.Add(oSubModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // sReturn is a ref parameter, so the caller's variable already holds the message
                // when the exception reaches it.
                throw e;
            }
        }
    }

}
