/*
 * Loads and deletes entrust-process inbound bills (委外工序入库单), which are stored in
 * Kf_ICStockBillMain and Kf_ICStockBillSub and built on the shared bill base class. The
 * constructor points the base class at those table names and sets both the bill type and the
 * subtype to "1232". ShowBill reads one header row into omodel and refills DetailColl from that
 * bill's detail rows, so both hold the bill shown last. AddNewRelation and DeleteRelation pass the
 * bill key to stored procedures that adjust the related quantity on the source outbound lines.
 * DeleteBill runs the reversing procedure and then removes header and detail, all inside one
 * transaction on oCn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsKf_EntrustProcInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill loaded last by ShowBill. ShowBill overwrites it field by field rather
        /// than replacing it, so any property ShowBill does not read keeps its earlier value.
        /// </summary>
        public ClsKf_EntrustProcInBillMain omodel = new ClsKf_EntrustProcInBillMain();
        /// <summary>
        /// Detail lines of the bill loaded last, in the order the detail query returns them.
        /// ShowBill clears this list before refilling it.
        /// </summary>
        public List<ClsKf_EntrustProcInBillSub> DetailColl = new List<ClsKf_EntrustProcInBillSub>();
        /// <summary>
        /// MvarItemKey and MvarItemKeySub name the header and detail tables for the base class. The
        /// three extra detail keys are set to empty strings.
        /// </summary>
        public ClsKf_EntrustProcInBill()
        {
            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "委外工序入库单";
            BillType = "1232";
            HBillSubType = "1232";
        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list. It releases no database
        /// resources.
        /// </summary>
        ~ClsKf_EntrustProcInBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 源委外工序出库单明细的关联数量加上本单数量
        /// </summary>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            // The bill key is a long, so the concatenated call text holds only digits after the
            // procedure name.
            oCn.RunProc("exec h_p_Kf_EntrustProcInUpdateToProcOut " + lngBillKey.ToString());
        }
        /// <summary>
        /// 源委外工序出库单明细的关联数量减回本单数量
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // DeleteBill calls this same procedure inside its own transaction. Called alone here,
            // it runs outside any transaction this class opens.
            oCn.RunProc("exec h_p_Kf_EntrustProcInUpdateToProcOutDelete " + lngBillKey.ToString());
        }
        //加载单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // When no header row matches, the method returns false with a message, and omodel
                // and DetailColl stay as they were before the call.
                DataSet ds = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //表头信息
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
                // Audit and lifecycle dates are kept as trimmed strings. A NULL column becomes an
                // empty string, because DBNull.ToString() returns "".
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
                // The database column HManagerID is stored into the model property HMangerID.
                omodel.HMangerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);
                //表体信息
                DataSet ds_ICStockBillSub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                DetailColl.Clear();
                for (int j = 0; j < ds_ICStockBillSub.Tables[0].Rows.Count; j++)
                {
                    ClsKf_EntrustProcInBillSub oDetailItem = new ClsKf_EntrustProcInBillSub();
                    oDetailItem.HInterID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HInterID"]);                 
                    oDetailItem.HEntryID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HEntryID"]);              
                    oDetailItem.HSourceInterID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HSourceInterID"]);
                    oDetailItem.HSourceEntryID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HSourceEntryID"]);
                    oDetailItem.HSourceBillType = ds_ICStockBillSub.Tables[0].Rows[j]["HSourceBillType"].ToString().Trim();
                    oDetailItem.HSourceBillNo = ds_ICStockBillSub.Tables[0].Rows[j]["HSourceBillNo"].ToString().Trim();
                    oDetailItem.HRelationQty = ClsPub.isDoule(ds_ICStockBillSub.Tables[0].Rows[j]["HRelationQty"]);
                    oDetailItem.HRelationMoney = ClsPub.isDoule(ds_ICStockBillSub.Tables[0].Rows[j]["HRelationMoney"]);
                    oDetailItem.HCloseMan = ClsPub.isStrNull(ds_ICStockBillSub.Tables[0].Rows[j]["HCloseMan"]);
                    oDetailItem.HCloseType = ClsPub.isBool(ds_ICStockBillSub.Tables[0].Rows[j]["HCloseType"]);
                    oDetailItem.HEntryCloseDate = ClsPub.isDate(ds_ICStockBillSub.Tables[0].Rows[j]["HEntryCloseDate"]);
                    oDetailItem.HRemark = ds_ICStockBillSub.Tables[0].Rows[j]["HRemark"].ToString().Trim();                 
                    oDetailItem.HMaterID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HMaterID"]);
                    oDetailItem.HPropertyID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HPropertyID"]);
                    oDetailItem.HSecUnitID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HSecUnitID"]);
                    // The secondary-unit rate is read as a single-precision value, while
                    // quantities, prices and money are read as doubles.
                    oDetailItem.HSecUnitRate = ClsPub.isSingle(ds_ICStockBillSub.Tables[0].Rows[j]["HSecUnitRate"]);
                    oDetailItem.HUnitID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HUnitID"]);
                    oDetailItem.HProcID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HProcID"]);
                    oDetailItem.HQtyMust = ClsPub.isDoule(ds_ICStockBillSub.Tables[0].Rows[j]["HQtyMust"]);
                    oDetailItem.HQty = ClsPub.isDoule(ds_ICStockBillSub.Tables[0].Rows[j]["HQty"]);
                    oDetailItem.HPrice = ClsPub.isDoule(ds_ICStockBillSub.Tables[0].Rows[j]["HPrice"]);
                    oDetailItem.HMoney = ClsPub.isDoule(ds_ICStockBillSub.Tables[0].Rows[j]["HMoney"]);
                    oDetailItem.HWHID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HWHID"]);
                    oDetailItem.HSCWHID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HSCWHID"]);
                    oDetailItem.HSPID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HSPID"]);
                    oDetailItem.HSCSPID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HSCSPID"]);
                    oDetailItem.HSPGroupID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HSPGroupID"]);
                    oDetailItem.HBatchNo = ClsPub.isStrNull(ds_ICStockBillSub.Tables[0].Rows[j]["HBatchNo"]);
                    oDetailItem.HPOOrderInterID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HPOOrderInterID"]);
                    oDetailItem.HPOOrderEntryID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HPOOrderEntryID"]);
                    oDetailItem.HPOOrderBillNo = ClsPub.isStrNull(ds_ICStockBillSub.Tables[0].Rows[j]["HPOOrderBillNo"]);
                    oDetailItem.HSeOrderInterID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HSeOrderInterID"]);
                    oDetailItem.HSeOrderEntryID = ClsPub.isLong(ds_ICStockBillSub.Tables[0].Rows[j]["HSeOrderEntryID"]);
                    oDetailItem.HSeOrderBillNo = ClsPub.isStrNull(ds_ICStockBillSub.Tables[0].Rows[j]["HSeOrderBillNo"]);
                    DetailColl.Add(oDetailItem);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message goes into sReturn and the exception is still rethrown. Callers must
                // therefore catch it, because sReturn alone does not signal failure here.
                sReturn = e.Message;
                throw e;
            }
        }
        //删除单据
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Source quantities are reversed first, while this bill's rows still exist, and
                // then the header and detail are removed. A failure in any of the three steps
                // rolls back all of them.
                oCn.BeginTran();
                oCn.RunProc("exec h_p_Kf_EntrustProcInUpdateToProcOutDelete " + lngBillKey.ToString());
                DeleteBillMain(lngBillKey);
                DeleteBillSub(lngBillKey);
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Rolling back before the rethrow leaves no partial delete behind, and sReturn
                // carries the error text.
                oCn.RollBack();
                throw e;
            }
        }
    }
}
