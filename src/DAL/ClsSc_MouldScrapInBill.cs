/*
 * Handles mould scrap warehousing bills (type 3831), stored in the shared Sc_MouldStockBillMain
 * and Sc_MouldStockBillSub tables through the ClsSc_MouldStockBillMain header and
 * ClsSc_MouldStockBillSub entry models. ShowBill fills omodel and DetailColl from both tables for
 * one HInterID. AddBill_PDA works in the other direction for the header. In one transaction it
 * deletes any header with omodel's HInterID, runs the h_p_Sc_MouldScrapInBillSub_Insert procedure,
 * and inserts a fresh header built from omodel. Callers must therefore fill omodel, including
 * HInterID, before calling AddBill_PDA, which never reads DetailColl. Errors in either method are
 * put into sReturn and rethrown.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using System.Data;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// 模具报废入库
    /// </summary>
    public class ClsSc_MouldScrapInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header buffer shared by ShowBill, which writes it, and AddBill_PDA, which reads it.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();
        /// <summary>
        /// Entry rows of the last bill shown; only ShowBill fills this list.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();
        public ClsSc_MouldScrapInBill()
        {
            // The main and sub keys point at the shared mould stock tables, while BillType and
            // HBillSubType 3831 tag the header rows this class inserts. The extra entry-table keys
            // stay empty.
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具报废入库单";
            BillType = "3831";
            HBillSubType = "3831";
        }
        /// <summary>
        /// The finalizer only clears the list reference.
        /// </summary>
        ~ClsSc_MouldScrapInBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet odsMixCast = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                // With no header row the bill is reported missing and false is returned, leaving
                // omodel and DetailColl as they were.
                if (odsMixCast.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Header columns map one to one onto omodel. Text audit dates are kept as trimmed
                // strings, and a DBNull value becomes an empty string.
                omodel.HYear = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(odsMixCast.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odsMixCast.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(odsMixCast.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = odsMixCast.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(odsMixCast.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odsMixCast.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = odsMixCast.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odsMixCast.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odsMixCast.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odsMixCast.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = odsMixCast.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odsMixCast.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odsMixCast.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odsMixCast.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = odsMixCast.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odsMixCast.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(odsMixCast.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = odsMixCast.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odsMixCast.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // The ID columns from HSupID through HDeptID, the two text fields and HRedBlueFlag
                // are the same columns AddBill_PDA writes, so a saved header reads back into these
                // fields.
                omodel.HSupID  = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID  = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID  = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID  = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID  = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID   = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID   = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID  = ClsPub.isLong(odsMixCast.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation   = ClsPub.isStrNull(odsMixCast.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo   = ClsPub.isStrNull(odsMixCast.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag   = ClsPub.isBool(odsMixCast.Tables[0].Rows[0]["HRedBlueFlag"]);

                // Entries are selected by the same HInterID; if none exist, DetailColl stays empty
                // and the method still reports success.
                DataSet oDs = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillSub");
                // Cleared first so entries from a bill shown earlier never carry over into this
                // one.
                DetailColl.Clear();
                for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldStockBillSub oDetail = new ClsSc_MouldStockBillSub();
                    oDetail.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = oDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = oDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(oDs.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(oDs.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(oDs.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(oDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = oDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // The entry-specific columns follow: material, unit, quantity, price,
                    // warehouse, location, batch and life values. Some go through isSingle and
                    // others through isDoule, as each call shows.
                    oDetail.HMaterID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HPropertyID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HPropertyID"]);
                    oDetail.HSecUnitID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HSecUnitID"]);
                    oDetail.HSecUnitRate = ClsPub.isSingle(oDs.Tables[0].Rows[i]["HSecUnitRate"]);
                    oDetail.HUnitID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HUnitID"]);
                    oDetail.HQtyMust = ClsPub.isDoule(oDs.Tables[0].Rows[i]["HQtyMust"]);
                    oDetail.HQty = ClsPub.isDoule(oDs.Tables[0].Rows[i]["HQty"]);
                    oDetail.HPrice = ClsPub.isSingle(oDs.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HMoney = ClsPub.isSingle(oDs.Tables[0].Rows[i]["HMoney"]);
                    oDetail.HWHID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HWHID"]);
                    oDetail.HSCWHID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HSCWHID"]);
                    oDetail.HSPID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HSPID"]);
                    oDetail.HSCSPID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HSCSPID"]);
                    oDetail.HSPGroupID = ClsPub.isLong(oDs.Tables[0].Rows[i]["HSPGroupID"]);
                    oDetail.HBatchNo = ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HBatchNo"]);
                    oDetail.HDesignLife = ClsPub.isSingle(oDs.Tables[0].Rows[i]["HDesignLife"]);
                    oDetail.HLeaveLife = ClsPub.isSingle(oDs.Tables[0].Rows[i]["HLeaveLife"]);
                    oDetail.HUseLife = ClsPub.isSingle(oDs.Tables[0].Rows[i]["HUseLife"]);
                    oDetail.HUseLifeQty = ClsPub.isDoule(oDs.Tables[0].Rows[i]["HUseLifeQty"]);
                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // The error text is stored in sReturn before the rethrow, so a caller that catches
                // the exception can still read it.
                throw (e);
            }
        }
        /// <summary>
        /// 添加模具报废入库
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // The delete, the procedure call and the insert run in one transaction, so a
                // failure in any step rolls back the ones before it.
                oCn.BeginTran();
                // Removing any header with the same HInterID first means a repeated submit of the
                // same bill replaces its header instead of adding a second row. This statement
                // deletes no entry rows.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());

                // Passes the HInterID and the bill number to the procedure; quotes in the bill
                // number are doubled so it stays inside the SQL literal.
                oCn.RunProc("EXEC h_p_Sc_MouldScrapInBillSub_Insert " + omodel.HInterID.ToString() + ",'" + (omodel.HBillNo ?? "").Replace("'", "''") + "'");
                // Both HDate and HMakeDate come from the server's getdate(), so omodel.HDate is
                // not stored. HMaker is the current user, the type codes come from the
                // constructor, quotes in the text fields are doubled, and HRedBlueFlag is
                // converted through ClsPub.BoolToString.
                oCn.RunProc("Insert Into Sc_MouldStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID," +
                    "HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('"
                    + this.BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + (omodel.HBillNo ?? "").Replace("'", "''") + "',getdate(), "
                    + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + (omodel.HRemark ?? "").Replace("'", "''")
                    + "','" + ClsPub.CurUserName + "',getdate(), " + omodel.HSupID.ToString() + "," + omodel.HWHID.ToString()
                    + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString()
                    + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID.ToString()
                    + "," + omodel.HDeptID.ToString() + ",'" + (omodel.HExplanation ?? "").Replace("'", "''") + "','" + (omodel.HInnerBillNo ?? "").Replace("'", "''") + "',"
                    + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                // The success message is set before Commit; if Commit throws, the catch block
                // overwrites it with the error text.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Rolls back the delete, the procedure call and the insert already run on oCn,
                // then rethrows.
                oCn.RollBack();
                throw (e);
            }
        }
    }
}
