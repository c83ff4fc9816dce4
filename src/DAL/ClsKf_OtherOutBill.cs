/*
 * Reads and writes bills with FTranType 29 in the ICStockBill header table and the
 * ICStockBillEntry detail table. Every SQL statement is built as a string and run through the
 * oCnK3 field. Header values live in omodel and detail lines in DetailColl. ShowBill fills both
 * from the database, while AddBill and ModifyBill write them back, so callers set these fields
 * before saving. Each write runs between BeginTran and Commit, with RollBack in the catch, and
 * reports its outcome through the ref string sReturn. The PDA methods write headers whose other
 * rows come from stored procedures, and the WMS methods and ShowBill_Scheme work through oCn on
 * Kf_ICStockBillSub_WMS, filling DetailSubColl.
 */
using System;
using System.Collections.Generic;

using SQLHelper;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// Derives from ClsXt_BaseBill and overrides its ModifyBill, AddBill, ShowBill and
    /// DeleteRelation; the constructor hands the base class the table names and bill type.
    /// </summary>
    public class ClsKf_OtherOutBill_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the current bill. ShowBill overwrites its fields, and the save methods read
        /// the bill number, date and person and department ids from it. AddBill and ModifyBill
        /// assign HInterID themselves, but the PDA methods use whatever HInterID the caller left
        /// here.
        /// </summary>
        public ClsKf_OtherOutBillMain_K3 omodel = new ClsKf_OtherOutBillMain_K3();
        /// <summary>
        /// Detail lines of the current bill. ShowBill clears and refills this list, and AddBill and
        /// ModifyBill insert one ICStockBillEntry row per item. Each row uses the item's HEntryID
        /// as it stands, because no method here assigns entry numbers.
        /// </summary>
        public List<ClsKf_OtherOutBillSub_K3> DetailColl = new List<ClsKf_OtherOutBillSub_K3>();
        /// <summary>
        /// Rows loaded by ShowBill_Scheme from Kf_ICStockBillSub_WMS; none of the save methods here
        /// read from this list.
        /// </summary>
        public List<ClsKf_OtherOutBillScheme_K3> DetailSubColl = new List<ClsKf_OtherOutBillScheme_K3>();
        /// <summary>
        /// Connection for all ICStockBill and ICStockBillEntry statements; each write method opens
        /// and closes its own transaction on it.
        /// </summary>
        public ClsCNK3 oCnK3 = new ClsCNK3();

        /// <summary>
        /// Sets the base header key to ICStockBill and the detail key to ICStockBillEntry, and
        /// leaves the extra detail keys empty. BillType "29" is later concatenated into FTranType
        /// filters and procedure arguments.
        /// </summary>
        public ClsKf_OtherOutBill_K3()
        {
            MvarItemKeySub = "ICStockBillEntry";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "ICStockBill";
            MvarReportTitle = "其他出库单";
            this.BillType="29";
        }
        /// <summary>
        /// Clears the detail list reference when the object is finalized.
        /// </summary>
        ~ClsKf_OtherOutBill_K3()
        {         
            DetailColl = null;            
        }

        /// <summary>
        /// Makes a value fit inside a quoted SQL literal by doubling each single quote, so a'b
        /// becomes a''b. A null value becomes an empty string, so a null field is written as ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Rewrites bill lngBillKey in place by deleting its header and detail rows and then
        /// inserting them again from omodel and DetailColl under the same FInterID. The reinserted
        /// header gets fixed values: FTranType 29, FROB 1, FUpStockWhenSave 1, FStatus 0 and a null
        /// FCheckDate. Fdate is HDate.ToShortDateString(), whose text follows the current culture.
        /// Returns true, or false with the exception message in sReturn.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //先删除单据
                long i = 0;

                // The transaction opens before the deletes, so a failed insert also restores the
                // deleted rows on rollback.
                oCnK3.BeginTran();
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From ICStockBillEntry  where FInterID=" + lngBillKey.ToString());

                //再新增单据
                omodel.HInterID = lngBillKey;
                //ICStockBill主档
                oCnK3.RunProc("INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0',29,0,0,1,1,0,'" + omodel.HDate.ToShortDateString() 
                    + "'," + omodel.HSupplyID + ",Null," + omodel.HFManagerID + "," + omodel.HSManagerID + "," + omodel.HBillerID.ToString() + "," + omodel.HDeptID.ToString() + ",0,Null,Null,Null,Null,Null,0,Null,'',0,0,0," + omodel.HManagerID + "," + omodel.HEmpID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HRemark) + "') ");


                //ICStockBillEntry明细表
                foreach (ClsKf_OtherOutBillSub_K3 omodelsub in this.DetailColl)
                {
                    // Writes one detail row per DetailColl item, keyed by the header id and the
                    // item's HEntryID. The source and order columns get fixed empty or zero values
                    // instead of the item's HSource fields, so source links that ShowBill read are
                    // not written back. FDCStockID and FDCSPID come from the item.
                    oCnK3.RunProc("INSERT INTO ICStockBillEntry (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote,FKFDate,FKFPeriod,FPeriodDate,FDCStockID,FDCSPID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID)VALUES ("
                        + omodel.HInterID.ToString() + "," + omodelsub.HEntryID.ToString() + ",'0','',''," + omodelsub.HMaterID + "," + omodelsub.HPropertyID + ",'" +
                        SqlText(omodelsub.HBatchNo) + "'," + omodelsub.HQtyMust + "," + omodelsub.HQty + "," + omodelsub.HUnitID + "," + omodelsub.HAuxQtyMust + "," +
                        omodelsub.HAuxqty + ",0,0," + omodelsub.HAuxPlanPrice + ",0," + omodelsub.HAuxprice + "," + omodelsub.HAmount + ",'" + SqlText(omodelsub.HRemark) + "'" +
                        ",Null,0,Null," + omodelsub.HDCStockID + "," + omodelsub.HDCSPID + ",0,'',0,0,0,'',0,0)");
                }

                // Runs p_UpdateBillRelateData with BillType, the id and both table names. It runs
                // after all rows exist and inside the same transaction, so its work rolls back
                // with them.
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + this.BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");

                // Gives the header a new NEWID() value in FUUID on every save, so a modified bill
                // ends up with a different FUUID than before.
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());

                // sReturn is set before Commit; if Commit throws, the catch replaces it with the
                // error text and the method returns false.
                sReturn = "修改单据成功！";
                oCnK3.Commit();

                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                // Undoes everything since BeginTran, including the two deletes.
                oCnK3.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Creates a new bill: takes a new id from GetICMaxNumOld, then inserts the header, the
        /// detail rows, the related-data call and FUUID the same way ModifyBill does. Returns true,
        /// or false with the exception message in sReturn.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                //获取单据内码
                long i = 0;
                // The id is fetched before BeginTran, so it sits outside the transaction and a
                // later rollback does not undo what GetICMaxNumOld did. The output parameter is
                // passed through ltrim, so the query returns one cell holding the id as text.
                System.Data.DataSet dsTemp = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)", "GetICMaxNumOld");
                // isLong turns that cell into the id kept in omodel.HInterID; the header, every
                // detail row and the later statements all use this value.
                omodel.HInterID = Pub_Class.ClsPub.isLong(dsTemp.Tables[0].Rows[0][0]);

                //开始事务
                oCnK3.BeginTran();

                //ICStockBill主档
                oCnK3.RunProc("INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0',29,0,0,1,1,0,'" + omodel.HDate.ToShortDateString()
                           + "'," + omodel.HSupplyID + ",Null,"+omodel.HFManagerID+ ","+omodel.HSManagerID+"," + omodel.HBillerID.ToString() + "," + omodel.HDeptID.ToString() + ",0,Null,Null,Null,Null,Null,0,Null,'',0,0,0," + 
                           omodel.HManagerID + "," + omodel.HEmpID + ",'" + SqlText(omodel.HExplanation)  + "','" + SqlText(omodel.HRemark) + "') ");


                //ICStockBillEntry明细表
                foreach (ClsKf_OtherOutBillSub_K3 omodelsub in this.DetailColl)
                {
                    // Same detail insert as in ModifyBill, keyed by the new HInterID and each
                    // item's own HEntryID.
                    oCnK3.RunProc("INSERT INTO ICStockBillEntry (FInterID,FEntryID,FBrNo,FMapNumber,FMapName,FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,Fnote,FKFDate,FKFPeriod,FPeriodDate,FDCStockID,FDCSPID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FOrderBillNo,FOrderInterID,FOrderEntryID)VALUES ("
                        + omodel.HInterID.ToString() + "," + omodelsub.HEntryID.ToString() + ",'0','',''," + omodelsub.HMaterID + "," + omodelsub.HPropertyID + ",'" +
                        SqlText(omodelsub.HBatchNo) + "'," + omodelsub.HQtyMust + "," + omodelsub.HQty + "," + omodelsub.HUnitID + "," + omodelsub.HAuxQtyMust + "," +
                        omodelsub.HAuxqty + ",0,0," + omodelsub.HAuxPlanPrice + ",0," + omodelsub.HAuxprice + "," + omodelsub.HAmount + ",'" + SqlText(omodelsub.HRemark) + "'" +
                        ",Null,0,Null," + omodelsub.HDCStockID + "," + omodelsub.HDCSPID + ",0,'',0,0,0,'',0,0)");
                }

                // Runs after the header and all detail rows exist, within the transaction.
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + this.BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");

                // A fresh FUUID is stamped last, after the related-data procedure.
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());

                sReturn = "新增单据成功！";
                oCnK3.Commit();

                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                oCnK3.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Loads bill lngBillKey. It reads the header row into omodel, looks up the maker and
        /// checker names in t_User, and then replaces DetailColl with the entry rows. Returns false
        /// with a message when the header is missing or any step throws. Fields that this method
        /// does not set keep their earlier values in omodel.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                System.Data.DataSet dsShow;
                dsShow = oCnK3.RunProcReturn("Select * from ICStockBill Where FInterID=" + lngBillKey.ToString(), "ICStockBill");

                // A missing header returns before omodel or DetailColl is touched, so both keep
                // their previous contents.
                if (dsShow.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FInterID"].ToString());
                omodel.HBillNo = dsShow.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                // Convert.ToDateTime parses the text of Fdate; an empty or null Fdate becomes ""
                // and throws, which lands in the catch.
                omodel.HDate = Convert.ToDateTime(dsShow.Tables[0].Rows[0]["Fdate"].ToString().Trim());
                omodel.HRemark = dsShow.Tables[0].Rows[0]["FNote"].ToString().Trim();
                omodel.HDeptID = Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FDeptID"].ToString());
                omodel.HEmpID = Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FEmpID"].ToString());
                omodel.HManagerID = Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FManagerID"].ToString());
                omodel.HSupplyID = Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FSupplyID"].ToString());
                omodel.HFManagerID = Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FFManagerID"].ToString());
                omodel.HSManagerID = Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FSManagerID"].ToString());
                omodel.HBillerID = Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FBillerID"].ToString());
                // The header's HSCWHID is read from column FDCStockID, although none of the header
                // inserts here write that column.
                omodel.HSCWHID = Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FDCStockID"].ToString());
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(dsShow.Tables[0].Rows[0]["FExplanation"].ToString());
                // FROB goes through isBool. AddBill, ModifyBill and AddBill_PDA write 1 to this
                // column, and AddBill_PDA_Red writes -1.
                omodel.HRedBlueFlag = Pub_Class.ClsPub.isBool(dsShow.Tables[0].Rows[0]["FROB"].ToString());

                System.Data.DataSet dsType;
                // HMaker is set only when the biller id matches a t_User row; otherwise it keeps
                // its earlier value.
                dsType = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FBillerID"]), "t_User");
                if (dsType.Tables[0].Rows.Count != 0)
                {
                    omodel.HMaker = dsType.Tables[0].Rows[0][0].ToString();
                }

                // The check date is kept as text, so a null FCheckDate becomes an empty string.
                omodel.HCheckDate = dsShow.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();
                // A zero or unparsable checker id clears HChecker. A non-zero id with no t_User
                // row leaves HChecker unchanged.
                if (Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FCheckerID"]) != 0)
                {
                    System.Data.DataSet dsType2;
                    dsType2 = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + Pub_Class.ClsPub.isLong(dsShow.Tables[0].Rows[0]["FCheckerID"]), "t_User");
                    if (dsType2.Tables[0].Rows.Count != 0)
                    {
                        omodel.HChecker = dsType2.Tables[0].Rows[0][0].ToString();
                    }
                }
                else
                {
                    omodel.HChecker = "";
                }


                // DetailColl is cleared only after this query returns, so a failed query leaves
                // the old lines in place. A conversion error partway through the loop leaves the
                // list partly filled.
                System.Data.DataSet dsShowDetail = oCnK3.RunProcReturn("Select * from ICStockBillEntry Where FInterID=" + lngBillKey.ToString(), "ICStockBillEntry");
                DetailColl.Clear();
                for (int i = 0; i < dsShowDetail.Tables[0].Rows.Count; i = i + 1)
                {
                    ClsKf_OtherOutBillSub_K3 omodelSub = new ClsKf_OtherOutBillSub_K3();
                    omodelSub.HInterID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["FInterID"].ToString());
                    omodelSub.HEntryID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["FEntryID"].ToString());
                    omodelSub.HMaterID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["FItemID"].ToString());
                    omodelSub.HPropertyID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["FAuxPropID"].ToString());
                    omodelSub.HUnitID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["FUnitID"].ToString());
                    omodelSub.HSecUnitRate = Pub_Class.ClsPub.isDoule(dsShowDetail.Tables[0].Rows[i]["FSecCoefficient"].ToString());
                    omodelSub.HDCStockID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["FDCStockID"].ToString());
                    // On detail lines HSCWHID comes from FSCStockID, while the header's HSCWHID
                    // came from FDCStockID.
                    omodelSub.HSCWHID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["FSCStockID"].ToString());
                    omodelSub.HRemark = dsShowDetail.Tables[0].Rows[i]["FNote"].ToString().Trim();
                    omodelSub.HQty = Pub_Class.ClsPub.isDoule(dsShowDetail.Tables[0].Rows[i]["FQty"].ToString());
                    omodelSub.HQtyMust = Pub_Class.ClsPub.isDoule(dsShowDetail.Tables[0].Rows[i]["FQtyMust"].ToString());
                    omodelSub.HAuxprice = Pub_Class.ClsPub.isDoule(dsShowDetail.Tables[0].Rows[i]["Fauxprice"].ToString());
                    omodelSub.HAmount = Pub_Class.ClsPub.isDoule(dsShowDetail.Tables[0].Rows[i]["FAmount"].ToString());
                    omodelSub.HBatchNo = dsShowDetail.Tables[0].Rows[i]["FBatchNo"].ToString().Trim();
                    // The source ids and bill number are read for display here, but the detail
                    // inserts above write zero or empty values to these columns.
                    omodelSub.HSourceInterID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["FSourceInterId"].ToString());
                    omodelSub.HSourceEntryID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["FSourceEntryID"].ToString());
                    omodelSub.HSourceBillType = dsShowDetail.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();
                    omodelSub.HSourceBillNo = dsShowDetail.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();
                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                return false;
            }
        }

        /// <summary>
        /// Checks whether another ICStockBill row with this BillType already uses sBillNo, and
        /// returns true on a match. In Add mode any match counts. In any other mode the row whose
        /// FInterID is lngBillKey is excluded, so a bill being edited does not clash with itself.
        /// An exception also returns false, with the error text in sReturn, so false alone does not
        /// prove the number is free.
        /// </summary>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, Pub_Class.ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSQLBillNo = "";
                if (oBillStatus == Pub_Class.ClsPub.Enum_BillStatus.Add)
                {
                    // FTranType is compared with BillType as a quoted string, giving
                    // FTranType='29' for this class.
                    sSQLBillNo = "Select FInterID from ICStockBill where FTranType='" + this.BillType + "' and FBillNo ='" + SqlText(sBillNo) + "'";
                }
                else//修改单据
                {
                    sSQLBillNo = "Select FInterID from ICStockBill where FTranType='" + this.BillType + "' and FBillNo ='" + SqlText(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }

                System.Data.DataSet odataset = oCnK3.RunProcReturn(sSQLBillNo, "ICStockBill");
                if (odataset.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                else
                {
                    sReturn = "单号未重复";
                    return false;
                }

            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                return false;
            }
        }

        /// <summary>
        /// Deletes the detail rows and then the header of lngBillKey in one transaction. Unlike the
        /// overrides above, a failure rolls back and rethrows, so the caller gets an exception
        /// instead of false.
        /// </summary>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {            
            //删除K3单据
            try
            { 
                oCnK3.BeginTran();

                oCnK3.RunProc("Delete From  ICStockBillEntry where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From  icstockbill where FInterID=" + lngBillKey.ToString());

                sReturn = "删除单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                oCnK3.RollBack();
                // throw ex rethrows the same exception object, but its stack trace restarts at
                // this line.
                throw ex;
            }
            
        }

        /// <summary>
        /// Nothing is done here when the base class asks for relations to be removed.
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
        }

        /// <summary>
        /// Saves a header under omodel.HInterID, which must already be set because nothing here
        /// assigns it. Any header with that id is deleted first. Then
        /// h_p_Kf_OtherOutBillSub_Insert_K3 runs with the id and bill number, the header is
        /// inserted and FUUID is stamped, and h_p_Kf_OtherOutBill_Check_K3 runs last. Any error
        /// rolls back and rethrows.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
         
            try
            {
                oCnK3.BeginTran();

                // Only the header is deleted here; detail rows for the id are not touched by this
                // method's own SQL.
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());

                // Runs before the header row exists and receives only the id and the quoted bill
                // number.
                oCnK3.RunProc("EXEC h_p_Kf_OtherOutBillSub_Insert_K3 " + omodel.HInterID.ToString() + ",'"+SqlText(omodel.HBillNo)+"'");

                // Differs from AddBill's header in a few columns. FUpStockWhenSave is 0, and
                // FManageType and FPrintCount are 0. Fdate and FHeadSelfB0939 take the server's
                // current date as yyyy-mm-dd, from convert style 120 cut to 10 characters, instead
                // of HDate.
                oCnK3.RunProc("INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote,FManageType,FPrintCount,FHeadSelfB0939) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0',29,0,0,0,1,0,convert(varchar(10),getdate(),120)"
                           + "," + omodel.HSupplyID + ",Null," + omodel.HFManagerID + "," + omodel.HSManagerID + "," + omodel.HBillerID.ToString() + "," + omodel.HDeptID.ToString() + ",0,Null,Null,Null,Null,Null,0,Null,'',0,0,0," + omodel.HManagerID + "," + omodel.HEmpID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HRemark) + "',0,0,convert(varchar(10),getdate(),120)) ");
                // FUUID is stamped right after the insert and before the check procedure runs.
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());

                // Runs last in the transaction, so an error raised here rolls back the delete, the
                // procedure's rows and the header together.
                oCnK3.RunProc("EXEC h_p_Kf_OtherOutBill_Check_K3 " + omodel.HInterID.ToString());

                sReturn = "新增单据成功！";
                oCnK3.Commit();

                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Same sequence as AddBill_PDA, but it calls h_p_Kf_OtherOutBillSub_Red_Insert_K3 and
        /// writes the header with FROB -1. It also rolls back and rethrows on error.
        /// </summary>
        public bool AddBill_PDA_Red(ref string sReturn)
        {

            try
            {
                oCnK3.BeginTran();

                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());

                oCnK3.RunProc("EXEC h_p_Kf_OtherOutBillSub_Red_Insert_K3 " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                // The only difference from the AddBill_PDA header is FROB: -1 here instead of 1.
                oCnK3.RunProc("INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote,FManageType,FPrintCount,FHeadSelfB0939) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0',29,0,0,0,-1,0,convert(varchar(10),getdate(),120)"
                           + "," + omodel.HSupplyID + ",Null," + omodel.HFManagerID + "," + omodel.HSManagerID + "," + omodel.HBillerID.ToString() + "," + omodel.HDeptID.ToString() + ",0,Null,Null,Null,Null,Null,0,Null,'',0,0,0," + omodel.HManagerID + "," + omodel.HEmpID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HRemark) + "',0,0,convert(varchar(10),getdate(),120)) ");
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());

                oCnK3.RunProc("EXEC h_p_Kf_OtherOutBill_Check_K3 " + omodel.HInterID.ToString());

                sReturn = "新增单据成功！";
                oCnK3.Commit();

                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Runs h_p_Kf_ICStockBillSub_WMS_Insert with omodel.HInterID, BillType as a quoted string
        /// and the bill number. It runs through oCn rather than oCnK3, so it commits in its own
        /// transaction, apart from any ICStockBill writes.
        /// </summary>
        public bool AddBill_WMS_PDA(ref string sReturn)
        {

            try
            {
                oCn.BeginTran();

                oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_Insert " + omodel.HInterID.ToString() + ",'" + this.BillType + "','" + SqlText(omodel.HBillNo) + "'");
                
                sReturn = "新增成功！";
                oCn.Commit();

                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                oCn.RollBack();
                throw ex;
            }
        }


        /// <summary>
        /// Overload keyed by a source bill id and entry id. It runs
        /// h_p_Kf_ICStockBillSub_WMS_RowInsert and then h_p_K3_OtherOut_Status_UPDate with the same
        /// three arguments in one oCn transaction, so both commit or both roll back. Errors are
        /// rethrown.
        /// </summary>
        public bool AddBill_WMS_PDA(long sHSourceInterID, long sHSourceEntryID, ref string sReturn)
        {

            try
            {
                oCn.BeginTran();

                oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_RowInsert " + sHSourceInterID.ToString() + ","+ sHSourceEntryID.ToString() + ",'" + this.BillType + "'");
                oCn.RunProc("EXEC h_p_K3_OtherOut_Status_UPDate " + sHSourceInterID.ToString() + "," + sHSourceEntryID.ToString() + ",'" + this.BillType + "'");
                
                sReturn = "新增成功！";
                oCn.Commit();

                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                oCn.RollBack();
                throw ex;
            }
        }


        /// <summary>
        /// Replaces DetailSubColl with the Kf_ICStockBillSub_WMS rows whose HInterID is lngBillKey
        /// and whose HBillType equals BillType. The read goes through oCn with the nolock hint, so
        /// it can see rows not yet committed. An empty result still counts as success with an empty
        /// list. Unlike ShowBill, errors are rethrown after sReturn is set.
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                System.Data.DataSet dsShowDetail = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + this.BillType + "'" , "Kf_ICStockBillSub_WMS");
                // The list is cleared only after the query returns, so a failed query leaves the
                // earlier rows in place.
                DetailSubColl.Clear();
                
                for (int i = 0; i < dsShowDetail.Tables[0].Rows.Count; i = i + 1)
                {
                    ClsKf_OtherOutBillScheme_K3 omodelSub = new ClsKf_OtherOutBillScheme_K3();
                    omodelSub.HInterID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HInterID"].ToString());
                    omodelSub.HEntryID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodelSub.HItemID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HItemID"].ToString());
                    omodelSub.HBillType = dsShowDetail.Tables[0].Rows[i]["HBillType"].ToString();
                    omodelSub.HMaterID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodelSub.HProcID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HProcID"].ToString());
                   
                    omodelSub.HWhID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HWhID"].ToString());
                    omodelSub.HGroupID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HGroupID"].ToString());
                    omodelSub.HQty = Pub_Class.ClsPub.isDoule(dsShowDetail.Tables[0].Rows[i]["HQty"].ToString());

                    omodelSub.HBarCode = dsShowDetail.Tables[0].Rows[i]["HBarCode"].ToString();
                    omodelSub.HAddr = dsShowDetail.Tables[0].Rows[i]["HAddr"].ToString();
                    omodelSub.HMaker = dsShowDetail.Tables[0].Rows[i]["HMaker"].ToString();
                    // isDate parses the text form of HMakeDate.
                    omodelSub.HMakeDate = Pub_Class.ClsPub.isDate(dsShowDetail.Tables[0].Rows[i]["HMakeDate"].ToString());

                    omodelSub.HSourceInterID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    omodelSub.HSourceEntryID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    omodelSub.HSourceBillType = dsShowDetail.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    omodelSub.HSourceBillNo = dsShowDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    omodelSub.HSourceItemID = Pub_Class.ClsPub.isLong(dsShowDetail.Tables[0].Rows[i]["HSourceItemID"].ToString()); 
                    // Each row read is appended in the order the query returned it, since the
                    // query has no ORDER BY.
                    DetailSubColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message.ToString();
                throw ex;
            }
        }
        
    }
}
