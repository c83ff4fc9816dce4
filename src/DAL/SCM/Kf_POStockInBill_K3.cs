/*
 * Reads and writes purchase stock-in bills in the ICStockBill header table and the
 * ICStockBillEntry entry table, and reads WMS scan rows from Kf_ICStockBillSub_WMS. The header is
 * held in omodel and the entries in DetailColl. Callers fill these before AddBill, ModifyBill or
 * the PDA methods, and ShowBill and ShowBill_Scheme load them back from the database. Each write
 * method runs its deletes, inserts and stored procedures inside one transaction and commits at the
 * end. On an exception it rolls back, puts the message in sReturn and rethrows. Text values pasted
 * into the SQL pass through SqlStr first.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using SQLHelper;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// Bill class for ICStockBill rows with transaction type BillType. AddBill, ModifyBill,
    /// DeleteBill and the PDA methods run on oCnK3, AddBill_WMS_PDA and ShowBill_Scheme run on oCn,
    /// and the biller lookup in AddBill and ModifyBill runs on oK3Cn.
    /// </summary>
    public class ClsKf_POStockInBill_K3 : DBUtility.ClsXt_BaseBill
    {
        #region 属性

        /// <summary>
        /// Header model shared by every method here. Both the write methods and the SQL builders
        /// read it, and ShowBill overwrites its fields in place.
        /// </summary>
        public Model.ClsKf_POStockInBillMain_K3 omodel = new Model.ClsKf_POStockInBillMain_K3();
        /// <summary>
        /// Entry lines. AddBill and ModifyBill insert one ICStockBillEntry row per item, and
        /// ShowBill clears and refills the list.
        /// </summary>
        public List<Model.ClsKf_POStockInBillSub_K3> DetailColl = new List<Model.ClsKf_POStockInBillSub_K3>();
        /// <summary>
        /// WMS scan lines, cleared and refilled only by ShowBill_Scheme.
        /// </summary>
        public List<Model.ClsKf_POStockInBillScheme_K3> DetailSubColl = new List<Model.ClsKf_POStockInBillScheme_K3>();
        public ClsCNK3 oCnK3 = new ClsCNK3();
        #endregion

        #region 构造与析构函数

        public ClsKf_POStockInBill_K3()
        {
            // The base class keys name the entry table and the header table. These are the same
            // tables the hand-written SQL below targets.
            MvarItemKeySub = "ICStockBillEntry";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "ICStockBill";
            MvarReportTitle = "采购验收入库单";

            // BillType goes into FTranType filters and into the p_UpdateBillRelateData and WMS
            // procedure calls, so changing it changes which rows these methods see.
            BillType = "1";
        }

        ~ClsKf_POStockInBill_K3()
        {
            // Drops the entry list reference when the object is finalized.
            DetailColl = null;
        }
        #endregion

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b. A null value becomes an empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 公共函数

        #region 重载父类函数区
        /// <summary>
        /// Rewrites an existing bill under the same FInterID. It deletes the header and entry rows,
        /// reinserts every DetailColl item and then omodel, and then runs the relation-update
        /// procedures.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sSourceBillType = "";
                // The biller is looked up by the current user name through oK3Cn. If no user
                // matches, the fixed id 16394 is used instead.
                DataSet oRst = ((ClsSqlHelper)oK3Cn).RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlStr(Pub_Class.ClsPub.CurUserName) + "'", "t_User");
                #region

                if (oRst.Tables[0].Rows.Count != 0)
                {
                    omodel.HBillerID = Pub_Class.ClsPub.isLong(oRst.Tables[0].Rows[0][0]);
                }
                else
                {
                    omodel.HBillerID = 16394;
                }

                omodel.HBillType = BillType;

                #endregion


                // Only the deletes, inserts and procedure calls below are covered by the
                // transaction. The biller lookup above is not.
                oCnK3.BeginTran();

                // The bill keeps its key, so omodel.HInterID is forced to lngBillKey before any
                // entry copies it.
                omodel.HInterID = lngBillKey;

                //删除主表和子表
                ((ClsSqlHelper)oCnK3).RunProc("Delete From ICStockBill  where FInterID=" + lngBillKey.ToString());
                ((ClsSqlHelper)oCnK3).RunProc("Delete From ICStockBillEntry  where FInterID=" + lngBillKey.ToString());

                // Each entry is stamped with the header key before its insert SQL is built.
                // sSourceBillType ends up holding the last item's source type; with an empty
                // DetailColl it stays "".
                foreach (Model.ClsKf_POStockInBillSub_K3 item in DetailColl)
                {
                    item.HInterID = omodel.HInterID;
                    ((ClsSqlHelper)oCnK3).RunProc(K3_BaseFun.Fun_GetAddBillSubSQL_POStockIn(item, Pub_Class.ClsPub.VersionNum));

                    sSourceBillType = item.HSourceBillType;

                }

                ((ClsSqlHelper)oCnK3).RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_POStockIn(omodel, Pub_Class.ClsPub.VersionNum));
                // The generic update procedure takes the transaction type, the bill key and the
                // two table names.
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");

                // Only the exact string "72" picks the first procedure. Any other value, including
                // "" when there were no entries, runs the ByCheck procedure.
                if (sSourceBillType == "72")
                {
                    oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_POStockIn " + omodel.HInterID.ToString());
                }
                else
                {
                    oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_POStockInByCheck " + omodel.HInterID.ToString());
                }

                // The message is set before Commit. If Commit throws, the catch replaces it with
                // the exception text.
                sReturn = "修改单据成功！";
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
        /// Creates a new bill. It resolves the biller, gets a new FInterID from GetICMaxNumOld,
        /// then follows the same insert and procedure order as ModifyBill, with no deletes.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                string sSourceBillType = "";
                DataSet oRst = ((ClsSqlHelper)oK3Cn).RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlStr(Pub_Class.ClsPub.CurUserName) + "'", "t_User");
                #region

                if (oRst.Tables[0].Rows.Count != 0)
                {
                    omodel.HBillerID = Pub_Class.ClsPub.isLong(oRst.Tables[0].Rows[0][0]);
                }
                else
                {
                    omodel.HBillerID = 16394;
                }

                omodel.HBillType = BillType;
                //生成新单号

                DataSet oRst1 = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)", "xt_xtgnb");
                if (oRst1.Tables[0].Rows.Count != 0)
                {
                    omodel.HInterID = Pub_Class.ClsPub.isLong(oRst1.Tables[0].Rows[0][0]);
                }

                #endregion

                ((ClsSqlHelper)oCnK3).BeginTran();
                // Entries are written before the header, and each carries the newly allocated key.
                foreach (Model.ClsKf_POStockInBillSub_K3 item in DetailColl)
                {
                    item.HInterID = omodel.HInterID;
                    ((ClsSqlHelper)oCnK3).RunProc(K3_BaseFun.Fun_GetAddBillSubSQL_POStockIn(item, Pub_Class.ClsPub.VersionNum));

                    sSourceBillType = item.HSourceBillType;

                }

                ((ClsSqlHelper)oCnK3).RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_POStockIn(omodel, Pub_Class.ClsPub.VersionNum));
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");

                // Same source-type switch as ModifyBill, decided by the last entry's
                // HSourceBillType.
                if (sSourceBillType == "72")
                {
                    ((ClsSqlHelper)oCnK3).RunProc("EXEC h_p_K3_UpdateBillRelateData_POStockIn " + omodel.HInterID.ToString());
                }
                else
                {
                    ((ClsSqlHelper)oCnK3).RunProc("EXEC h_p_K3_UpdateBillRelateData_POStockInByCheck " + omodel.HInterID.ToString());
                }

                sReturn = "新增单据成功！";
                ((ClsSqlHelper)oCnK3).Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                ((ClsSqlHelper)oCnK3).RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Loads one bill into omodel and DetailColl. It returns false with a message when no
        /// header row has FInterID equal to lngBillKey.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet Rst = oCnK3.RunProcReturn("Select * from ICStockBill Where FInterID=" + lngBillKey.ToString(), "ICStockBill");
                if (Rst.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FInterID"].ToString());

                omodel.HBillNo = Rst.Tables[0].Rows[0]["FBillNo"].ToString().Trim();

                // Convert.ToDateTime is applied to the raw text, so an Fdate that cannot be parsed
                // throws and ends in the catch.
                omodel.HDate = Convert.ToDateTime(Rst.Tables[0].Rows[0]["Fdate"].ToString().Trim());

                omodel.HRemark = Rst.Tables[0].Rows[0]["FNote"].ToString().Trim();

                omodel.HDeptID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FDeptID"].ToString());

                omodel.HEmpID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FEmpID"].ToString());

                omodel.HManagerID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FManagerID"].ToString());

                omodel.HSupID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FSupplyID"].ToString());

                omodel.HSecManagerID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FFManagerID"].ToString());

                omodel.HWHID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FDCStockID"].ToString());

                omodel.HKeeperID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FSManagerID"].ToString());

                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(Rst.Tables[0].Rows[0]["FExplanation"].ToString());

                // FROB equal to 1 maps to HRedBlueFlag 1. Any other value, such as -1 or 0, maps
                // to -1.
                if (Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FROB"]) == 1)
                {
                    omodel.HRedBlueFlag = 1;
                }
                else
                {
                    omodel.HRedBlueFlag = -1;
                }



                omodel.HSCWHID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FSCStockID"].ToString());

                omodel.HCussentAcctID = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FCussentAcctID"].ToString());

                omodel.HPOStyle = Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FPOStyle"].ToString());

                // The biller id is turned into a user name. If no user row matches, HMaker keeps
                // its previous value.
                DataSet softpoint = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FBillerID"]), "t_User");
                if (softpoint.Tables[0].Rows.Count != 0)
                {
                    omodel.HMaker = softpoint.Tables[0].Rows[0][0].ToString();
                }



                omodel.HCheckDate = Rst.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();

                // A zero checker id clears HChecker. A nonzero id with no matching user leaves
                // HChecker as it was.
                if (Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FCheckerID"]) != 0)
                {
                    DataSet softpoint1 = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + Pub_Class.ClsPub.isLong(Rst.Tables[0].Rows[0]["FCheckerID"]), "t_User");
                    if (softpoint1.Tables[0].Rows.Count != 0)
                    {
                        omodel.HChecker = softpoint1.Tables[0].Rows[0][0].ToString();
                    }
                }
                else
                {
                    omodel.HChecker = "";
                }
                DataSet Rst_Detail = oCnK3.RunProcReturn("Select * from ICStockBillEntry Where FInterID=" + lngBillKey.ToString(), "ICStockBillEntry");

                // The list is cleared before refilling so lines from an earlier bill do not stay
                // in it.
                DetailColl.Clear();

                for (int i = 0; i < Rst_Detail.Tables[0].Rows.Count; i++)
                {
                    // Inside this loop, the local omodel hides the header field. Every assignment
                    // up to the Add call fills the entry model, not the header.
                    Model.ClsKf_POStockInBillSub_K3 omodel = new Model.ClsKf_POStockInBillSub_K3();

                    omodel.HInterID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FInterID"].ToString());

                    omodel.HEntryID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FEntryID"].ToString());

                    omodel.HMaterID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FItemID"].ToString());

                    omodel.HPropertyID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FAuxPropID"].ToString());

                    omodel.HUnitID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FUnitID"].ToString());

                    omodel.HSecUnitRate = Pub_Class.ClsPub.isDoule(Rst_Detail.Tables[0].Rows[i]["FSecCoefficient"].ToString());

                    omodel.HWHID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FDCStockID"].ToString());

                    omodel.HSCWHID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FSCStockID"].ToString());

                    omodel.HSPID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FDCSPID"].ToString());

                    omodel.HRemark = Rst_Detail.Tables[0].Rows[i]["FNote"].ToString().Trim();

                    omodel.HQty = Pub_Class.ClsPub.isDoule(Rst_Detail.Tables[0].Rows[i]["FQty"].ToString());

                    omodel.HAuxQty = Pub_Class.ClsPub.isDoule(Rst_Detail.Tables[0].Rows[i]["FAuxQty"].ToString());

                    omodel.HQtyMust = Pub_Class.ClsPub.isDoule(Rst_Detail.Tables[0].Rows[i]["FQtyMust"].ToString());

                    omodel.HPrice = Pub_Class.ClsPub.isDoule(Rst_Detail.Tables[0].Rows[i]["Fauxprice"].ToString());

                    omodel.HMoney = Pub_Class.ClsPub.isDoule(Rst_Detail.Tables[0].Rows[i]["FAmount"].ToString());

                    omodel.HBatchNo = Rst_Detail.Tables[0].Rows[i]["FBatchNo"].ToString().Trim();

                    omodel.HSourceInterID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FSourceInterId"].ToString());


                    omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FSourceEntryID"].ToString());

                    omodel.HSourceBillType = Rst_Detail.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();

                    omodel.HSourceBillNo = Rst_Detail.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();

                    omodel.HPOOrderBillNo = Rst_Detail.Tables[0].Rows[i]["FOrderBillNo"].ToString().Trim();

                    omodel.HPOOrderInterID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FOrderInterID"].ToString());

                    omodel.HPOOrderEntryID = Pub_Class.ClsPub.isLong(Rst_Detail.Tables[0].Rows[i]["FOrderEntryID"].ToString());


                    // Rows are added in the order the query returned them. The query has no ORDER
                    // BY.
                    DetailColl.Add(omodel);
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
        /// Removes the header and entry rows for the key in one transaction. It is declared virtual
        /// rather than override.
        /// </summary>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCnK3.BeginTran();
                //删除主表和子表
                ((ClsSqlHelper)oCnK3).RunProc("Delete From  icstockbill where FInterID=" + lngBillKey.ToString());
                ((ClsSqlHelper)oCnK3).RunProc("Delete From  ICStockBillEntry where FInterID=" + lngBillKey.ToString());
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

        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
        }


        /// <summary>
        /// Reports whether another bill of this BillType already uses sBillNo. In Add status any
        /// match counts; in any other status the bill lngBillKey itself is excluded.
        /// </summary>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, Pub_Class.ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSQL = "";
                if (oBillStatus == Pub_Class.ClsPub.Enum_BillStatus.Add)
                {
                    sSQL = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + SqlStr(sBillNo) + "'";
                }
                else
                {
                    sSQL = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + SqlStr(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }

                DataSet Rst = ((ClsSqlHelper)oCnK3).RunProcReturn(sSQL, "ICStockBill");
                // A duplicate gives true with the message "单号重复". A free number gives false.
                if (Rst.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                sReturn = "单号未重复";
                return false;
            }
            catch (Exception ex)
            {
                // A failed query also returns false, so the caller can tell it apart from a free
                // number only by the message in sReturn.
                sReturn = ex.Message;
                return false;
            }
        }
        
        #endregion

        
        /// <summary>
        /// PDA新增
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                #region
                // PDA save. It deletes any header with omodel.HInterID, has a procedure insert the
                // entries from HInterID and HBillNo, inserts the header with FROB 1, then runs the
                // update and check procedures.
                oCnK3.BeginTran();

                ((ClsSqlHelper)oCnK3).RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());

                //源单流程插表
                oCnK3.RunProc("EXEC h_p_Kf_POStockInBillSub_Insert_K3 " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                // Header values are built by concatenation. Fdate, FSettleDate and FHeadSelfA0143
                // take today's date cut to yyyy-mm-dd by convert style 120 on varchar(10), and
                // FCheckDate is null. Fixed values include FSelTranType 72, FPOMode 36680 and
                // FPayCondition 1010.
                oCnK3.RunProc("Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FPOStyle,FMultiCheckLevel1,FMultiCheckDate1,FMultiCheckLevel2,FMultiCheckDate2,FMultiCheckLevel3,FMultiCheckDate3,FMultiCheckLevel4,FMultiCheckDate4,FMultiCheckLevel5,FMultiCheckDate5,FMultiCheckLevel6,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FOrgBillInterID,FSelTranType,FBrID,FExplanation,FDeptID,FManagerID,FEmpID,FCussentAcctID,FManageType,FSettleDate,FPrintCount,FPOMode,FPayCondition,FHeadSelfA0143) " +
                " values(" + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','0','" + omodel.HBillType + "',0,0,0,0,1,0,convert(varchar(10),getdate(),120)," +
                omodel.HSupID.ToString() +
                ",null," +
                omodel.HSecManagerID.ToString() +
                "," +
                omodel.HKeeperID.ToString() +
                "," +
                omodel.HBillerID +
                "," +
                omodel.HPOStyle.ToString() +
                ",null,null,null,null,null,null,null,null,null,null,null,null,'',0,0,72,0,'" +
                SqlStr(omodel.HExplanation) + "'," +
                omodel.HDeptID.ToString() + "," +
                omodel.HManagerID.ToString() + "," +
                omodel.HEmpID.ToString() + "," +
                omodel.HCussentAcctID.ToString() +
                ",0,convert(varchar(10),getdate(),120),0,36680,1010,convert(varchar(10),getdate(),120)) "
                );


                // The update procedure runs after both the entry rows and the header row exist.
                // The check procedure then runs inside the same transaction.
                oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_POStockIn_New " + omodel.HInterID.ToString());
                oCnK3.RunProc("EXEC h_p_Kf_POStockInBill_Check_K3 " + omodel.HInterID.ToString());

                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
                #endregion
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// PDA新增(红单)
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_Red(ref string sReturn)
        {
            try
            {
                #region

                // Red variant of AddBill_PDA. It follows the same order but uses the red
                // entry-insert and update procedures.
                oCnK3.BeginTran();

                ((ClsSqlHelper)oCnK3).RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());

                //源单流程插表
                oCnK3.RunProc("EXEC h_p_Kf_POStockInBillSub_Red_Insert_K3 " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                // Differs from the non-red header insert in FROB -1, FSelTranType 73 and
                // FPayCondition 0.
                oCnK3.RunProc("Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FPOStyle,FMultiCheckLevel1,FMultiCheckDate1,FMultiCheckLevel2,FMultiCheckDate2,FMultiCheckLevel3,FMultiCheckDate3,FMultiCheckLevel4,FMultiCheckDate4,FMultiCheckLevel5,FMultiCheckDate5,FMultiCheckLevel6,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FOrgBillInterID,FSelTranType,FBrID,FExplanation,FDeptID,FManagerID,FEmpID,FCussentAcctID,FManageType,FSettleDate,FPrintCount,FPOMode,FPayCondition,FHeadSelfA0143) " +
                " values(" + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','0','" + omodel.HBillType + "',0,0,0,0,-1,0,convert(varchar(10),getdate(),120)," +
                omodel.HSupID.ToString() +
                ",null," +
                omodel.HSecManagerID.ToString() +
                "," +
                omodel.HKeeperID.ToString() +
                "," +
                omodel.HBillerID +
                "," +
                omodel.HPOStyle.ToString() +
                ",null,null,null,null,null,null,null,null,null,null,null,null,'',0,0,73,0,'" +
                SqlStr(omodel.HExplanation) + "'," +
                omodel.HDeptID.ToString() + "," +
                omodel.HManagerID.ToString() + "," +
                omodel.HEmpID.ToString() + "," +
                omodel.HCussentAcctID.ToString() +
                ",0,convert(varchar(10),getdate(),120),0,36680,0,convert(varchar(10),getdate(),120)) "
                );


                // The red update procedure is used here, then the same check procedure as the
                // other PDA saves.
                oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_POStockIn_Red_New " + omodel.HInterID.ToString());
                oCnK3.RunProc("EXEC h_p_Kf_POStockInBill_Check_K3 " + omodel.HInterID.ToString());

                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
                #endregion
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// PDA新增(带采购订单)
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_POOrder(ref string sReturn)
        {
            try
            {
                #region
                // PDA save variant that uses the POOrder entry-insert and update procedures.
                oCnK3.BeginTran();

                ((ClsSqlHelper)oCnK3).RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());

                //源单流程插表
                oCnK3.RunProc("EXEC h_p_Kf_POStockInBillSub_Insert_K3_POOrder " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                // This insert lists only the FMultiCheckDate columns, not the FMultiCheckLevel
                // ones, so it has six nulls rather than twelve. FSelTranType is 71, and
                // FCussentAcctID is the literal 1396 rather than omodel.HCussentAcctID.
                oCnK3.RunProc("Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FPOStyle,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FOrgBillInterID,FSelTranType,FBrID,FExplanation,FDeptID,FManagerID,FEmpID,FCussentAcctID,FManageType,FSettleDate,FPrintCount,FPOMode,FPayCondition,FHeadSelfA0143) " +
                " values(" + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','0','" + omodel.HBillType + "',0,0,0,0,1,0,convert(varchar(10),getdate(),120)," +
                omodel.HSupID.ToString() +
                ",null," +
                omodel.HSecManagerID.ToString() +
                "," +
                omodel.HKeeperID.ToString() +
                "," +
                omodel.HBillerID +
                "," +
                omodel.HPOStyle.ToString() +
                ",null,null,null,null,null,null,'',0,0,71,0,'" +
                SqlStr(omodel.HExplanation) + "'," +
                omodel.HDeptID.ToString() + "," +
                omodel.HManagerID.ToString() + "," +
                omodel.HEmpID.ToString() + "," +
                "1396" +
                ",0,convert(varchar(10),getdate(),120),0,36680,0,convert(varchar(10),getdate(),120)) "
                );


                // The procedures run in order: the update procedure for the POOrder variant, then
                // the shared check procedure.
                oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_POStockIn_New_POOrder " + omodel.HInterID.ToString());
                oCnK3.RunProc("EXEC h_p_Kf_POStockInBill_Check_K3 " + omodel.HInterID.ToString());

                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
                #endregion
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// PDA新增(带采购订单_红单)
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_POOrder_Red(ref string sReturn)
        {
            try
            {
                #region
                // Red counterpart of AddBill_PDA_POOrder, with the red POOrder entry-insert and
                // update procedures.
                oCnK3.BeginTran();

                ((ClsSqlHelper)oCnK3).RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());

                //源单流程插表
                oCnK3.RunProc("EXEC h_p_Kf_POStockInBillSub_Red_Insert_K3_POOrder " + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "'");

                // Matches the POOrder header insert except that FROB is -1. FSelTranType stays 71
                // and FCussentAcctID stays 1396.
                oCnK3.RunProc("Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,FSupplyID,FCheckDate,FFManagerID,FSManagerID,FBillerID,FPOStyle,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FPOOrdBillNo,FRelateBrID,FOrgBillInterID,FSelTranType,FBrID,FExplanation,FDeptID,FManagerID,FEmpID,FCussentAcctID,FManageType,FSettleDate,FPrintCount,FPOMode,FPayCondition,FHeadSelfA0143) " +
                " values(" + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','0','" + omodel.HBillType + "',0,0,0,0,-1,0,convert(varchar(10),getdate(),120)," +
                omodel.HSupID.ToString() +
                ",null," +
                omodel.HSecManagerID.ToString() +
                "," +
                omodel.HKeeperID.ToString() +
                "," +
                omodel.HBillerID +
                "," +
                omodel.HPOStyle.ToString() +
                ",null,null,null,null,null,null,'',0,0,71,0,'" +
                SqlStr(omodel.HExplanation) + "'," +
                omodel.HDeptID.ToString() + "," +
                omodel.HManagerID.ToString() + "," +
                omodel.HEmpID.ToString() + "," +
                "1396" +
                ",0,convert(varchar(10),getdate(),120),0,36680,0,convert(varchar(10),getdate(),120)) "
                );


                // Red POOrder update procedure, followed by the shared check procedure.
                oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_POStockIn_Red_New_POOrder " + omodel.HInterID.ToString());
                oCnK3.RunProc("EXEC h_p_Kf_POStockInBill_Check_K3 " + omodel.HInterID.ToString());

                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
                #endregion
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }


        /// <summary>
        /// PDA新增到WMS
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_WMS_PDA(ref string sReturn)
        {
            // WMS save on oCn rather than oCnK3. A single procedure receives the bill key,
            // BillType and bill number.
            try
            {
                #region
                ((ClsSqlHelper)oCn).BeginTran();

                oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_Insert " + omodel.HInterID.ToString() + ",'" + BillType + "','" + SqlStr(omodel.HBillNo) + "'");

                sReturn = "新增成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;
                #endregion
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }
        }


        /// <summary>
        /// Loads the WMS scan rows for one bill and BillType into DetailSubColl. It returns true
        /// even when no rows match.
        /// </summary>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The read uses with (nolock), so it does not wait for locks held by other
                // transactions on the table.
                DataSet dt = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_ICStockBillSub_WMS");

                DetailSubColl.Clear();

                for (int i = 0; i < dt.Tables[0].Rows.Count; i++)
                {
                    // This local omodel hides the header field for the rest of the loop body.
                    Model.ClsKf_POStockInBillScheme_K3 omodel = new Model.ClsKf_POStockInBillScheme_K3();

                    omodel.HInterID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HInterID"].ToString());

                    omodel.HEntryID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HEntryID"].ToString());

                    omodel.HItemID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HItemID"].ToString());

                    omodel.HBillType = dt.Tables[0].Rows[i]["HBillType"].ToString();

                    omodel.HMaterID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HMaterID"].ToString());

                    omodel.HProcID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HProcID"].ToString());

                    omodel.HWhID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HWhID"].ToString());

                    omodel.HGroupID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HGroupID"].ToString());

                    omodel.HQty = Pub_Class.ClsPub.isDoule(dt.Tables[0].Rows[i]["HQty"].ToString());

                    omodel.HBarCode = dt.Tables[0].Rows[i]["HBarCode"].ToString();

                    omodel.HAddr = dt.Tables[0].Rows[i]["HAddr"].ToString();

                    omodel.HMaker = dt.Tables[0].Rows[i]["HMaker"].ToString();

                    // HMakeDate goes through ClsPub.isDate, unlike the ShowBill date, which uses
                    // Convert.ToDateTime.
                    omodel.HMakeDate = Pub_Class.ClsPub.isDate(dt.Tables[0].Rows[i]["HMakeDate"].ToString());


                    omodel.HSourceInterID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HSourceInterID"].ToString());

                    omodel.HSourceEntryID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HSourceEntryID"].ToString());

                    omodel.HSourceBillType =dt.Tables[0].Rows[i]["HSourceBillType"].ToString();

                    omodel.HSourceBillNo = dt.Tables[0].Rows[i]["HSourceBillNo"].ToString();

                    omodel.HSourceItemID = Pub_Class.ClsPub.isLong(dt.Tables[0].Rows[i]["HSourceItemID"].ToString());

                    // Rows are appended in the order the query returned them.
                    DetailSubColl.Add(omodel);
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

        
        #endregion
    }
}
