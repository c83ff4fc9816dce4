/*
 * Loads and saves one sales-out stock bill of transaction type "21", kept as a header row in
 * ICStockBill and entry rows in ICStockBillEntry. The bill is held in memory as one header in
 * omodel and its lines in DetailColl. ShowBill fills these two from the database. AddBill and
 * ModifyBill write them back by deleting rows and inserting them again between BeginTran and
 * Commit on oCnK3, then run p_UpdateBillRelateData. AddBill_PDA is a second way to save, where the
 * entry rows come from a stored procedure rather than from DetailColl. The barcode lookup and the
 * WMS scan rows in DetailSubColl are read through oCn, not through oCnK3.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// Inherits the bill contract from ClsXt_BaseBill and overrides its add, modify, show and
    /// relation hooks. Every SQL statement here is built by string concatenation, and text values
    /// go through SqlText first.
    /// </summary>
    public class ClsKf_SellOutBill_K3 : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the current bill. AddBill, ModifyBill and AddBill_PDA read it, and ShowBill
        /// overwrites it. AddBill and ModifyBill also set its HInterID before they write rows.
        /// </summary>
        public Model.ClsKf_SellOutBillMain_K3 omodel = new ClsKf_SellOutBillMain_K3();
        /// <summary>
        /// Entry lines of the current bill. ShowBill clears and refills this list. AddBill and
        /// ModifyBill insert one ICStockBillEntry row per element, keeping each element's own
        /// HEntryID, so the caller must number the lines.
        /// </summary>
        public List<Model.ClsKf_SellOutBillSub_K3> DetailColl = new List<ClsKf_SellOutBillSub_K3>();
        /// <summary>
        /// Scan rows loaded only by ShowBill_Scheme from Kf_ICStockBillSub_WMS; none of the save
        /// methods here read this list.
        /// </summary>
        public List<Model.ClsKf_SellOutBillScheme_K3> DetailSubColl = new List<ClsKf_SellOutBillScheme_K3>();
        /// <summary>
        /// Every statement against ICStockBill, ICStockBillEntry and t_User runs on this object,
        /// and the writes are grouped between its BeginTran and its Commit or RollBack.
        /// </summary>
        public ClsCNK3 oCnK3 = new ClsCNK3();

        /// <summary>
        /// Sets the inherited table keys to the header table ICStockBill and the entry table
        /// ICStockBillEntry, and leaves the other sub keys blank.
        /// </summary>
        public ClsKf_SellOutBill_K3()

        {

            this.MvarItemKeySub = "ICStockBillEntry";

            this.MvarItemKeySub2 = "";

            this.MvarItemKeySub3 = "";

            this.MvarItemKeySub4 = "";

            this.MvarItemKey = "ICStockBill";

            MvarReportTitle = "销售出库单";

            // Every query and insert here uses this code: quoted as the FTranType value in SQL,
            // and unquoted as the first argument to p_UpdateBillRelateData.
            BillType = "21";//销售出库单

        }

        /// <summary>
        /// On finalization, only the reference to the entry list is dropped; the header and the
        /// scan list are left as they are.
        /// </summary>
        ~ClsKf_SellOutBill_K3()//析构函数

        {

            DetailColl = null;

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the text can sit inside a single-quoted SQL literal;
            // for example a'b becomes a''b. A null input gives null, which string concatenation
            // then writes as nothing, so the literal becomes ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            // Rewrites the bill under its existing key: the old header and entries are deleted,
            // then rebuilt from omodel and DetailColl. The method either returns true or rethrows,
            // so a false result is never returned from here.
            try
            {
                Int64 lngFBillerID;

                // This fixed value is what gets written to FBillerID, whatever the bill previously
                // held there.
                lngFBillerID = 16394;

                // The deletes, the inserts and the update procedure all run inside this one
                // transaction. The catch block calls RollBack, so a failed insert should not leave
                // the bill half deleted.
                oCnK3.BeginTran();

                // The key passed in becomes the header key, so the reinserted header and entries
                // keep the same FInterID as the deleted ones.
                omodel.HInterID = lngBillKey;
                // Header and entries are both removed by FInterID, so entries that are no longer
                // in DetailColl disappear instead of lingering beside the new rows.
                oCnK3.RunProc("Delete From ICStockBill " + " where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From ICStockBillEntry " + " where FInterID=" + lngBillKey.ToString());

                // If DetailColl is empty, no entry rows are written, and the bill is saved as a
                // header only.
                foreach (ClsKf_SellOutBillSub_K3 oSubClass in DetailColl)
                {
                    // The column list and the VALUES list are matched by position only, so any
                    // column that is added or moved must change in both. HWhID goes to FDCStockID
                    // and HSPID goes to FDCSPID. FSecCoefficient is always written as 0, and the
                    // contract and order link fields are blanked. Numbers are concatenated with
                    // their default ToString, so the decimal separator follows the current
                    // culture.
                    oCnK3.RunProc("INSERT INTO ICStockBillEntry (" + "FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQty,FUnitID," + "FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote,FKFDate," + "FKFPeriod,FPeriodDate,FDCStockID,FDCSPID,FConsignPrice,FDiscountRate,FDiscountAmount,FConsignAmount,FOrgBillEntryID,FSNListID," + "FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FContractBillNo,FContractInterID,FContractEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID," + "FAllHookQTY,FCurrentHookQTY,FQtyMust,FSepcialSaleId,FAuxQtyInvoice,FQtyInvoice) " + "VALUES (" + omodel.HInterID.ToString() + "," + oSubClass.HEntryID.ToString() + "," + "'0'," + "'',''," + oSubClass.HMaterID.ToString() + ",0,'" + SqlText(oSubClass.HBatchNo) + "'," + oSubClass.HQty.ToString() + "," + oSubClass.HUnitID.ToString() + "," + oSubClass.HAuxQtyMust.ToString() + "," + oSubClass.HAuxQty.ToString() + ",0,"
                        + oSubClass.HSecQty.ToString() + "," + oSubClass.HAuxPlanPrice + "," + oSubClass.HPlanAmount + "," + oSubClass.HAuxPrice + "," + oSubClass.HAmount + ",'" + SqlText(oSubClass.HRemark) + "'," + "null,0,null,"
                        + oSubClass.HWhID + "," + oSubClass.HSPID + ",0,0,0,0,0,0,'" + SqlText(oSubClass.HSourceBillNo) + "','" + SqlText(oSubClass.HSourceTranType) + "'," + oSubClass.HSourceInterID + ","
                        + oSubClass.HSourceEntryID + ",'',0,0,'',0,0,0,0,"
                        + oSubClass.HQtyMust + ",0,0,0)");
                }

                // HSecManagerID goes to FFManagerID and HKeeperID goes to FSManagerID, which
                // mirrors the reads in ShowBill. HDate is written with DateTime.ToString(), in the
                // current culture's default format, so that text must be one SQL Server can parse
                // as a date.
                oCnK3.RunProc("INSERT INTO ICStockBill("
                + "FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,"
                + "FSupplyID,FSaleStyle,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDCStockID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,"
                + "FVchInterID,FMultiCheckDate4,FMultiCheckDate5,FPOOrdBillNo,FMultiCheckDate6,FRelateBrID,FOrgBillInterID,FMarketingStyle,FSelTranType,FBrID,"
                + "FFetchAdd,FExplanation,FDeptID,FEmpID,FManagerID,FVIPCardID,FVIPScore,FHolisticDiscountRate,FPOSName,FWorkShiftId,"
                + "FLSSrcInterID,FNote) "
                + "VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + "'0'," + "'" + BillType + "',0,0,0,1,0,'"
                + omodel.HDate.ToString() + "'," + omodel.HSupID + ",0,null," + omodel.HSecManagerID + "," + omodel.HKeeperID + "," + lngFBillerID+ "," + omodel.HWHID
                + ",null,null,null,0,null,null,'',null,0,0,0,83,0,'" + SqlText(omodel.HAddress) + "','" + SqlText(omodel.HExplanation) + "'," + omodel.HDeptID.ToString() + ","
                + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + ",0,0,0,'',0,0,'" + SqlText(omodel.HRemark) + "')");

                // Runs only after the header and all entries exist, passing the type code, the key
                // and both table names.
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");

                sReturn = "修改单据成功！";
                // Commit comes after sReturn is set; if Commit itself throws, the catch block
                // replaces sReturn with the error message.
                oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored in sReturn and the exception is still rethrown, so callers
                // receive both.
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {
            // Creates a bill under a newly allocated key, using the same delete-free insert
            // sequence as ModifyBill.
            try
            {
                Int64 lngFBillerID;
                DataSet dsTemp;

                lngFBillerID = 16394;

                // GetICMaxNumOld returns the next key through an output parameter, and the final
                // select returns it as trimmed text. This call runs before BeginTran, so the key
                // is taken even if the later inserts are rolled back.
                dsTemp = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 " + "exec GetICMaxNumOld  'ICStockBill',@InterID output" + " select ltrim(@InterID)", "xt_xtgnb");
                // If no row comes back, omodel.HInterID keeps whatever value it already had, and
                // that value is used for every insert below.
                if (dsTemp.Tables[0].Rows.Count != 0)
                {
                    omodel.HInterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0][0]);
                }

                // The entries are inserted before the header; both inserts and the update
                // procedure commit or roll back together.
                oCnK3.BeginTran();

                // Each line's HEntryID is taken as it is, so duplicate or zero values in
                // DetailColl are written as they are.
                foreach (ClsKf_SellOutBillSub_K3 oSubClass in DetailColl)
                {
                    oCnK3.RunProc("INSERT INTO ICStockBillEntry (" + "FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQty,FUnitID," + "FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote,FKFDate," + "FKFPeriod,FPeriodDate,FDCStockID,FDCSPID,FConsignPrice,FDiscountRate,FDiscountAmount,FConsignAmount,FOrgBillEntryID,FSNListID," + "FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FContractBillNo,FContractInterID,FContractEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID," + "FAllHookQTY,FCurrentHookQTY,FQtyMust,FSepcialSaleId,FAuxQtyInvoice,FQtyInvoice) " + "VALUES (" + omodel.HInterID.ToString() + "," + oSubClass.HEntryID.ToString() + "," + "'0'," + "'',''," + oSubClass.HMaterID.ToString() + ",0,'" + SqlText(oSubClass.HBatchNo) + "'," + oSubClass.HQty.ToString() + "," + oSubClass.HUnitID.ToString() + "," + oSubClass.HAuxQtyMust.ToString() + "," + oSubClass.HAuxQty.ToString() + ",0,"
                        + oSubClass.HSecQty.ToString() + "," + oSubClass.HAuxPlanPrice + "," + oSubClass.HPlanAmount + "," + oSubClass.HAuxPrice + "," + oSubClass.HAmount + ",'" + SqlText(oSubClass.HRemark) + "'," + "null,0,null,"
                        + oSubClass.HWhID + "," + oSubClass.HSPID + ",0,0,0,0,0,0,'" + SqlText(oSubClass.HSourceBillNo) + "','" + SqlText(oSubClass.HSourceTranType) + "'," + oSubClass.HSourceInterID + ","
                        + oSubClass.HSourceEntryID + ",'',0,0,'',0,0,0,0,"
                        + oSubClass.HQtyMust + ",0,0,0)");
                }

                // This is the same header layout as in ModifyBill, with the same fixed FBillerID
                // and the same culture-formatted date.
                oCnK3.RunProc("INSERT INTO ICStockBill("
                + "FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,"
                + "FSupplyID,FSaleStyle,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDCStockID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,"
                + "FVchInterID,FMultiCheckDate4,FMultiCheckDate5,FPOOrdBillNo,FMultiCheckDate6,FRelateBrID,FOrgBillInterID,FMarketingStyle,FSelTranType,FBrID,"
                + "FFetchAdd,FExplanation,FDeptID,FEmpID,FManagerID,FVIPCardID,FVIPScore,FHolisticDiscountRate,FPOSName,FWorkShiftId,"
                + "FLSSrcInterID,FNote) "
                + "VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + "'0'," + "'" + BillType + "',0,0,0,1,0,'"
                + omodel.HDate.ToString() + "'," + omodel.HSupID + ",0,null," + omodel.HSecManagerID + "," + omodel.HKeeperID + "," + lngFBillerID+ "," + omodel.HWHID
                + ",null,null,null,0,null,null,'',null,0,0,0,83,0,'" + SqlText(omodel.HAddress) + "','" + SqlText(omodel.HExplanation) + "'," + omodel.HDeptID.ToString() + ","
                + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + ",0,0,0,'',0,0,'" + SqlText(omodel.HRemark) + "')");

                // Runs after the header and entries are inserted, with the new key.
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");

                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            DataSet dsTemp;
            // Loads the header into omodel and the entries into DetailColl. A missing bill returns
            // false with a message and leaves both objects untouched.
            try
            {
                dsTemp = oCnK3.RunProcReturn("Select * from ICStockBill" + " Where FInterID=" + lngBillKey.ToString(), "ICStockBill");
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Every ID column is converted through isLong and every amount through isDoule,
                // both taking the value's string form.
                omodel.HInterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FInterID"].ToString());
                omodel.HBillNo = dsTemp.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                // FDate is parsed with Convert.ToDateTime, so a null or unparseable value throws
                // and is reported through the catch block.
                omodel.HDate = Convert.ToDateTime(dsTemp.Tables[0].Rows[0]["FDate"].ToString().Trim());
                omodel.HDeptID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FDeptID"].ToString());
                omodel.HEmpID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FEmpID"].ToString());
                omodel.HManagerID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FManagerID"].ToString());
                omodel.HSupID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FSupplyID"].ToString());
                // This is the reverse of the save mapping: FSManagerID fills HKeeperID and
                // FFManagerID fills HSecManagerID.
                omodel.HKeeperID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FSManagerID"].ToString());
                omodel.HSecManagerID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FFManagerID"].ToString());
                omodel.HWHID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FDCStockID"].ToString());
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["FExplanation"].ToString());
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["FNote"].ToString());
                omodel.HAddress = Pub_Class.ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["FFetchAdd"].ToString());

                // Looks up the maker's name in t_User by FBillerID. If no user matches, HMaker
                // keeps its previous value.
                DataSet dsTemp1 = oCnK3.RunProcReturn("select fname from t_User" + " where fuserid=" + Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FBillerID"]), "t_User");
                if (dsTemp1.Tables[0].Rows.Count != 0)
                {
                    omodel.HMaker = dsTemp1.Tables[0].Rows[0][0].ToString();
                }

                // The check date is kept as trimmed text, not parsed, so an empty value gives an
                // empty string.
                omodel.HCheckDate = dsTemp.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();
                // The checker's name is looked up only when FCheckerID is nonzero; zero clears
                // HChecker. A nonzero ID with no matching user leaves HChecker unchanged.
                if (Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FCheckerID"]) != 0)
                {
                    dsTemp1 = oCnK3.RunProcReturn("select fname from t_User" + " where fuserid=" + Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["FCheckerID"]), "t_User");
                    if (dsTemp1.Tables[0].Rows.Count != 0)
                    {
                        omodel.HChecker = dsTemp1.Tables[0].Rows[0][0].ToString();
                    }
                }
                else
                {
                    omodel.HChecker = "";
                }

                // The entries are read with the same key, and DetailColl is cleared only after the
                // header has been read successfully.
                dsTemp = oCnK3.RunProcReturn("Select * from ICStockBillEntry" + " Where FInterID=" + lngBillKey.ToString(), "ICStockBillEntry");
                // Clearing before the loop keeps lines from an earlier bill out of the list; a
                // bill with no entries ends with an empty list.
                DetailColl.Clear();
                for (int iPos = 0; iPos < dsTemp.Tables[0].Rows.Count; iPos++)
                {
                    ClsKf_SellOutBillSub_K3 oSubClass = new ClsKf_SellOutBillSub_K3();

                    oSubClass.HInterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FInterID"].ToString());
                    oSubClass.HEntryID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FEntryID"].ToString());
                    oSubClass.HMaterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FItemID"].ToString());
                    oSubClass.HAuxPropID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FAuxPropID"].ToString());
                    oSubClass.HUnitID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FUnitID"].ToString());
                    // The entry read also fills the order and auxiliary property fields, even
                    // though the save methods write those columns as fixed values.
                    oSubClass.HSecCoefficient = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FSecCoefficient"].ToString());
                    oSubClass.HBatchNo = dsTemp.Tables[0].Rows[iPos]["FBatchNo"].ToString().Trim();
                    oSubClass.HQty = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FQty"].ToString());
                    oSubClass.HQtyMust = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FQtyMust"].ToString());
                    oSubClass.HAuxQty = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FAuxqty"].ToString());
                    oSubClass.HAuxQtyMust = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FAuxQtyMust"].ToString());
                    oSubClass.HSecQty = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FSecQty"].ToString());
                    oSubClass.HAuxPrice = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FAuxprice"].ToString());
                    oSubClass.HAuxPlanPrice = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FAuxPlanPrice"].ToString());
                    oSubClass.HAmount = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FAmount"].ToString());
                    oSubClass.HPlanAmount = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["FPlanAmount"].ToString());
                    oSubClass.HWhID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FDCStockID"].ToString());
                    oSubClass.HSPID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FDCSPID"].ToString());
                    oSubClass.HRemark = dsTemp.Tables[0].Rows[iPos]["FNote"].ToString().Trim();
                    oSubClass.HSourceInterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FSourceInterId"].ToString());
                    oSubClass.HSourceEntryID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FSourceEntryID"].ToString());
                    oSubClass.HSourceBillNo = dsTemp.Tables[0].Rows[iPos]["FSourceBillNo"].ToString().Trim();
                    oSubClass.HSourceTranType = dsTemp.Tables[0].Rows[iPos]["FSourceTranType"].ToString().Trim();
                    oSubClass.HOrderInterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FOrderInterID"].ToString());
                    oSubClass.HOrderEntryID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["FOrderEntryID"].ToString());
                    oSubClass.HOrderBillNo = dsTemp.Tables[0].Rows[iPos]["FOrderBillNo"].ToString().Trim();

                    DetailColl.Add(oSubClass);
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

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            // Removes the header and entries for the key in one transaction. Deleting a key that
            // does not exist still reports success, and DeleteRelation is not called from here.
            try
            {
                oCnK3.BeginTran();

                // Both deletes must succeed before Commit; an error in either one rolls both back
                // and is rethrown.
                oCnK3.RunProc("Delete From icstockbill" + " where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From ICStockBillEntry" + " where FInterID=" + lngBillKey.ToString());

                sReturn = "删除单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 删除相应的下级单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override void DeleteRelation(ref string sReturn, Int64 lngBillKey)
        {
        }
        /// <summary>
        /// 查找单号是否重复
        /// </summary>
        /// <param name="sReturn">返回的结果信息</param>
        /// <param name="sBillNo">要查找的单号</param>
        /// <param name="oBillStatus">单据的状态(新增或已有单据)</param>
        /// <param name="lngBillKey">单据编号</param>
        /// <returns>true存在，false不存在</returns>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, Pub_Class.ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            // Returns true when another bill of type "21" already uses the number; sReturn carries
            // the result text.
            try
            {
                string strSql = "";
                DataSet dsTemp = null;
                // For a new bill, any row with the same type and number counts as a duplicate.
                if (oBillStatus == Pub_Class.ClsPub.Enum_BillStatus.Add)//新增单据
                {
                    strSql = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and " + "FBillNo ='" + SqlText(sBillNo) + "'";
                }
                else
                {
                    // For an existing bill, its own row is excluded, so saving a bill under its
                    // current number is not a duplicate. For example, with lngBillKey 500, only
                    // rows whose FInterID is not 500 are matched.
                    strSql = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and " + "FBillNo ='" + SqlText(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }

                dsTemp = oCnK3.RunProcReturn(strSql, "ICStockBill");
                if (dsTemp.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                sReturn = "单号未重复";
                return false;
            }
            catch (Exception ex)
            {
                // A query error also returns false, the same result as no duplicate, and only
                // sReturn shows that the check failed.
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 根据条码获取销售出库的相关信息
        /// </summary>
        /// <param name="sBarCode"></param>
        /// <returns></returns>
        public Model.ClsKf_SellOutBillSub_K3 get_SellOutInfoByBarCode(string sBarCode)
        {
            // Builds one line model from the first row of the barcode procedure, or returns null
            // when nothing is found or an error occurs.
            try
            {
                ClsKf_SellOutBillSub_K3 oModel = new ClsKf_SellOutBillSub_K3();
                // The result text is passed by reference into the shared ClsPub.sExeReturnInfo,
                // and this query runs through oCn rather than oCnK3.
                DataSet dsTemp = oCn.RunProcReturn("exec h_p_Kf_SellOutInfoByBarCode '" + SqlText(sBarCode) + "'", "xt_xtgnb", ref Pub_Class.ClsPub.sExeReturnInfo);
                // A null DataSet and an empty first table are both treated as not found, and only
                // the first row is used after this.
                if (dsTemp == null || dsTemp.Tables[0].Rows.Count == 0) return null;

                    // The procedure's HPrice and HQty columns fill the auxiliary price and
                    // quantity, HAuxPrice and HAuxQty; HQty on the model itself is not set here.
                    oModel.HAmount = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[0]["HAmount"]);

                    oModel.HAuxPrice = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[0]["HPrice"]);

                    oModel.HAuxQty = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[0]["HQty"]);
               

                // The barcode is copied from the input, not read from the result.
                oModel.HBarCode = sBarCode;
                oModel.HBatchNo = dsTemp.Tables[0].Rows[0]["HBatchNo"].ToString();
                oModel.HMaterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HMaterID"]);

                return oModel;
            }
            catch (Exception ex)
            {
                // The failure text is appended to the shared ClsPub.sExeReturnInfo instead of
                // replacing it, so earlier messages stay in front of it.
                Pub_Class.ClsPub.sExeReturnInfo = Pub_Class.ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 移动PDA新增
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            // Saves a bill from the PDA under the key already in omodel.HInterID; no new key is
            // allocated here, so the caller must set one first.
            try
            {

                oCnK3.BeginTran();

                // Only the header row is deleted first, so an earlier header with the same
                // FInterID is replaced and a repeated call leaves one header row.
                oCnK3.RunProc("Delete From ICStockBill " + " where FInterID=" + omodel.HInterID.ToString());

                // The entry rows do not come from DetailColl here. The procedure is given the key
                // and the escaped bill number instead, and it runs before the header insert.
                oCnK3.RunProc("EXEC h_p_Kf_SellOutBillSub_Insert_K3 "+omodel.HInterID.ToString()
                +","+"'"+SqlText(omodel.HBillNo)+"'"
                );

                // Unlike AddBill, this insert takes FBillerID from omodel.HBillerID and ignores
                // HDate. Fdate, FSettleDate and the last column get today's date as yyyy-mm-dd
                // text from convert style 120 truncated to varchar(10). FExplanation, FFetchAdd
                // and FConfirmMem are blank.
                oCnK3.RunProc("INSERT INTO ICStockBill ("
                + "FInterID,FBillNo,FBrNo,FTranType,FCancellation ,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate ,FSupplyID,FSaleStyle,FCheckDate,FConfirmDate ,"
                + "FFManagerID,FSManagerID,FBillerID,FConfirmer ,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 ,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 ,"
                + "FVchInterID,FPOOrdBillNo,FRelateBrID,FOrgBillInterID ,FMarketingStyle,FSelTranType,FPrintCount,FBrID,FFetchAdd ,FExplanation,FConfirmMem,"
                + "FDeptID,FEmpID,FManagerID ,FVIPCardID,FVIPScore,FHolisticDiscountRate,FPOSName ,FWorkShiftId,FLSSrcInterID,FPayCondition,FManageType,FSettleDate,FConsignee,FHeadSelfB0153 ) "
                + "VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'," + "'0'," + "'" + BillType + "',0,0,0,1,0,convert(varchar(10),getdate(),120),"
                + omodel.HSupID + ",101,Null,Null ,"
                + omodel.HSecManagerID + "," + omodel.HKeeperID + "," + omodel.HBillerID + ",0,null,null,null,null,null,null,0,'',0,0,12530,83,0,0,'','','',"
                + omodel.HDeptID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + ",0,0,0,'',0,0,0,0,convert(varchar(10),getdate(),120),0,convert(varchar(10),getdate(),120))");

                // This uses a different update procedure from AddBill and ModifyBill, and it takes
                // only the key; it runs inside the same transaction.
                oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_SellOut_New "+omodel.HInterID.ToString());

                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            DataSet dsTemp;
            // Loads the WMS scan rows for the key and bill type into DetailSubColl. No rows still
            // returns true, with an empty list.
            try
            {
                // with (nolock) reads without taking shared locks, so the rows may include changes
                // that are not yet committed. The HBillType filter keeps out rows stored for other
                // bill types under the same HInterID.
                dsTemp = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS  with (nolock) " + " Where HInterID=" + lngBillKey.ToString()+" and HBillType='"+BillType+"'", "Kf_ICStockBillSub_WMS");

                // The list is cleared only after the query succeeds, so a failed query leaves the
                // previous rows in place.
                DetailSubColl.Clear();
                for (int iPos = 0; iPos < dsTemp.Tables[0].Rows.Count; iPos++)
                {
                    ClsKf_SellOutBillScheme_K3 oClass = new ClsKf_SellOutBillScheme_K3();
                    oClass.HInterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HInterID"].ToString());
                    oClass.HEntryID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HEntryID"].ToString());
                    oClass.HItemID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HItemID"].ToString());
                    oClass.HBillType = dsTemp.Tables[0].Rows[iPos]["HBillType"].ToString();

                    oClass.HMaterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HMaterID"].ToString());
                    oClass.HProcID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HProcID"].ToString());
                    oClass.HWhID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HWhID"].ToString());
                    oClass.HGroupID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HGroupID"].ToString());
                    oClass.HQty = Pub_Class.ClsPub.isDoule(dsTemp.Tables[0].Rows[iPos]["HQty"].ToString());
                    oClass.HBarCode = dsTemp.Tables[0].Rows[iPos]["HBarCode"].ToString();
                    oClass.HAddr = dsTemp.Tables[0].Rows[iPos]["HAddr"].ToString();
                    oClass.HMaker = dsTemp.Tables[0].Rows[iPos]["HMaker"].ToString();
                    // HMakeDate goes through isDate on the string form; every other field follows
                    // the same pattern as the ShowBill entry mapping.
                    oClass.HMakeDate = Pub_Class.ClsPub.isDate(dsTemp.Tables[0].Rows[iPos]["HMakeDate"].ToString());

                    oClass.HSourceInterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HSourceInterID"].ToString());
                    oClass.HSourceEntryID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HSourceEntryID"].ToString());
                    oClass.HSourceBillType = dsTemp.Tables[0].Rows[iPos]["HSourceBillType"].ToString();
                    oClass.HSourceBillNo = dsTemp.Tables[0].Rows[iPos]["HSourceBillNo"].ToString();
                    oClass.HSourceItemID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[iPos]["HSourceItemID"].ToString());
                    DetailSubColl.Add(oClass);
                }

                // Success is reported whether zero or more rows were loaded; a not-found message
                // is never set here.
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
