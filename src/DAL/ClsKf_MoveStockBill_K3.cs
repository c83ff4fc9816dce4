/*
 * Reads and writes inventory transfer bills in the ICStockBill header table and the
 * ICStockBillEntry line table, with BillType "41" as the transaction type. The header sits in
 * omodel and the lines in DetailColl. ShowBill fills both from the database, and AddBill and
 * ModifyBill write them back. The PDA variants instead build lines through stored procedures,
 * keyed by omodel.HInterID and HBillNo, which the caller must set first. The WMS methods work
 * through the separate oCn connection and fill DetailSubColl from Kf_ICStockBillSub_WMS. Every
 * write runs as BeginTran, then statements, then Commit, with RollBack when an exception occurs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SQLHelper;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Stock transfer bill data access built on ClsXt_BaseBill, which supplies BillType, the
    /// table-key fields and the oK3Cn and oCn connections used below.
    /// </summary>
    public class ClsKf_MoveStockBill_K3:ClsXt_BaseBill
    {
        /// <summary>
        /// Bill header shared by all methods: ShowBill overwrites it, while AddBill, ModifyBill and
        /// the PDA methods read from it and set HBillerID, HBillType and HInterID on it.
        /// </summary>
        public ClsKf_MoveStockBillMain_K3 omodel = new ClsKf_MoveStockBillMain_K3();
        /// <summary>
        /// Bill lines. AddBill and ModifyBill overwrite each line's HInterID with the header key
        /// before inserting it, and ShowBill clears and refills the list.
        /// </summary>
        public List<ClsKf_MoveStockBillSub_K3> DetailColl = new List<ClsKf_MoveStockBillSub_K3>();
        /// <summary>
        /// WMS scan rows, filled only by ShowBill_Scheme and cleared at the start of each call.
        /// </summary>
        public List<ClsKf_MoveStockBillScheme_K3> DetailSubColl = new List<ClsKf_MoveStockBillScheme_K3>();
        /// <summary>
        /// Connection for every ICStockBill read and write; BeginTran, Commit and RollBack in one
        /// method all go through this same instance.
        /// </summary>
        public ClsCNK3 oCnK3 = new ClsCNK3();

        /// <summary>
        /// BillType "41" is written as FTranType, filters IsExistBillNo and is passed to
        /// p_UpdateBillRelateData and the WMS procedures, so changing it changes which rows all of
        /// these touch.
        /// </summary>
        public ClsKf_MoveStockBill_K3()
        {
            this.MvarItemKeySub = "ICStockBillEntry";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "ICStockBill";
            this.MvarReportTitle = "调拨单";
            this.BillType = "41";
        }

        ~ClsKf_MoveStockBill_K3()
        {
            this.DetailColl=null;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, and turns null
        /// into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Replaces an existing bill by deleting its header and lines and re-inserting them under
        /// the same FInterID, so the key stays the same. Returns false with the exception message
        /// in sReturn after rolling back.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //处理单据主表
                DataSet oDs = this.oK3Cn.RunProcReturn("select top 1 fuserid from t_User where fname='"+SqlText(Pub_Class.ClsPub.CurUserName)+"'", "t_User");
                // The biller is the t_User row whose fname equals the current user name; if no row
                // matches, the fixed id 16394 is used.
                if (oDs.Tables[0].Rows.Count != 0)
                {
                    omodel.HBillerID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0][0]);
                }
                else
                {
                    omodel.HBillerID =16394 ;
                }
                omodel.HBillType = this.BillType;
                // The user lookup runs before BeginTran and through oK3Cn, so only the deletes and
                // inserts below fall under this transaction; if an insert fails, the rollback also
                // undoes the deletes.
                oCnK3.BeginTran();
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From ICStockBillEntry  where FInterID=" + lngBillKey.ToString());
                // Set before the loop so every line is inserted with the same key as the header.
                omodel.HInterID = lngBillKey;
                //处理单据子表
                foreach (ClsKf_MoveStockBillSub_K3 o in DetailColl)
                {
                    o.HInterID = omodel.HInterID;
                    // K3_BaseFun builds the INSERT text from the line and VersionNum, so the
                    // statement's shape depends on the version number.
                    oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillSubSQL_MoveStock(o, Pub_Class.ClsPub.VersionNum));
                }
                oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_MoveStock(omodel, Pub_Class.ClsPub.VersionNum));
                // Runs only after both tables are written, passing the bill type, the key and both
                // table names.
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");

                // Each save gives the header a new FUUID, even when the bill is modified rather
                // than added.
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());

                sReturn = "修改单据成功！";

                // sReturn is set before Commit; if Commit throws, the catch block replaces the
                // message with the error.
                oCnK3.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCnK3.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Adds a new bill. It takes a fresh FInterID from GetICMaxNum, then writes lines, header
        /// and related data in one transaction, returning false with the message on failure.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                DataSet oDs = this.oK3Cn.RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlText(Pub_Class.ClsPub.CurUserName) + "'", "t_User");
                if (oDs.Tables[0].Rows.Count != 0)
                {
                    omodel.HBillerID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0][0]);
                }
                else
                {
                    omodel.HBillerID =16394 ;
                }


                omodel.HBillType = this.BillType;
                // GetICMaxNum returns the new key in an output parameter, and ltrim turns it into
                // a one-row, one-column result that isLong parses. This runs before BeginTran.
                DataSet oDs1 = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNum 'ICStockBill', @InterID output, 1  select ltrim(@InterID)", "GetICMaxNum");
                // Reads Rows[0] without a row-count check; an empty result throws and is handled
                // by the catch block.
                omodel.HInterID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[0][0]);
                oCnK3.BeginTran();
                //处理单据子表
                foreach (ClsKf_MoveStockBillSub_K3 o in DetailColl)
                {
                    o.HInterID = omodel.HInterID;
                    oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillSubSQL_MoveStock(o, Pub_Class.ClsPub.VersionNum));
                }
                //写单据主表
                oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_MoveStock(omodel, Pub_Class.ClsPub.VersionNum));

                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());

                sReturn = "新增单据成功！";

                oCnK3.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCnK3.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Loads the header into omodel and the lines into DetailColl. Returns false with a message
        /// when no header row has that FInterID, in which case omodel and DetailColl are left
        /// untouched.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //处理单据主表
                DataSet oDs = this.oCnK3.RunProcReturn("Select * from ICStockBill Where FInterID=" + lngBillKey.ToString(), "ICStockBill");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["FInterID"]);
                omodel.HBillNo = oDs.Tables[0].Rows[0]["FBillNo"].ToString();
                // A null Fdate makes Convert.ToDateTime throw, which makes ShowBill return false
                // with the exception message.
                omodel.HDate = Convert.ToDateTime(oDs.Tables[0].Rows[0]["Fdate"]);
                omodel.HRemark = oDs.Tables[0].Rows[0]["FNote"].ToString().Trim();
                omodel.HDeptID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["FDeptID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["FEmpID"]);
                // FFManagerID maps to HSecManagerID and FSManagerID to HKeeperID; AddBill_PDA
                // writes the two fields back to those same columns.
                omodel.HSecManagerID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["FFManagerID"]);
                omodel.HKeeperID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["FSManagerID"]);
                omodel.HCheckDate = oDs.Tables[0].Rows[0]["FCheckDate"].ToString();

                // If the biller id has no t_User row, HMaker keeps whatever value omodel already
                // had.
                DataSet oDs2 = this.oCnK3.RunProcReturn("select fname from t_User where fuserid=" + Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["FBillerID"]), "t_User");
                if (oDs2.Tables[0].Rows.Count != 0)
                {
                    omodel.HMaker = oDs2.Tables[0].Rows[0][0].ToString();                     
                }
                
                omodel.HCheckDate = oDs.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();
                // A checker id of 0 means no checker, so HChecker is cleared. A nonzero id with no
                // t_User row leaves the previous HChecker in place.
                if (Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["FCheckerID"]) != 0)
                {
                    DataSet oDs3 = this.oCnK3.RunProcReturn("select fname from t_User where fuserid=" + Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[0]["FCheckerID"]), "t_User");
                    if (oDs3.Tables[0].Rows.Count != 0)
                    {
                        omodel.HChecker = oDs3.Tables[0].Rows[0][0].ToString();  
                    }
                }
                else
                {
                    omodel.HChecker = "";
                }
                
                //处理单据子表
                DataSet oDs1 = this.oCnK3.RunProcReturn("Select * from ICStockBillEntry Where FInterID=" + lngBillKey.ToString(), "ICStockBillEntry");
                // Cleared so that calling ShowBill again replaces the lines instead of adding to
                // them.
                DetailColl.Clear();
                for (int i = 0; i < oDs1.Tables[0].Rows.Count; i++)
                {
                    ClsKf_MoveStockBillSub_K3 oSub = new ClsKf_MoveStockBillSub_K3();
                    oSub.HInterID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FInterID"].ToString());
                    oSub.HEntryID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FEntryID"].ToString());
                    oSub.HMaterID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FItemID"].ToString());
                    oSub.HPropertyID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FAuxPropID"].ToString());
                    oSub.HUnitID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FUnitID"].ToString());
                    // The FDC columns fill HWHID and HSPID, and the FSC columns fill HSCWHID and
                    // HSCSPID.
                    oSub.HWHID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FDCStockID"].ToString());
                    oSub.HSPID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FDCSPID"].ToString());
                    oSub.HSCWHID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FSCStockID"].ToString());
                    oSub.HSCSPID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FSCSPID"].ToString());
                    oSub.HRemark = oDs1.Tables[0].Rows[i]["FNote"].ToString().Trim();
                    oSub.HQty = Pub_Class.ClsPub.isDoule(oDs1.Tables[0].Rows[i]["Fauxqty"].ToString());
                    // HQtyMust is read from the same Fauxqty column as HQty, so both start out
                    // equal.
                    oSub.HQtyMust =Pub_Class.ClsPub.isDoule(oDs1.Tables[0].Rows[i]["Fauxqty"].ToString());
                    oSub.HPrice = Pub_Class.ClsPub.isDoule(oDs1.Tables[0].Rows[i]["Fauxprice"].ToString());
                    oSub.HMoney = Pub_Class.ClsPub.isDoule(oDs1.Tables[0].Rows[i]["FAmount"].ToString());
                    oSub.HBatchNo = oDs1.Tables[0].Rows[i]["FBatchNo"].ToString().Trim();
                    oSub.HSourceInterID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FSourceInterId"].ToString());
                    oSub.HSourceEntryID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["FSourceEntryID"].ToString());
                    oSub.HSourceBillType = oDs1.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();
                    oSub.HSourceBillNo = oDs1.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();

                    this.DetailColl.Add(oSub);
                }

                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                return false;
            }
        }

        /// <summary>
        /// 验证是否存在重复的单据号码
        /// </summary>
        public virtual bool IsExistBillNo(ref string sReturn,string sBillNo ,Pub_Class.ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
            {
                try
                {
                    string sSql = "";
                    if (oBillStatus == Pub_Class.ClsPub.Enum_BillStatus.Add)
                    {
                        sSql = "Select FInterID from ICStockBill where FTranType='" + this.BillType + "' and FBillNo ='" + SqlText(sBillNo) + "'";
                    }
                    else
                    {
                        sSql = "Select FInterID from ICStockBill where FTranType='" + this.BillType + "' and FBillNo ='" + SqlText(sBillNo) + "' and FInterID<>" + lngBillKey.ToString() ;
                    }

                    DataSet da = this.oCnK3.RunProcReturn(sSql, "ICStockBill");
                    if (da.Tables[0].Rows.Count != 0)
                    {
                        sReturn ="单号重复";
                        return true ;                        
                    }
                    sReturn ="单号未重复";
                    return false;
                }
                catch (Exception Err)
                {
                    sReturn =Err.Message ;
                    return false;
                    
                }
            }      
        
        /// <summary>
        /// 删除单据
        /// </summary>
        public virtual bool DeleteBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                
                    this.oCnK3.BeginTran();
                    this.oCnK3.RunProc("Delete From  icstockbill where FInterID=" + lngBillKey.ToString());
                    this.oCnK3.RunProc("Delete From  ICStockBillEntry where FInterID=" + lngBillKey.ToString());
                    sReturn = "删除单据成功！";
                    this.oCnK3.Commit();

                    return true;
                
                
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCnK3.RollBack();
                throw ex;
            }
        } 

        /// <summary>
        /// 删除相关订单对应业务流程信息
        /// </summary>
        public override void DeleteRelation(ref string sReturn,long lngBillKey)
        {
            
        }


        /// <summary>
        /// Requires omodel.HInterID, HBillNo and the header ids to be set by the caller; DetailColl
        /// is not used. Any existing header with that key is deleted first, so a repeat call
        /// replaces the header. Lines come from h_p_Kf_MoveStockBillSub_Insert_K3, and the bill is
        /// then passed to the relation and check procedures. Errors are rethrown after rollback.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                    this.oCnK3.BeginTran();
                    this.oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());
                    this.oCnK3.RunProc("EXEC h_p_Kf_MoveStockBillSub_Insert_K3 " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                    // Fdate and FHeadSelfD0134 both get today's date as a yyyy-mm-dd string
                    // (convert style 120), FCheckDate is NULL, and the remaining columns are
                    // literals.
                    this.oCnK3.RunProc("INSERT INTO ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation ,FStatus,FUpStockWhenSave,FHookStatus,Fdate,FCheckDate ,FFManagerID,FSManagerID,FBillerID ,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 ,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 ,FVchInterID,FSelTranType,FBrID,FDeptID ,FEmpID,FRefType,FPrintCount,FHeadSelfD0134 ) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0','" + this.BillType + "',0,0,0,0,convert(varchar(10),getdate(),120),Null," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HBillerID.ToString() + ",null,null,null,null,null,null,0,83,0," + omodel.HDeptID.ToString() + "," + omodel.HEmpID.ToString() + ",12561,0,convert(varchar(10),getdate(),120))");
                    this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_MoveStock_New " + omodel.HInterID.ToString());
                    // The check procedure runs last, after the relation data has been updated.
                    this.oCnK3.RunProc("EXEC h_p_Kf_MoveStockBill_Check_K3 " + omodel.HInterID.ToString());
                    sReturn = "新增单据成功！";
                    this.oCnK3.Commit();

                    return true;
                
                
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Same steps as AddBill_PDA, except that the relation update calls
        /// h_p_K3_UpdateBillRelateData_MoveStock_Back_New.
        /// </summary>
        public bool AddBill_PDA_Back(ref string sReturn)
        {
            try
            {

                this.oCnK3.BeginTran();
                this.oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());
                this.oCnK3.RunProc("EXEC h_p_Kf_MoveStockBillSub_Insert_K3 " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");
                this.oCnK3.RunProc("INSERT INTO ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation ,FStatus,FUpStockWhenSave,FHookStatus,Fdate,FCheckDate ,FFManagerID,FSManagerID,FBillerID ,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3 ,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6 ,FVchInterID,FSelTranType,FBrID,FDeptID ,FEmpID,FRefType,FPrintCount,FHeadSelfD0134 ) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0','" + this.BillType + "',0,0,0,0,convert(varchar(10),getdate(),120),Null," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HBillerID.ToString() + ",null,null,null,null,null,null,0,83,0," + omodel.HDeptID.ToString() + "," + omodel.HEmpID.ToString() + ",12561,0,convert(varchar(10),getdate(),120))");
                this.oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_MoveStock_Back_New " + omodel.HInterID.ToString());
                this.oCnK3.RunProc("EXEC h_p_Kf_MoveStockBill_Check_K3 " + omodel.HInterID.ToString());
                sReturn = "新增单据成功！";
                this.oCnK3.Commit();

                return true;


            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Runs on oCn rather than oCnK3: a single procedure call with the header key, BillType and
        /// the bill number, wrapped in its own transaction.
        /// </summary>
        public bool AddBill_WMS_PDA(ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                this.oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_Insert " + omodel.HInterID.ToString()+ ",'"+this.BillType +"','"+SqlText(omodel.HBillNo) +"'");
                sReturn = "新增成功！";
                this.oCn.Commit();
                return true;


            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Row-level overload keyed by a source bill and entry. The row insert and the status
        /// update take the same three arguments and commit or roll back together.
        /// </summary>
        public bool AddBill_WMS_PDA(long sHSourceInterID,long sHSourceEntryID,ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                this.oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_RowInsert " + sHSourceInterID.ToString() + "," + sHSourceEntryID.ToString() + ",'" + this.BillType + "'");
                this.oCn.RunProc("EXEC h_p_K3_MoveStock_Status_UPDate " + sHSourceInterID.ToString() + "," + sHSourceEntryID.ToString() + ",'" + this.BillType + "'");
                sReturn = "新增成功！";
                this.oCn.Commit();
                return true;


            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                this.oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Loads the WMS scan rows for this key and BillType into DetailSubColl through oCn. On
        /// error it sets sReturn and rethrows.
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            //处理单据子表
            try
            {
                // WITH (NOLOCK) reads without taking shared locks in SQL Server, so the result can
                // include rows from transactions that have not yet committed.
                DataSet oDs1 = this.oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_ICStockBillSub_WMS");
                DetailSubColl.Clear();
                for (int i = 0; i < oDs1.Tables[0].Rows.Count; i++)
                {
                    ClsKf_MoveStockBillScheme_K3 oSub = new ClsKf_MoveStockBillScheme_K3();
                    oSub.HInterID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HInterID"].ToString());
                    oSub.HEntryID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HEntryID"].ToString());
                    oSub.HItemID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HItemID"].ToString());
                    oSub.HBillType = oDs1.Tables[0].Rows[i]["HBillType"].ToString();
                    oSub.HMaterID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HMaterID"].ToString());
                    oSub.HProcID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HProcID"].ToString());
                    oSub.HWhID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HWhID"].ToString());
                    oSub.HGroupID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HGroupID"].ToString());
                    oSub.HQty = Pub_Class.ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HQty"].ToString());
                    oSub.HBarCode = oDs1.Tables[0].Rows[i]["HBarCode"].ToString();
                    oSub.HAddr = oDs1.Tables[0].Rows[i]["HAddr"].ToString();
                    oSub.HMaker = oDs1.Tables[0].Rows[i]["HMaker"].ToString();
                    // HMakeDate is parsed from the column's string form with isDate.
                    oSub.HMakeDate =Pub_Class.ClsPub.isDate(oDs1.Tables[0].Rows[i]["HMakeDate"].ToString());
                    oSub.HSourceInterID =Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oSub.HSourceEntryID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oSub.HSourceBillType = oDs1.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    oSub.HSourceBillNo = oDs1.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    oSub.HSourceItemID = Pub_Class.ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSourceItemID"].ToString());
                   
                    this.DetailSubColl.Add(oSub);
                }

                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                throw Err;
            }
        }

    }
}
