/*
 * Loads a stock bill of type 1207 from Kf_ICStockBillMain and Kf_ICStockBillSub into a header
 * model and a list of detail rows. It also runs two per-material checks against the database. The
 * constructor stores table and view names, the report title and the bill type codes in inherited
 * fields. ShowBill fills omodel and DetailColl, which stay on the instance for the caller to read
 * until the next ShowBill call. CheckStockQty and CheckDisposeWay do not use that loaded state;
 * each runs its own query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;
   
namespace DAL
{
    /// <summary>
    /// 类型:库存[调拨单业务]
    /// 说明:该类主要用于对应用层产生对调拨单据的操作,及数据库操作
    /// </summary>
    public class ClsKf_MoveStockBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the bill last loaded by ShowBill. The same object is reused and overwritten
        /// field by field on each successful load.
        /// </summary>
        public ClsKf_MoveStockBillMain omodel = new ClsKf_MoveStockBillMain();
        /// <summary>
        /// Detail rows of the last loaded bill, in the order the sub-table query returns them.
        /// ShowBill clears this list before refilling it.
        /// </summary>
        public List<Model.ClsKf_MoveStockBillSub> DetailColl = new List<ClsKf_MoveStockBillSub>();

        /// <summary>
        /// The main and sub table names set here are the same tables that ShowBill reads from.
        /// </summary>
        public ClsKf_MoveStockBill()
        {
            MvarItemKeyForWeb = "h_v_Kf_MoveStockBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Kf_MoveStockBillSub_ForWeb";
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "调拨单";
            BillType = "1207";
            HBillSubType = "1207";
        }
        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsKf_MoveStockBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示单据数据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Reads the header by HInterID, then every detail row with the same HInterID. The key
            // is a long, so the concatenated SQL text holds only digits and possibly a minus sign.
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // No header row means the bill was not found. The method returns false with a
                // message, and omodel and DetailColl keep whatever an earlier call loaded.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first header row is read. If HInterID matched several rows, the rest
                // are ignored.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() become an empty string when the value is
                // DBNull, because DBNull.ToString() returns an empty string. The date-like columns
                // below, such as HBackDate and HCheckDate, are kept as text this way rather than
                // converted.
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
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);         
                // Details are loaded after the header, so a header with no detail rows still
                // returns true with an empty DetailColl.
                DataSet ds2 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Clearing first keeps rows from a previously shown bill out of this one.
                DetailColl.Clear();
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    ClsKf_MoveStockBillSub omodelpSub1 = new ClsKf_MoveStockBillSub();
                    omodelpSub1.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);
                    omodelpSub1.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);
                    omodelpSub1.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelpSub1.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelpSub1.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelpSub1.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelpSub1.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);
                    omodelpSub1.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelpSub1.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);
                    omodelpSub1.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);
                    omodelpSub1.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelpSub1.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelpSub1.HMaterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HMaterID"]);
                    omodelpSub1.HPropertyID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPropertyID"]);
                    omodelpSub1.HSecUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelpSub1.HSecUnitRate = ClsPub.isSingle(ds2.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelpSub1.HUnitID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HUnitID"]);
                    omodelpSub1.HQtyMust = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQtyMust"]);
                    omodelpSub1.HQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty"]);
                    omodelpSub1.HPrice = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HPrice"]);
                    omodelpSub1.HMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HMoney"]);
                    omodelpSub1.HWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HWHID"]);
                    omodelpSub1.HSCWHID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCWHID"]);
                    omodelpSub1.HSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSPID"]);
                    omodelpSub1.HSCSPID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSCSPID"]);
                    omodelpSub1.HPOOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelpSub1.HPOOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelpSub1.HPOOrderBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodelpSub1.HSeOrderInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelpSub1.HSeOrderEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelpSub1.HSeOrderBillNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodelpSub1.HBatchNo = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBatchNo"]);
                    // A new sub object is created for each row, so no two list entries share
                    // state.
                    DetailColl.Add(omodelpSub1);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception E)
            {
                // The method sets the message and still rethrows, so the caller sees the exception
                // either way. The message only reaches a caller that catches it.
                sReturn = E.Message;
                throw E;
            }
        }

        /// <summary>
        /// 检查库存是否足够
        /// </summary>
        /// <returns></returns>
        public bool CheckStockQty(long HMaterID, long HWhID, string sBatchNo)
        {
            try
            {
                // Looks up the 即时库存 column for one material, warehouse and batch. A null batch is
                // sent as an empty string, and single quotes are doubled so the batch text stays
                // inside its SQL string literal.
                DataSet ds = oCn.RunProcReturn("Select 即时库存 from h_v_KF_ICInventoryList Where HMaterID="+HMaterID.ToString()+" and HWHID="+HWhID.ToString()+" and 批次='"+(sBatchNo ?? "").Replace("'", "''")+"'", "h_v_KF_ICInventoryList");

                // No matching inventory row counts as no stock.
                if (ds.Tables[0].Rows.Count == 0) return false;

                // Only the first row's first column is tested. A value of 5 gives true, while 0 or
                // -2 gives false.
                if (ClsPub.isDoule(ds.Tables[0].Rows[0][0]) <= 0)
                {
                    return false;
                }
                return true;

            }
            catch (Exception E)
            {
                // Query errors are rethrown, so a failure is not reported as false.
                throw E;
            }
        }
        /// <summary>
        /// 检查物料处理方式
        /// </summary>
        /// <param name="HMaterID"></param>
        /// <param name="sBatchNo"></param>
        /// <returns></returns>
        public bool CheckDisposeWay (long HMaterID, string sBatchNo)
        {
            try
            {
                // Runs h_p_Kf_CheckDisposeWay with the material ID and the batch, with the batch
                // quoted the same way as in CheckStockQty.
                DataSet ds = oCn.RunProcReturn("exec h_p_Kf_CheckDisposeWay "+ HMaterID.ToString()+",'"+(sBatchNo ?? "").Replace("'", "''")+"'", "h_p_Kf_CheckDisposeWay");

                // The result depends only on the row count. An empty result set gives true, and
                // any returned row gives false; for example, one row gives false.
                if (ds.Tables[0].Rows.Count == 0) return true;

                return false;
            }
            catch
            {
                // Any exception also gives false, so a failed call cannot be told apart from a
                // result that returned rows.
                return false;
            }
        }

    }
}
