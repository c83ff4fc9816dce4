/*
 * Loads and saves "other inbound" stock bills in the ICStockBill header table and the
 * ICStockBillEntry line table. The header lives in omodel and the lines in DetailColl. AddBill and
 * ModifyBill first resolve the current user's id. Then, in one transaction on oCnK3, they insert
 * every line, insert the header, run p_UpdateBillRelateData and stamp a fresh FUUID, and any
 * exception rolls all of it back. ShowBill reverses this by filling omodel and DetailColl from
 * those tables. The PDA variants let stored procedures build the lines from the bill id and
 * number, then insert the header and run a check procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Bill handler built on ClsXt_BaseBill. Each instance keeps the bill it is working on in its
    /// public fields, so callers fill or read omodel and the lists before and after each call.
    /// </summary>
    public class ClsKf_OtherInBill_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// 表示主表的一条记录的对象变量
        /// </summary>
        public ClsKf_OtherInBillMain_K3 omodel = new ClsKf_OtherInBillMain_K3();

        /// <summary>
        /// 表示从表多条记录的对象变量
        /// </summary>
        public List<ClsKf_OtherInBillSub_K3> DetailColl = new List<ClsKf_OtherInBillSub_K3>();
        /// <summary>
        /// Scheme rows filled by ShowBill_Scheme from Kf_ICStockBillSub_WMS, kept apart from the
        /// ICStockBillEntry lines in DetailColl.
        /// </summary>
        public List<ClsKf_OtherInBillScheme_K3> DetailSubColl = new List<ClsKf_OtherInBillScheme_K3>();
        /// <summary>
        /// Connection for the transactional work. BeginTran, RunProc, Commit and RollBack all go
        /// through this one object, so every statement between BeginTran and Commit in a method
        /// commits or rolls back together.
        /// </summary>
        public ClsCNK3 oCnK3 = new ClsCNK3();
        /// <summary>
        /// ClsKf_OtherInBill_K3的构造方法
        /// </summary>
        public ClsKf_OtherInBill_K3()
        {
            // Names the line table; the header table is set just below, and both match the tables
            // the SQL in this class reads and writes.
            MvarItemKeySub = "ICStockBillEntry";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            
            MvarItemKey = "ICStockBill";
            MvarReportTitle = "其他入库单";
            // The bill type is spliced into SQL. It is unquoted in the p_UpdateBillRelateData call
            // and quoted in the FTranType filter, and it is copied into omodel.HBillType before
            // each save.
            BillType = "10";
        }

        /// <summary>
        /// ClsKf_OtherInBill_K3的析构方法
        /// </summary>
        ~ClsKf_OtherInBill_K3()
        {
            // The finalizer only drops the reference to the line list.
            DetailColl = null;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value stays one SQL string literal: "it's" becomes
            // "it''s" inside the quotes. A null input becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="lngBillKey">单据标识</param>
        /// <param name="sReturn">返回结果</param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Looks up the maker's user id by the logged-in user name. This query goes through
                // oK3Cn, not oCnK3, so it runs outside the transaction begun below.
                DataSet o = oK3Cn.RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlText(ClsPub.CurUserName) + "'", "t_User");
                if (o.Tables[0].Rows.Count != 0)
                {
                    omodel.HBillerID = ClsPub.isLong(o.Tables[0].Rows[0][0]);
                }
                else
                {
                    // Falls back to a fixed id when no t_User row matches the current name.
                    omodel.HBillerID = 16394;
                }
                omodel.HBillType = BillType;
                //修改数据
                oCnK3.BeginTran();
                // Editing is a full replace: the old header and all old lines are deleted and
                // rewritten under the same FInterID, so any line missing from DetailColl is gone
                // after the save.
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From ICStockBillEntry  where FInterID=" + lngBillKey.ToString());
                // Keeps the caller's key so the rewritten bill keeps its identity.
                omodel.HInterID = lngBillKey;

                foreach (ClsKf_OtherInBillSub_K3 o2 in DetailColl)
                {
                    // Each line is stamped with the header key before its INSERT text is
                    // generated, so the generated SQL ties the line to this bill.
                    o2.HInterID = omodel.HInterID;
                    oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillSubSQL_OtherIn(o2, ClsPub.VersionNum));
                }
                // The header INSERT runs after all lines are written, with SQL built from omodel
                // and the version number.
                oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_OtherIn(omodel, ClsPub.VersionNum));
                // Passes the bill type, the bill id and both table names to the database procedure
                // after the rows exist.
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");
                // A new GUID is written on every save, so an edited bill does not keep its old
                // FUUID.
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());
                sReturn = "修改单据成功！";
                // sReturn is set before Commit. If Commit throws, the catch replaces the message
                // with the error text.
                oCnK3.Commit();

                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                // Undoes the deletes and inserts of this attempt. Failure is reported through
                // sReturn and a false result rather than by throwing.
                oCnK3.RollBack();
                return false;
            }
        }
        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="sReturn">返回结果</param>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                DataSet o = oK3Cn.RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlText(ClsPub.CurUserName) + "'", "t_User");
                if (o.Tables[0].Rows.Count != 0)
                {
                    omodel.HBillerID = ClsPub.isLong(o.Tables[0].Rows[0][0]);
                }
                else
                {
                    omodel.HBillerID = 16394;
                }
                omodel.HBillType = BillType;
                //增加数据
                DataSet oTemp = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)", "GetICMaxNumOld");
                omodel.HInterID = ClsPub.isLong(oTemp.Tables[0].Rows[0][0]);

                // Lines and header are written in the same order as in ModifyBill, minus the
                // deletes.
                oCnK3.BeginTran();
                foreach (ClsKf_OtherInBillSub_K3 o2 in DetailColl)
                {
                    o2.HInterID = omodel.HInterID;
                    oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillSubSQL_OtherIn(o2, ClsPub.VersionNum));
                }
                oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_OtherIn(omodel, ClsPub.VersionNum));
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());
                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                oCnK3.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        /// <param name="lngBillKey">单据标识</param>
        /// <param name="sReturn">返回信息</param>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Reads the header row by key. A missing bill returns false with a message and leaves
            // omodel and DetailColl as they were.
            try
            {
                //显示主表数据
                DataSet oTemp = oCnK3.RunProcReturn("Select * from ICStockBill Where FInterID=" + lngBillKey.ToString(), "ICStockBill");
                if (oTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HInterID = ClsPub.isLong(oTemp.Tables[0].Rows[0]["FInterID"].ToString());
                omodel.HBillNo = oTemp.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                // Convert.ToDateTime throws on an empty or unparseable date, for example a NULL
                // Fdate, which becomes "". The catch then turns that into a false result.
                omodel.HDate = Convert.ToDateTime(oTemp.Tables[0].Rows[0]["Fdate"].ToString().Trim());
                omodel.HRemark = oTemp.Tables[0].Rows[0]["FNote"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(oTemp.Tables[0].Rows[0]["FDeptID"].ToString());
                omodel.HEmpID = ClsPub.isLong(oTemp.Tables[0].Rows[0]["FEmpID"].ToString());
                omodel.HManagerID = ClsPub.isLong(oTemp.Tables[0].Rows[0]["FManagerID"].ToString());
                omodel.HSupplyID = ClsPub.isLong(oTemp.Tables[0].Rows[0]["FSupplyID"].ToString());
                omodel.HFManagerID = ClsPub.isLong(oTemp.Tables[0].Rows[0]["FFManagerID"].ToString());
                omodel.HSManagerID = ClsPub.isLong(oTemp.Tables[0].Rows[0]["FSManagerID"].ToString());
                omodel.HSCWHID = ClsPub.isLong(oTemp.Tables[0].Rows[0]["FDCStockID"].ToString());
                omodel.HExplanation = ClsPub.isStrNull(oTemp.Tables[0].Rows[0]["FExplanation"].ToString());
                // FROB holds the red/blue direction: the PDA inserts below write 1 for a normal
                // bill and -1 for a red one.
                omodel.HRedBlueFlag = ClsPub.isBool(oTemp.Tables[0].Rows[0]["FROB"].ToString());

                // Resolves the maker id to a name. If no user row matches, HMaker keeps whatever
                // value this instance held before, because omodel is reused across calls.
                DataSet oTemp2 = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(oTemp.Tables[0].Rows[0]["FBillerID"]), "t_User");
                if (oTemp2.Tables[0].Rows.Count != 0)
                {
                    omodel.HMaker = oTemp2.Tables[0].Rows[0][0].ToString();
                }

                omodel.HCheckDate = oTemp.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();
                // A checker id of 0 is treated as unchecked and gives an empty checker name. A
                // non-zero id with no matching user leaves HChecker unchanged.
                if (ClsPub.isLong(oTemp.Tables[0].Rows[0]["FCheckerID"]) != 0)
                {
                    DataSet oTemp3 = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(oTemp.Tables[0].Rows[0]["FCheckerID"]), "t_User");
                    if (oTemp3.Tables[0].Rows.Count != 0)
                    {
                        omodel.HChecker = oTemp3.Tables[0].Rows[0][0].ToString();
                    }
                }
                else
                {
                    omodel.HChecker = "";
                }

                //显示从表数据
                DataSet oTemp1 = oCnK3.RunProcReturn("Select * from ICStockBillEntry Where FInterID=" + lngBillKey.ToString(), "ICStockBillEntry");
                // The list is cleared before refilling so that showing a bill twice does not
                // append duplicate lines. The entries come back in whatever order the database
                // returns them.
                DetailColl.Clear();
                for (int i = 0; i < oTemp1.Tables[0].Rows.Count; i++)
                {
                    ClsKf_OtherInBillSub_K3 osub = new ClsKf_OtherInBillSub_K3();
                    osub.HInterID = ClsPub.isLong(oTemp1.Tables[0].Rows[i]["FInterID"].ToString());
                    osub.HEntryID = ClsPub.isLong(oTemp1.Tables[0].Rows[i]["FEntryID"].ToString());
                    osub.HMaterID = ClsPub.isLong(oTemp1.Tables[0].Rows[i]["FItemID"].ToString());
                    osub.HPropertyID = ClsPub.isLong(oTemp1.Tables[0].Rows[i]["FAuxPropID"].ToString());
                    osub.HUnitID = ClsPub.isLong(oTemp1.Tables[0].Rows[i]["FUnitID"].ToString());
                    osub.HSecUnitRate = ClsPub.isDoule(oTemp1.Tables[0].Rows[i]["FSecCoefficient"].ToString());
                    osub.HDCStockID = ClsPub.isLong(oTemp1.Tables[0].Rows[i]["FDCStockID"].ToString());
                    osub.HSCWHID = ClsPub.isLong(oTemp1.Tables[0].Rows[i]["FSCStockID"].ToString());
                    osub.HRemark = oTemp1.Tables[0].Rows[i]["FNote"].ToString().Trim();
                    osub.HQty = ClsPub.isDoule(oTemp1.Tables[0].Rows[i]["FQty"].ToString());
                    osub.HQtyMust = ClsPub.isDoule(oTemp1.Tables[0].Rows[i]["FQtyMust"].ToString());
                    osub.HAuxqty = ClsPub.isDoule(oTemp1.Tables[0].Rows[i]["Fauxqty"].ToString());
                    osub.HAuxQtyMust = ClsPub.isDoule(oTemp1.Tables[0].Rows[i]["FAuxQtyMust"].ToString());
                    osub.HAuxprice = ClsPub.isDoule(oTemp1.Tables[0].Rows[i]["Fauxprice"].ToString());
                    osub.HAmount = ClsPub.isDoule(oTemp1.Tables[0].Rows[i]["FAmount"].ToString());
                    osub.HBatchNo = oTemp1.Tables[0].Rows[i]["FBatchNo"].ToString().Trim();
                    osub.HSourceInterID = ClsPub.isLong(oTemp1.Tables[0].Rows[i]["FSourceInterId"].ToString());
                    osub.HSourceEntryID = ClsPub.isLong(oTemp1.Tables[0].Rows[i]["FSourceEntryID"].ToString());
                    // Source fields keep the link to the upstream bill that this line was drawn
                    // from.
                    osub.HSourceBillType = oTemp1.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();
                    osub.HSourceBillNo = oTemp1.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();

                    DetailColl.Add(osub);
                }



                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                return false;
            }
        }

        /// <summary>
        /// 判断单号是否重复
        /// </summary>
        /// <param name="sReturn">返回结果</param>
        /// <param name="sBillNo">单据号码</param>
        /// <param name="oBillStatus">单据状态</param>
        /// <param name="lngBillKey">单据标识</param>
        /// <returns></returns>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string s = "";
                // A new bill checks the number against every bill of this type. An edited bill
                // excludes its own FInterID, so saving bill 500 under its unchanged number is not
                // reported as a duplicate of itself.
                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                    s = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + SqlText(sBillNo) + "'";
                else
                    s = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + SqlText(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();

                DataSet o = oCnK3.RunProcReturn(s, "ICStockBill");
                // Any matching row counts as a duplicate, and the result is true.
                if (o.Tables[0].Rows.Count != 0)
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
            catch (Exception E)
            {
                // An error also returns false, the same result as "not a duplicate", so only the
                // text in sReturn tells the two apart.
                sReturn = E.Message;
                return false;
            }
        }

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey">单据标识</param>
        /// <param name="sReturn">返回信息</param>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Both deletes run in one transaction, so a failure partway leaves both tables
                // untouched.
                oCnK3.BeginTran();
                DataSet dt1=oCnK3.RunProcReturn("select FSourceInterID from  ICStockBillEntry where finterid="+lngBillKey,"ICStockBillEntry");
              
                
                // Lines are deleted before the header.
                oCnK3.RunProc("Delete From  ICStockBillEntry where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From  icstockbill where FInterID=" + lngBillKey.ToString());
                
                sReturn = "删除单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                oCnK3.RollBack();
                // Unlike AddBill and ModifyBill, this rolls back and then rethrows, so callers
                // must catch.
                throw E;
            }
        }

        /// <summary>
        /// 删除关联
        /// </summary>
        /// <param name="lngBillKey">单据编号</param>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
        }

        /// <summary>
        /// 增加PDA数据
        /// </summary>
        /// <param name="sReturn">返回结果</param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            // Unlike AddBill, this does not allocate an id or look up the maker. omodel.HInterID,
            // HBillNo and the other header fields must already be set by the caller.
            try
            {
                oCnK3.BeginTran();

                //增加数据
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());

                // The lines are produced by the stored procedure from the bill id and number, not
                // from DetailColl.
                oCnK3.RunProc("EXEC h_p_Kf_OtherInBillSub_Insert_K3 " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                // Inserts the header with FROB 1. Fdate and the last column are today's date at
                // day precision, because style 120 truncated to 10 characters gives yyyy-mm-dd.
                // Numeric ids are spliced in unquoted, and the text fields pass through SqlText.
                oCnK3.RunProc("INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote,FManageType,FPrintCount,FHeadSelfA9738) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0'," + omodel.HBillType + ",0,0,0,1,0,convert(varchar(10),getdate(),120)," + omodel.HSupplyID + ",Null," + omodel.HFManagerID + "," + omodel.HSManagerID + "," + omodel.HBillerID.ToString() + "," + omodel.HDeptID.ToString() + ",2,Null,Null,Null,Null,Null,0,Null,'',0,0,0," + omodel.HManagerID + "," + omodel.HEmpID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HRemark) + "',0,0,convert(varchar(10),getdate(),120)) ");
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());

                // The check procedure runs inside the same transaction, so if it fails, the
                // inserted lines and header are rolled back too.
                oCnK3.RunProc("EXEC h_p_Kf_OtherInBill_Check_K3 " + omodel.HInterID.ToString());
                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                oCnK3.RollBack();
                // Rolls back and rethrows, so the PDA caller sees the exception as well as the
                // message.
                throw E;
            }
        }
        /// <summary>
        /// Red counterpart of AddBill_PDA. It uses the red line procedure and writes FROB -1;
        /// otherwise the header insert, the FUUID stamp and the check step are the same.
        /// </summary>
        public bool AddBill_PDA_Red(ref string sReturn)
        {
            try
            {
                oCnK3.BeginTran();
                //增加数据
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());

                // Builds the red lines from the bill id and number.
                oCnK3.RunProc("EXEC h_p_Kf_OtherInBillSub_Red_Insert_K3 " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                // Identical to the blue header insert except that FROB is -1.
                oCnK3.RunProc("INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FDeptID,FBillTypeID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FVchInterID,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FSelTranType,FBrID,FManagerID,FEmpID,FExplanation,FNote,FManageType,FPrintCount,FHeadSelfA9738) VALUES (" + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','0'," + omodel.HBillType + ",0,0,0,-1,0,convert(varchar(10),getdate(),120)," + omodel.HSupplyID + ",Null," + omodel.HFManagerID + "," + omodel.HSManagerID + "," + omodel.HBillerID.ToString() + "," + omodel.HDeptID.ToString() + ",2,Null,Null,Null,Null,Null,0,Null,'',0,0,0," + omodel.HManagerID + "," + omodel.HEmpID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HRemark) + "',0,0,convert(varchar(10),getdate(),120)) ");
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());

                oCnK3.RunProc("EXEC h_p_Kf_OtherInBill_Check_K3 " + omodel.HInterID.ToString());
                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                oCnK3.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        /// <param name="lngBillKey">单据标识</param>
        /// <param name="sReturn">返回信息</param>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            // Reads the scheme rows through oCn from Kf_ICStockBillSub_WMS without shared locks,
            // filtered by both HInterID and this class's bill type, so rows belonging to other
            // bill types with the same id are skipped.
            try
            {
                //显示从表数据
                DataSet oTemp = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_ICStockBillSub_WMS");
                // The list is cleared first so that repeated calls replace rather than append.
                DetailSubColl.Clear();
                for (int i = 0; i < oTemp.Tables[0].Rows.Count; i++)
                {
                    ClsKf_OtherInBillScheme_K3 osub = new ClsKf_OtherInBillScheme_K3();
                    osub.HInterID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HInterID"].ToString());
                    osub.HEntryID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HEntryID"].ToString());
                    osub.HItemID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HItemID"].ToString());
                    osub.HBillType = oTemp.Tables[0].Rows[i]["HBillType"].ToString();
                    osub.HMaterID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HMaterID"].ToString());
                    osub.HProcID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HProcID"].ToString());
                    osub.HWhID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HWhID"].ToString());
                    osub.HGroupID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HGroupID"].ToString());
                    osub.HQty = ClsPub.isDoule(oTemp.Tables[0].Rows[i]["HQty"].ToString());
                    osub.HBarCode = oTemp.Tables[0].Rows[i]["HBarCode"].ToString();
                    osub.HAddr = oTemp.Tables[0].Rows[i]["HAddr"].ToString();
                    osub.HMaker = oTemp.Tables[0].Rows[i]["HMaker"].ToString();
                    // HMakeDate is parsed with isDate, unlike the header date in ShowBill, which
                    // uses Convert.ToDateTime.
                    osub.HMakeDate = ClsPub.isDate(oTemp.Tables[0].Rows[i]["HMakeDate"].ToString());
                    osub.HSourceInterID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    osub.HSourceEntryID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    osub.HSourceBillType = oTemp.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    osub.HSourceBillNo = oTemp.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    // HSourceItemID links each scheme row back to a specific item of its source
                    // bill, alongside the source bill's id, entry, type and number.
                    osub.HSourceItemID = ClsPub.isLong(oTemp.Tables[0].Rows[i]["HSourceItemID"].ToString());

                    DetailSubColl.Add(osub);

                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                // Unlike ShowBill, a read error here is rethrown after sReturn is set.
                throw E;
            }
        }
    }
}
