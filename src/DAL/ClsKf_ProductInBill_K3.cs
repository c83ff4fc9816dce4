/*
 * Reads and writes production stock-in bills in the ICStockBill header table and the
 * ICStockBillEntry entry table, using BillType as the transaction type. The header is held in
 * omodel and the entries in DetailColl; ShowBill fills both, and AddBill and ModifyBill write both
 * back. The write methods work inside one transaction on oCnK3: they set sReturn, commit on
 * success, and on any exception roll back and rethrow. The PDA variants insert their entries
 * through stored procedures and then check the bill. The WMS methods use the separate oCn
 * connection and its Kf_ICStockBillSub_WMS rows, which are loaded into DetailSubColl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility;
using Pub_Class;
using System.Windows.Forms;
using Pub_Control;
using SQLHelper;

namespace DAL
{
    public class ClsKf_ProductInBill_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that every save method reads from and that ShowBill fills. Callers must set
        /// its fields before calling a save method.
        /// </summary>
        public Model.ClsKf_ProductInBillMain_K3 omodel = new Model.ClsKf_ProductInBillMain_K3();
        /// <summary>
        /// Entry rows written by AddBill and ModifyBill and rebuilt by ShowBill, which clears the
        /// list first.
        /// </summary>
        public List<Model.ClsKf_ProductInBillSub_K3> DetailColl = new List<Model.ClsKf_ProductInBillSub_K3>();
        /// <summary>
        /// WMS scheme rows filled only by ShowBill_Scheme.
        /// </summary>
        public List<Model.ClsKf_ProductInBillScheme_K3> DetailSubColl = new List<Model.ClsKf_ProductInBillScheme_K3>();

        /// <summary>
        /// Connection that carries the transactions for the ICStockBill reads and writes in this
        /// class.
        /// </summary>
        public ClsCNK3 oCnK3 = new ClsCNK3(); 

        /// <summary>
        /// Table keys point the base bill logic at the ICStockBill header and ICStockBillEntry
        /// entry tables; the other sub keys stay empty. BillType "2" becomes FTranType in the SQL
        /// and the first argument of p_UpdateBillRelateData.
        /// </summary>
        public ClsKf_ProductInBill_K3()
        {
            this.MvarItemKeySub = "ICStockBillEntry";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "ICStockBill";
            this.MvarReportTitle = "产品入库单";
            this.BillType = "2";
        }

        ~ClsKf_ProductInBill_K3()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Escapes text for a quoted SQL literal by doubling each single quote, so a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Looks up the biller ID from the current user name. This read runs before
                // BeginTran, on oK3Cn rather than oCnK3.
                DataSet oDSet = ((ClsSqlHelper)oK3Cn).RunProcReturn("select top 1 fuserid from t_User where fname='"+SqlText(ClsPub.CurUserName)+"'","t_User");
                if (oDSet.Tables[0].Rows.Count != 0)
                {
                    omodel.HBillerID = ClsPub.isLong(oDSet.Tables[0].Rows[0][0]);
                }
                else
                {
                    // When no t_User row matches the current name, a fixed biller ID is used
                    // instead.
                    omodel.HBillerID = 16394;
                }

                this.omodel.HBillType = BillType;

                // Everything from here to Commit is one transaction, so a failed delete or insert
                // leaves the old bill in place after the rollback.
                this.oCnK3.BeginTran();

                this.omodel.HInterID = lngBillKey;

                // Deletes the existing header and entries and rebuilds them under the same
                // FInterID, instead of updating rows in place. An entry removed from DetailColl is
                // therefore gone after the save.
                this.oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + lngBillKey.ToString());
                this.oCnK3.RunProc("Delete From ICStockBillEntry  where FInterID=" + lngBillKey.ToString());

                // Each entry is stamped with the bill key before its insert SQL is built, so
                // entries and header share one FInterID.
                foreach (Model.ClsKf_ProductInBillSub_K3 oElem in this.DetailColl)
                {
                    oElem.HInterID = this.omodel.HInterID;
                    this.oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillSubSQL_ProdIn(oElem, ClsPub.VersionNum));
                }

                // The header goes in after all entries, followed by the two procedures that
                // refresh related data for this InterID.
                this.oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_ProdIn(this.omodel, ClsPub.VersionNum));
                this.oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + this.omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");

                // Receives both the InterID and the biller ID found above.
                this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_ProdIn_New " + this.omodel.HInterID.ToString()+","+this.omodel.HBillerID.ToString());

                sReturn = "修改单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception oEx)
            {
                // The message is stored and the transaction rolled back, then the exception is
                // rethrown. Callers therefore see a failure as an exception, not as a false
                // return.
                sReturn = oEx.Message;
                this.oCnK3.RollBack();
                throw oEx;
            }
        }

        public override bool AddBill(ref string sReturn)
        {
            try
            {
                string  sSql = "";
                // Same biller lookup as in ModifyBill, with the same fallback ID when no user row
                // is found.
                DataSet oDSet = ((ClsSqlHelper)oK3Cn).RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlText(ClsPub.CurUserName) + "'", "t_User");
                if (oDSet.Tables[0].Rows.Count != 0)
                {
                    omodel.HBillerID = ClsPub.isLong(oDSet.Tables[0].Rows[0][0]);
                }
                else
                {
                    omodel.HBillerID = 16394;
                }

                this.omodel.HBillType = BillType;

                //获取最大号
                DataSet oDSet1 = ((ClsSqlHelper)this.oCnK3).RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)", "xt_xtgnb");
                // The new InterID comes from GetICMaxNumOld, called before the transaction starts.
                // If that query returns no row, HInterID keeps whatever value omodel already held.
                if (oDSet1.Tables[0].Rows.Count != 0)
                {
                    this.omodel.HInterID = ClsPub.isLong(oDSet1.Tables[0].Rows[0][0]);
                }

                this.oCnK3.BeginTran();
                // Entries are written first, each tagged with the new InterID, then the header and
                // the related-data procedures follow, as in ModifyBill.
                foreach (Model.ClsKf_ProductInBillSub_K3 oElem in this.DetailColl)
                {
                    oElem.HInterID = this.omodel.HInterID;
                    this.oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillSubSQL_ProdIn(oElem, ClsPub.VersionNum));
                    sSql = oElem.HSourceBillType;
                }

                this.oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_ProdIn(this.omodel, ClsPub.VersionNum));
                this.oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + this.omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");

                this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_ProdIn_New " + this.omodel.HInterID.ToString() + "," + this.omodel.HBillerID.ToString());


                sReturn = "新增单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception oEx)
            {
                sReturn = oEx.Message;
                this.oCnK3.RollBack();
                throw oEx;
            }
        }

        /// <summary>
        /// Loads one bill into omodel and DetailColl. Returns false with a message only when no
        /// header row exists; other failures set sReturn and rethrow.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDSet = this.oCnK3.RunProcReturn("Select * from ICStockBill Where FInterID=" + lngBillKey.ToString(), "ICStockBill");
                if (oDSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                this.omodel.HInterID = ClsPub.isLong(oDSet.Tables[0].Rows[0]["FInterID"]);
                this.omodel.HBillNo = oDSet.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                this.omodel.HDate = ClsPub.isDate(oDSet.Tables[0].Rows[0]["FDate"]);
                this.omodel.HRemark = oDSet.Tables[0].Rows[0]["FNote"].ToString().Trim();

                // These two IDs go through ToString before isLong, so a DBNull becomes an empty
                // string before the conversion.
                omodel.HEmpID =ClsPub.isLong((object)oDSet.Tables[0].Rows[0]["FEmpID"].ToString());
                omodel.HManagerID =ClsPub.isLong((object)oDSet.Tables[0].Rows[0]["FManagerID"].ToString());
                omodel.FDCStockID = ClsPub.isLong(oDSet.Tables[0].Rows[0]["FDCStockID"]);
                omodel.FDeptID = ClsPub.isLong(oDSet.Tables[0].Rows[0]["FDeptID"]);
                omodel.FFManagerID = ClsPub.isLong(oDSet.Tables[0].Rows[0]["FFManagerID"]);
                omodel.FSManagerID = ClsPub.isLong(oDSet.Tables[0].Rows[0]["FSManagerID"]);
                omodel.FSelTranType = ClsPub.isLong(oDSet.Tables[0].Rows[0]["FSelTranType"]);

                //初始制单人
                DataSet oDSet1 = this.oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(oDSet.Tables[0].Rows[0]["FBillerID"]), "t_User");
                // The maker name is set only when the FBillerID user exists; otherwise HMaker
                // keeps its previous value.
                if (oDSet1.Tables[0].Rows.Count != 0)
                {
                    this.omodel.HMaker = oDSet1.Tables[0].Rows[0][0].ToString();
                }

                this.omodel.HCheckDate = oDSet.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();
                // The checker name is looked up only for a nonzero FCheckerID; a zero ID clears
                // HChecker. A nonzero ID with no user row leaves HChecker unchanged.
                if (ClsPub.isLong(oDSet.Tables[0].Rows[0]["FCheckerID"]) != 0)
                {
                    DataSet oDSet2 = this.oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(oDSet.Tables[0].Rows[0]["FCheckerID"]) + "", "t_User");
                    if (oDSet2.Tables[0].Rows.Count != 0)
                    {
                        this.omodel.HChecker = oDSet2.Tables[0].Rows[0][0].ToString();
                    }
                }
                else
                {
                    this.omodel.HChecker = "";
                }

                //单据表身
                DataSet oDSetSub = this.oCnK3.RunProcReturn("Select * from ICStockBillEntry Where FInterID=" + lngBillKey.ToString(), "ICStockBillEntry");
                // Cleared before loading, so the list holds only the entries of this bill, and it
                // stays empty when the bill has no entries.
                this.DetailColl.Clear();

                for (int i = 0; i < oDSetSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_ProductInBillSub_K3 oEntry = new Model.ClsKf_ProductInBillSub_K3();
                    oEntry.HInterID = ClsPub.isLong(oDSetSub.Tables[0].Rows[i]["FInterID"].ToString());
                    oEntry.HEntryID = ClsPub.isLong(oDSetSub.Tables[0].Rows[i]["FEntryID"].ToString());
                    oEntry.Famount = ClsPub.isDoule(oDSetSub.Tables[0].Rows[i]["Famount"].ToString());
                    oEntry.Fauxprice = ClsPub.isDoule(oDSetSub.Tables[0].Rows[i]["Fauxprice"].ToString());
                    oEntry.Fauxqty = ClsPub.isDoule(oDSetSub.Tables[0].Rows[i]["Fauxqty"].ToString());
                    oEntry.FBatchNo = oDSetSub.Tables[0].Rows[i]["FBatchNo"].ToString().Trim();
                    oEntry.FDCStockID = ClsPub.isLong(oDSetSub.Tables[0].Rows[i]["FDCStockID"].ToString());
                    oEntry.HSPID = ClsPub.isLong(oDSetSub.Tables[0].Rows[i]["FDCSPID"].ToString());
                    oEntry.FItemID = ClsPub.isLong(oDSetSub.Tables[0].Rows[i]["FItemID"].ToString());
                    oEntry.FUnitID = ClsPub.isLong(oDSetSub.Tables[0].Rows[i]["FUnitID"].ToString());
                    oEntry.Fnote = oDSetSub.Tables[0].Rows[i]["Fnote"].ToString().Trim();

                    oEntry.FICMOInterID = ClsPub.isLong(oDSetSub.Tables[0].Rows[i]["FICMOInterID"].ToString());
                    oEntry.FICMOBillNo = oDSetSub.Tables[0].Rows[i]["FICMOBillNo"].ToString().Trim();
                    oEntry.HSourceInterID = ClsPub.isLong(oDSetSub.Tables[0].Rows[i]["FSourceInterID"].ToString());
                    oEntry.HSourceEntryID = ClsPub.isLong(oDSetSub.Tables[0].Rows[i]["FSourceEntryID"].ToString());
                    // The entry's FSourceTranType is held in HSourceBillType.
                    oEntry.HSourceBillType = oDSetSub.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();
                    oEntry.HSourceBillNo = oDSetSub.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();
                    
                    this.DetailColl.Add(oEntry);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception oEx)
            {
                sReturn = oEx.Message;
                throw oEx;
            }
        }

        /// <summary>
        /// Declared virtual, not override, and removes both the header and its entries in one
        /// transaction; deleting a key that has no rows still commits and returns true.
        /// </summary>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                this.oCnK3.BeginTran();
                //删除单据
                this.oCnK3.RunProc("Delete From  icstockbill where FInterID=" + lngBillKey.ToString());
                this.oCnK3.RunProc("Delete From  ICStockBillEntry where FInterID=" + lngBillKey.ToString());

                sReturn = "删除单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception oEx)
            {
                sReturn = oEx.Message;
                this.oCnK3.RollBack();
                throw oEx;
            }
        }

        /// <summary>
        /// Intentionally empty, so nothing besides the two bill tables is touched for relations.
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
        }

        /// <summary>
        /// Returns true when the bill number is already used by another bill of the same BillType.
        /// </summary>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSql = "";
                // When adding, any existing row with the number counts as a duplicate. In other
                // states the current lngBillKey is excluded, so a bill saved again under its own
                // number passes.
                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                {
                    sSql = "Select FInterID from ICStockBill where FTranType='" + this.BillType + "' and FBillNo ='" +
                        SqlText(sBillNo) + "'";
                }
                else
                {
                    sSql = "Select FInterID from ICStockBill where FTranType='" + this.BillType + "' and FBillNo ='" +
                        SqlText(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }

                DataSet oDSet = this.oCnK3.RunProcReturn(sSql, "ICStockBill");
                if (oDSet.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }

                sReturn = "单号未重复";
                return false;
            }
            catch (Exception oEx)
            {
                // An error also returns false, with the exception message in sReturn, so the
                // message is the only way to tell an error from a free number.
                sReturn = oEx.Message;
                return false;
            }
        }




        /// <summary>
        /// Builds a partial entry from a bar code through h_p_Kf_ProductInInfoByBarCode on oCn.
        /// Only amount, price, quantity, bar code, batch and item ID are filled.
        /// </summary>
        public Model.ClsKf_ProductInBillSub_K3 get_SellOutInfoByBarCode(string sBarCode)
        {
            try
            {
                Model.ClsKf_ProductInBillSub_K3 oElem = new Model.ClsKf_ProductInBillSub_K3();
                DataSet oDSet = ((ClsSqlHelper)this.oCn).RunProcReturn("exec h_p_Kf_ProductInInfoByBarCode '" + SqlText(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                // A null DataSet or an empty result gives null, the same as a failed call.
                if (oDSet == null || oDSet.Tables[0].Rows.Count == 0)
                {
                    return null;
                }

                oElem.Famount = ClsPub.isDoule(oDSet.Tables[0].Rows[0]["HAmount"]);
                oElem.Fauxprice = ClsPub.isDoule(oDSet.Tables[0].Rows[0]["HPrice"]);
                oElem.Fauxqty = ClsPub.isDoule(oDSet.Tables[0].Rows[0]["HQty"]);
                oElem.HBarCode = sBarCode;
                oElem.FBatchNo = oDSet.Tables[0].Rows[0]["HBatchNo"].ToString();
                oElem.FItemID = ClsPub.isLong(oDSet.Tables[0].Rows[0]["HMaterID"]);

                return oElem;
            }
            catch (Exception oEx)
            {
                // The failure is appended to the shared ClsPub.sExeReturnInfo instead of replacing
                // it, so earlier messages remain.
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo+"根据条码获取相应信息失败！"+oEx.Message;
                return null;
            }
        }

        /// <summary>
        /// PDA save: omodel.HInterID, HBillNo, FDeptID, FFManagerID, FSManagerID and HBillerID must
        /// already be set, because no biller lookup or number fetch happens here.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                this.oCnK3.BeginTran();
                // Removes any header with this InterID first, so a repeated call rewrites the
                // header instead of adding a second one.
                this.oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + this.omodel.HInterID.ToString());

                // Entry rows are created by this procedure from the InterID and bill number, not
                // from DetailColl. The header INSERT that follows writes FROB 1 and sets both
                // Fdate and FHeadSelfA0230 to today's date as a yyyy-mm-dd string, using convert
                // style 120 cut to 10 characters.
                this.oCnK3.RunProc("EXEC h_p_Kf_ProdInBillSub_Insert_K3 " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "'");
                this.oCnK3.RunProc("INSERT INTO ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation ,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate ,FDeptID,FCheckDate ,FFManagerID,FSManagerID,FBillerID ,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 ,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 ,FVchInterID,FSelTranType,FManageType,FPrintCount,FHeadSelfA0230 )"
                    + " VALUES (" + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "','0','" + BillType + "',0,0,0,1,0,convert(varchar(10),getdate(),120),"
                    + omodel.FDeptID.ToString() + ",Null ,"
                    + omodel.FFManagerID.ToString() + "," + omodel.FSManagerID.ToString() + "," + omodel.HBillerID.ToString() + ",null,null,null,null,null,null,0,85,0,0,convert(varchar(10),getdate(),120))");

               
                // Called with the InterID only, unlike AddBill and ModifyBill, which also pass the
                // biller ID.
                this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_ProdIn_New " + this.omodel.HInterID.ToString());

               


                // The bill is checked inside the same transaction, so a failed check also rolls
                // back the inserted rows.
                this.oCnK3.RunProc("EXEC h_p_Kf_ProdInBill_Check_K3 " + this.omodel.HInterID.ToString());


                
                sReturn = "新增单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception oEx)
            {
                sReturn = oEx.Message;
                this.oCnK3.RollBack();
                throw oEx;
            }
        }

        /// <summary>
        /// Matches AddBill_PDA except for two points: entries come from the red-entry procedure,
        /// and the header is written with FROB -1 instead of 1. The same omodel fields must be set
        /// beforehand.
        /// </summary>
        public bool AddBill_PDA_Red(ref string sReturn)
        {
            try
            {
                this.oCnK3.BeginTran();
                this.oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + this.omodel.HInterID.ToString());

                this.oCnK3.RunProc("EXEC h_p_Kf_ProdInBillSub_Red_Insert_K3 " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "'");
                this.oCnK3.RunProc("INSERT INTO ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation ,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate ,FDeptID,FCheckDate ,FFManagerID,FSManagerID,FBillerID ,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 ,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 ,FVchInterID,FSelTranType,FManageType,FPrintCount,FHeadSelfA0230 )"
                    + " VALUES (" + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "','0','" + BillType + "',0,0,0,-1,0,convert(varchar(10),getdate(),120),"
                    + omodel.FDeptID.ToString() + ",Null ,"
                    + omodel.FFManagerID.ToString() + "," + omodel.FSManagerID.ToString() + "," + omodel.HBillerID.ToString() + ",null,null,null,null,null,null,0,85,0,0,convert(varchar(10),getdate(),120))");


                this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_ProdIn_New " + this.omodel.HInterID.ToString());




                this.oCnK3.RunProc("EXEC h_p_Kf_ProdInBill_Check_K3 " + this.omodel.HInterID.ToString());



                sReturn = "新增单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception oEx)
            {
                sReturn = oEx.Message;
                this.oCnK3.RollBack();
                throw oEx;
            }
        }

        /// <summary>
        /// Runs on oCn rather than oCnK3. It inserts the WMS sub rows for this InterID, BillType
        /// and bill number, then calls the status procedure with 0 as its second argument, all in
        /// one transaction.
        /// </summary>
        public bool AddBill_WMS_PDA(ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();

                this.oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_Insert "+this.omodel.HInterID.ToString()+",'"+BillType+
                    "','"+SqlText(this.omodel.HBillNo)+"'");
                this.oCn.RunProc("EXEC h_p_K3_ProductIn_Status_UPDate "+this.omodel.HInterID.ToString()
                    +",0,'"+BillType+"'");
                
                sReturn = "新增成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception oEx)
            {
                sReturn = oEx.Message;
                this.oCn.RollBack();
                throw oEx;
            }
        }

        /// <summary>
        /// Reads the WMS rows for this key and BillType without taking locks (nolock), so
        /// uncommitted rows can appear. They replace the previous contents of DetailSubColl, and
        /// the method rethrows on failure just like ShowBill.
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDSet = this.oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString()+" and HBillType='"+BillType+"'", "Kf_ICStockBillSub_WMS");

                this.DetailSubColl.Clear();
                for (int i = 0; i < oDSet.Tables[0].Rows.Count; i++)
                {
                    Model.ClsKf_ProductInBillScheme_K3 oEntry = new Model.ClsKf_ProductInBillScheme_K3();
                    oEntry.HInterID =ClsPub.isLong(oDSet.Tables[0].Rows[i]["HInterID"].ToString());
                    oEntry.HEntryID =ClsPub.isLong(oDSet.Tables[0].Rows[i]["HEntryID"].ToString());
                    oEntry.HItemID =ClsPub.isLong(oDSet.Tables[0].Rows[i]["HItemID"].ToString());
                    oEntry.HBillType = oDSet.Tables[0].Rows[i]["HBillType"].ToString();
                    oEntry.HMaterID =ClsPub.isLong(oDSet.Tables[0].Rows[i]["HMaterID"].ToString());
                    oEntry.HProcID = ClsPub.isLong(oDSet.Tables[0].Rows[i]["HProcID"].ToString());
                    oEntry.HWhID =ClsPub.isLong(oDSet.Tables[0].Rows[i]["HWhID"].ToString());
                    oEntry.HGroupID =ClsPub.isLong(oDSet.Tables[0].Rows[i]["HGroupID"].ToString());
                    oEntry.HQty =ClsPub.isDoule(oDSet.Tables[0].Rows[i]["HQty"].ToString());
                    oEntry.HBarCode = oDSet.Tables[0].Rows[i]["HBarCode"].ToString();
                    oEntry.HAddr = oDSet.Tables[0].Rows[i]["HAddr"].ToString();
                    oEntry.HMaker=oDSet.Tables[0].Rows[i]["HMaker"].ToString();
                    oEntry.HMakeDate =ClsPub.isDate(oDSet.Tables[0].Rows[i]["HMakeDate"].ToString());
                    oEntry.HSourceInterID =ClsPub.isLong(oDSet.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oEntry.HSourceEntryID =ClsPub.isLong(oDSet.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oEntry.HSourceBillType = oDSet.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    oEntry.HSourceBillNo=oDSet.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    oEntry.HSourceItemID =ClsPub.isLong(oDSet.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    this.DetailSubColl.Add(oEntry);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception oEx)
            {
                sReturn = oEx.Message;
                throw oEx;
            }
        }
    }
}
