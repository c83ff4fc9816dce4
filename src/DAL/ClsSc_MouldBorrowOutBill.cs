/*
 * Reads and writes mould borrow-out bills stored as a header in Sc_MouldStockBillMain and lines in
 * Sc_MouldStockBillSub, with bill type 3830. ShowBill fills omodel from the header row of a given
 * HInterID and rebuilds DetailColl from its lines. AddBill_PDA saves a header in one transaction:
 * it first deletes any header with the same HInterID, then calls a stored procedure with the ID
 * and bill number, then inserts the header. Add1 sums HUseLife over lines for a material, and
 * get_MouldProdOutInfoByBarCode builds a single line model from a barcode lookup procedure. Status
 * and error text go back through sReturn or ClsPub.sExeReturnInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 模具暂借出库单
    /// </summary>
    public class ClsSc_MouldBorrowOutBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// ShowBill assigns into this instance field by field instead of replacing it, and
        /// AddBill_PDA reads its values to build the header insert.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();//主表实体 
        /// <summary>
        /// Cleared and refilled by ShowBill; AddBill_PDA does not read it.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();  //子表实体集

        public ClsSc_MouldBorrowOutBill()
        {
            MvarItemKeySub = "Sc_MouldStockBillSub";
            // Only one line table is used, so the other line table keys are left empty.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具暂借出库单";
            // AddBill_PDA writes BillType and HBillSubType into the header, so both are stored as
            // 3830.
            BillType = "3830";
            HBillSubType = "3830";
        }
        ~ClsSc_MouldBorrowOutBill()
        {
            // The finalizer only drops the reference to the line list.
            DetailColl = null;
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 显示指定单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // If no header exists, the method returns false with a message and leaves
                // DetailColl and omodel as they were.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                if (ds.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Text fields use ToString().Trim(), which turns a DBNull into an empty string;
                // date fields such as HBackDate and HCheckDate are kept as text.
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

                // Reuses ds for the line query; with no ORDER BY, line order is whatever the
                // database returns.
                ds = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillSub");
                // Clearing first keeps repeated calls from piling up lines from earlier bills.
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldStockBillSub omodelSub = new ClsSc_MouldStockBillSub();
                    omodelSub.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodelSub.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(ds.Tables[0].Rows[i]["HPropertyID"]);
                    omodelSub.HSecUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelSub.HSecUnitRate = ClsPub.isSingle(ds.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelSub.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQtyMust"]);
                    omodelSub.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isSingle(ds.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isSingle(ds.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HWHID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWHID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSCWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSPID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSCSPID"]);
                    omodelSub.HSPGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSPGroupID"]);
                    omodelSub.HBatchNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBatchNo"]);
                    omodelSub.HDesignLife = ClsPub.isSingle(ds.Tables[0].Rows[i]["HDesignLife"]);
                    omodelSub.HLeaveLife = ClsPub.isSingle(ds.Tables[0].Rows[i]["HLeaveLife"]);
                    omodelSub.HUseLife = ClsPub.isSingle(ds.Tables[0].Rows[i]["HUseLife"]);
                    omodelSub.HMouldType = ClsPub.isLong(ds.Tables[0].Rows[i]["HMouldType"]);
                    omodelSub.HInitModel = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HInitModel"]);
                    omodelSub.HInitDesignLife = ClsPub.isSingle(ds.Tables[0].Rows[i]["HInitDesignLife"]);
                    omodelSub.HLifeUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HLifeUnitID"]);
                    omodelSub.HNowModel = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HNowModel"]);
                    omodelSub.HNowLife = ClsPub.isSingle(ds.Tables[0].Rows[i]["HNowLife"]);
                    // One line model is added for each returned row, so an empty line table leaves
                    // DetailColl empty while still returning true.
                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                // sReturn gets the error text before the rethrow, so the caller's variable holds
                // it even though the exception still propagates.
                throw error;
            }
        }
        /// <summary>
        /// 根据模具ID获取累计使用寿命
        /// </summary>
        /// <param name="HMould">模具ID</param>
        /// <returns></returns>
        public long Add1(long HMould)
        {
            try
            {
                // SUM without GROUP BY returns one row even when no line has this material, with a
                // NULL value, so the result in that case depends on ClsPub.isLong rather than the
                // zero-row check.
                DataSet ds = oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (ds.Tables[0].Rows.Count == 0) { return 0; }
                return ClsPub.isLong(ds.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch (Exception)
            { return -1; }
        }

        /// <summary>
        /// 新增单据
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // Delete, procedure call and insert all share this transaction, so a failure in
                // any of them also undoes the earlier steps.
                oCn.BeginTran();//使用自己定义的事务方式
                // Removing an existing header with this HInterID lets the same bill be saved again
                // without a duplicate header; no line rows are deleted here.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                // Receives the bill's HInterID and its bill number, and runs before the header
                // insert.
                oCn.RunProc("EXEC h_p_Sc_MouldBorrowOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                // HDate and HMakeDate come from the database's getdate(), not from omodel.HDate;
                // HMaker is ClsPub.CurUserName, HRedBlueFlag goes through ClsPub.BoolToString
                // unquoted, and the check, close and delete fields are not written.
                oCn.RunProc(
                "Insert Into Sc_MouldStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) " +
                " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate(), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                // The message is set before Commit; if Commit throws, the catch replaces it with
                // the error text.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                // Rolls back the whole save and then rethrows.
                oCn.RollBack();
                throw error;
            }
        }
        /// <summary>
        /// 根据条码获取加工明细条码数据
        /// </summary>
        /// <param name="sBarCode"></param>
        /// <returns></returns>
        public Model.ClsSc_MouldStockBillSub get_MouldProdOutInfoByBarCode(string sBarCode)
        {
            try
            {
                // Returns null both when the barcode finds no row and on any error; errors add
                // text to ClsPub.sExeReturnInfo instead of being thrown.
                Model.ClsSc_MouldStockBillSub omodelSub = new Model.ClsSc_MouldStockBillSub();
                DataSet ds = oCn.RunProcReturn("exec h_p_Sc_MouldProdOutInfoByBarCode '" + SqlText(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                // The null check must come before Tables is read.
                if (ds == null || ds.Tables[0].Rows.Count == 0) { return null; }
                // The procedure's HAmount column is mapped to HMoney.
                omodelSub.HMoney = ClsPub.isSingle(ds.Tables[0].Rows[0]["HAmount"]);
                omodelSub.HPrice = ClsPub.isSingle(ds.Tables[0].Rows[0]["HPrice"]);
                omodelSub.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                // The barcode is copied from the argument, not from the result set.
                omodelSub.HBarCode = sBarCode;
                omodelSub.HBatchNo = ds.Tables[0].Rows[0]["HBatchNo"].ToString();
                omodelSub.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                return omodelSub;
            }
            catch (Exception error)
            {
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + error.Message;
                return null;
            }
        }
    }

}
