/*
 * Reads and writes production material-issue bills in the K3 tables ICStockBill (header) and
 * ICStockBillEntry (entries) through oCnK3, while request-quantity links, limit checks and WMS
 * detail rows go through the second connection oCn. Callers fill omodel and DetailColl before
 * calling AddBill or ModifyBill, and ShowBill fills the same objects back from the database, so
 * these members are the state shared between calls. Each write runs inside an explicit transaction
 * on the connection it touches, and AddBill holds transactions on both connections at once. SQL
 * text is built by concatenation, with string values passed through EscapeSql. The PDA and WMS
 * methods hand the row work to stored procedures and rethrow errors, while AddBill, ModifyBill and
 * ShowBill report failures through sReturn and a false result.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using DAL;
using SQLHelper;
using System.Data;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// Data-access object for one material-issue bill; one instance holds one header, its entry
    /// rows and its WMS scheme rows, and owns its own pair of connection objects, so transactions
    /// begun in one method are tied to this instance.
    /// </summary>
    public class ClsKf_MateOutBill_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// Shared result holder written only by the limit check in ModifyBill; ShowBill and
        /// ShowBill_Scheme declare a local Ds that hides this field.
        /// </summary>
        DataSet Ds;  
        //领料单单据--主单据对象,初始化
        public ClsKf_MateOutBillMain_K3 omodel = new ClsKf_MateOutBillMain_K3();
        //领料单单据--子单据对象
        public List<ClsKf_MateOutBillSub_K3> DetailColl = new List<ClsKf_MateOutBillSub_K3>();
         //领料单单据--子单据对象--子表对象
        public List<ClsKf_MateOutBillScheme_K3> DetailSubColl = new List<ClsKf_MateOutBillScheme_K3>();
        /// <summary>
        /// Connection for the K3 tables; all ICStockBill and ICStockBillEntry reads and writes go
        /// through it, and its transaction is the one rolled back on K3 failures.
        /// </summary>
        public ClsCNK3 oCnK3 = new ClsCNK3();
        /// <summary>
        /// Second connection, used for request-bill tables, the KF_K3MOSQ link table and WMS
        /// procedures; its transaction is separate from the one on oCnK3.
        /// </summary>
        public ClsCN oCn = new ClsCN();
        /// <summary>
        /// Sets the base-class table keys and BillType; BillType is spliced into every FTranType
        /// value, duplicate-number query and WMS procedure call below, so changing it changes which
        /// bills these methods see.
        /// </summary>
        public ClsKf_MateOutBill_K3()
        {
            base.MvarItemKeySub = "ICStockBillEntry";
            base.MvarItemKeySub2 = "";
            base.MvarItemKeySub3 = "";
            base.MvarItemKeySub4 = "";
            base.MvarItemKey = "ICStockBill";
            base.MvarReportTitle = "生产领料单";
            base.BillType = "24";
        }
        /// <summary>
        /// Drops the reference to the entry list when the object is finalized; the other
        /// collections and connections are left as they are.
        /// </summary>
        ~ClsKf_MateOutBill_K3()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null, and concatenating null into the SQL text yields an empty
        /// literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #region 系列关联函数
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // Rewrites the bill by deleting and re-inserting header and entries under the same
            // FInterID, so any column not listed in the inserts is lost on save.
            try
            {
                // Stays 0 when the bill is not found, and then 0 is written as FBillerID.
                long UserID = 0;
                // The original maker is read before the delete so the re-inserted header keeps it
                // instead of taking the current user.
                DataSet ds = oCnK3.RunProcReturn("select FBillerID from ICStockBill where FInterID=" + lngBillKey.ToString(), "ICStockBill");
                if (ds.Tables[0].Rows.Count != 0)
                    UserID = ClsPub.isLong(ds.Tables[0].Rows[0][0]);
                // Everything from here to Commit is one K3 transaction; a failure between the
                // deletes and the inserts is undone by the RollBack in the catch.
                oCnK3.BeginTran();
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From ICStockBillEntry  where FInterID=" + lngBillKey.ToString());
                // The key passed in wins over whatever omodel held, so the entries below are
                // written under the bill being modified.
                omodel.HInterID = lngBillKey;
                // FROB takes HRedBlueFlag as stored in omodel (ShowBill sets it to 1 or -1);
                // FSelTranType is written as 0 here, where AddBill writes 85, and the date goes
                // through ToShortDateString, whose format follows the current culture.
                oCnK3.RunProc("Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,Fuse,FCheckDate,FFManagerID,FSManagerID,FBillerID,FAcctID,FMultiCheckLevel1,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FPurposeID,FWBINTERID,FSelTranType,FBackFlushed,FDeptID,FManageType,FPrintCount)  values(" + omodel.HInterID.ToString() + ",'" + EscapeSql(omodel.HBillNo) + "','0'," + BillType + ",0,0,1,0," + omodel.HRedBlueFlag.ToString() + ",0,'" + omodel.HDate.ToShortDateString()
                + "','" + EscapeSql(omodel.HUse) + "',null," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + UserID.ToString() + "," + omodel.HAcctID.ToString() + ",null,null,null,null,null,null,null," + omodel.HPurposeID.ToString() + ",0,0,0," + omodel.HDeptID.ToString() + ",0,0) ");
                // One entry row per DetailColl item; FSCStockID takes HWHID, the aux quantities
                // repeat HQtyMust and HQty, and HSourceEntryID is written to both FSourceEntryID
                // and FPPBomEntryID. FReProduceType is 0 here, where AddBill writes 1059.
                foreach (ClsKf_MateOutBillSub_K3 item in DetailColl)
                {
                    ClsKf_MateOutBillSub_K3 obj = item;
                    oCnK3.RunProc("Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty,FReProduceType,FCostOBJID,FCostObjGroupID,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,FBomInterID,Fnote,FKFDate,FKFPeriod,FPeriodDate,FSCStockID,FDCSPID,FOperSN,FOperID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FICMOBillNo,FICMOInterID,FPPBomEntryID,FInStockID,FIsVMI,FEntrySupply,FCostCenterID,FPlanMode,FMTONo,FPositionNo,FItemSize,FItemSuite,FDiscardID) values(" + omodel.HInterID.ToString() + "," + obj.HEntryID.ToString()
                    + ",'0'," + obj.HMaterID.ToString() + ",0,'" + EscapeSql(obj.HBatchNo.ToString()) + "'," + obj.HQtyMust.ToString() + "," + obj.HQty.ToString() + ",0,0,0," + obj.HUnitID.ToString() + "," + obj.HQtyMust.ToString() + "," + obj.HQty.ToString() + "," + obj.HSecUnitRate.ToString() + ",0,0,0," + obj.HPrice.ToString() + "," + obj.HMoney.ToString() + ",0,'" + EscapeSql(obj.HRemark) + "',null,0,null," + obj.HWHID.ToString() + ",0,0,0,0,'" + EscapeSql(obj.HSourceBillNo) + "','" + EscapeSql(obj.HSourceBillType) + "'," + obj.HSourceInterID.ToString() + "," + obj.HSourceEntryID.ToString() + ",'" + EscapeSql(obj.HICMOBillNo) + "'," + obj.HICMOInterID.ToString() + "," + obj.HSourceEntryID.ToString() + ",0,0,0,0,14036,'','','','',0 )");
                }
                // Runs after all entries exist so the procedure sees the full bill under BillType
                // and the new FInterID.
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");
                // For every entry whose source type is "1214" the same procedure is called with
                // the bill's FInterID and that type, so three such rows mean three identical
                // calls.
                foreach (ClsKf_MateOutBillSub_K3 item in DetailColl)
                {
                    ClsKf_MateOutBillSub_K3 obj = item;
                    if (obj.HSourceBillType=="1214")
                       oCnK3.RunProc("exec h_p_K3_UpdateRelationQty 'ICStockBillEntry','Kf_MateOutRequestBillMain','Kf_MateOutRequestBillSub'," + omodel.HInterID.ToString() + ",'" + obj.HSourceBillType + "'");
                }
                // Quantity limit check: for each entry, any row of its source request bill with
                // HRelationQty above HQty makes the whole modify fail.
                foreach (ClsKf_MateOutBillSub_K3 item in DetailColl)
                {
                    ClsKf_MateOutBillSub_K3 obj = item;
                    // Read through oCn, not oCnK3, with nolock; only the source bill id is used,
                    // so one over-limit line anywhere in that request bill fails the save.
                    Ds = oCn.RunProcReturn("select * from Kf_MateOutRequestBillSub with (nolock) where HRelationQty>HQty and HInterID =" + obj.HSourceInterID.ToString(), "Kf_MateOutRequestBillSub");
                    if (Ds.Tables[0].Rows.Count != 0)
                    {
                        // Only the K3 transaction is rolled back here because ModifyBill opens no
                        // transaction on oCn.
                        oCnK3.RollBack();
                        sReturn = "关联数量超出，id：" + obj.HSourceInterID;
                        return false;
                    }
                }
                // Reached only when every entry passed the check; an empty DetailColl skips all
                // loops and saves a header with no entries.
                sReturn = "修改单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Any exception, including one from a failed insert, rolls back the K3 transaction
                // and is reported as a false result with its message, not rethrown.
                sReturn = e.Message;
                oCnK3.RollBack();
                return false;
            }
        }  
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {
            // Set to true once oCn has an open transaction, so the catch rolls back oCn only when
            // there is something to roll back.
            bool MOSQTran = false;
            try
            {
                long UserID = 0;
                // Maps the logged-in user name to a K3 user id through oK3Cn; when no user
                // matches, the fixed id 16394 is written as FBillerID.
                DataSet ds = oK3Cn.RunProcReturn("select top 1 fuserid from t_User where fname='" + EscapeSql(ClsPub.CurUserName) + "'", "t_User");
                if (ds.Tables[0].Rows.Count != 0)
                {
                    UserID = ClsPub.isLong(ds.Tables[0].Rows[0][0]);
                }
                else
                    UserID = 16394;
                //插入单据
                DataSet fds = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)", "GetICMaxNumOld");
                // The procedure's number is offset by 10000000; e.g. a returned 512 gives FInterID
                // 10000512.
                omodel.HInterID = 10000000 + ClsPub.isLong(fds.Tables[0].Rows[0][0]);
                oCnK3.BeginTran();
                // The bill number is stored with "-1" appended, e.g. A001 becomes A001-1;
                // FSelTranType is 85, and FROB again comes from HRedBlueFlag.
                oCnK3.RunProc("Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,Fuse,FCheckDate,FFManagerID,FSManagerID,FBillerID,FAcctID,FMultiCheckLevel1,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FPurposeID,FWBINTERID,FSelTranType,FBackFlushed,FDeptID,FManageType,FPrintCount)  values(" + omodel.HInterID.ToString() + ",'" + EscapeSql(omodel.HBillNo) + "-1'" + ",'0'," + BillType + ",0,0,1,0," + omodel.HRedBlueFlag.ToString() + ",0,'" + omodel.HDate.ToShortDateString()
                + "','" + EscapeSql(omodel.HUse) + "',null," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + UserID.ToString() + "," + omodel.HAcctID.ToString() + ",null,null,null,null,null,null,null," + omodel.HPurposeID.ToString() + ",0,85,0," + omodel.HDeptID.ToString() + ",0,0) ");
                // Same column layout as ModifyBill's entry insert, except FReProduceType is 1059.
                foreach (ClsKf_MateOutBillSub_K3 item in DetailColl)
                {
                    ClsKf_MateOutBillSub_K3 obj = item;
                    oCnK3.RunProc("Insert into ICStockBillEntry  (FInterID,FEntryID,FBrNo,FItemID,FAuxPropID,FBatchNo,FQtyMust,FQty,FReProduceType,FCostOBJID,FCostObjGroupID,FUnitID,FAuxQtyMust,Fauxqty,FSecCoefficient,FSecQty,FAuxPlanPrice,FPlanAmount,Fauxprice,Famount,FBomInterID,Fnote,FKFDate,FKFPeriod,FPeriodDate,FSCStockID,FDCSPID,FOperSN,FOperID,FSNListID,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FICMOBillNo,FICMOInterID,FPPBomEntryID,FInStockID,FIsVMI,FEntrySupply,FCostCenterID,FPlanMode,FMTONo,FPositionNo,FItemSize,FItemSuite,FDiscardID) values(" + omodel.HInterID.ToString() + "," + obj.HEntryID.ToString()
                        + ",'0'," + obj.HMaterID.ToString() + ",0,'" + EscapeSql(obj.HBatchNo.ToString()) + "'," + obj.HQtyMust.ToString() + "," + obj.HQty.ToString() + ",1059,0,0," + obj.HUnitID.ToString() + "," + obj.HQtyMust.ToString() + "," + obj.HQty.ToString() + "," + obj.HSecUnitRate.ToString() + ",0,0,0," + obj.HPrice.ToString() + "," + obj.HMoney.ToString() + ",0,'" + EscapeSql(obj.HRemark) + "',null,0,null," + obj.HWHID.ToString() + ",0,0,0,0,'" + EscapeSql(obj.HSourceBillNo) + "','" + EscapeSql(obj.HSourceBillType) + "'," + obj.HSourceInterID.ToString() + "," + obj.HSourceEntryID.ToString() + ",'" + EscapeSql(obj.HICMOBillNo)
                        + "'," + obj.HICMOInterID.ToString() + "," + obj.HSourceEntryID.ToString() + ",0,0,0,0,14036,'','','','',0 )");
                }

                // Runs once all entries are in place, as in ModifyBill.
                oCnK3.RunProc("EXEC p_UpdateBillRelateData " + BillType + "," + omodel.HInterID.ToString() + ",'ICStockBill','ICStockBillEntry'");


                #region -----------------------关联数量
                // Gives the new header a fresh FUUID before the relation-quantity procedure runs
                // on it.
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + omodel.HInterID.ToString());
                oCnK3.RunProc("EXEC h_p_Kf_MateOutBillRelationQty_K3 " + omodel.HInterID.ToString());
                // The oCn transaction starts only after all K3 writes succeed; from here both
                // connections hold open transactions.
                oCn.BeginTran();
                MOSQTran = true;
                // Links each entry to its request line in KF_K3MOSQ as (bill id, entry id, request
                // bill id, request entry id); entries with HRequestInterID 0 get no link and are
                // skipped by the check below.
                foreach (ClsKf_MateOutBillSub_K3 item in DetailColl)
                {
                    ClsKf_MateOutBillSub_K3 obj = item;
                    if (obj.HRequestInterID != 0)
                        oCn.RunProc("insert into KF_K3MOSQ values(" + omodel.HInterID + "," + obj.HEntryID + "," + obj.HRequestInterID + "," + obj.HRequestEntryID + ")");
                }
                foreach (ClsKf_MateOutBillSub_K3 item in DetailColl)
                {
                    ClsKf_MateOutBillSub_K3 obj = item;
                    if (obj.HRequestInterID != 0)
                    {
                        // Reads the view for the exact request line; only its first row is
                        // compared, and a line with no row in the view passes.
                        ds = oCn.RunProcReturn("select * from h_v_KF_K3MOSQ with (nolock) where hinterid=" + obj.HRequestInterID + " and hentryid=" + obj.HRequestEntryID, "Kf_MateOutRequestBillSub");
                        if (ds.Tables[0].Rows.Count != 0)
                        {
                            // If hmoqty exceeds hsqqty, e.g. 12 against 10, both transactions are
                            // rolled back and the save fails; equal values pass.
                            if (ClsPub.isDoule(ds.Tables[0].Rows[0]["hmoqty"]) > ClsPub.isDoule(ds.Tables[0].Rows[0]["hsqqty"]))
                            {
                                oCnK3.RollBack();
                                oCn.RollBack();

                                sReturn = "关联数量超出，id：" + obj.HRequestInterID;
                                return false;
                            }

                        }
                    }
                }
                #endregion
                sReturn = "新增单据成功！";
                // K3 commits before oCn, so the two commits are not one atomic step.
                oCnK3.Commit();
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // MOSQTran is false when the failure came before BeginTran on oCn, and then only
                // oCnK3 is rolled back.
                sReturn = e.Message;
                oCnK3.RollBack();
                if (MOSQTran)
                    oCn.RollBack();
                return false;
            }
        }  
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Loads header and entries by FInterID into omodel and DetailColl; fields from the
            // last load stay in omodel when a lookup below finds nothing.
            try
            {
                //读取主表信息
                DataSet Ds = oCnK3.RunProcReturn("Select * from ICStockBill Where FInterID=" + lngBillKey.ToString(), "ICStockBill");
                // A missing bill returns false before anything in omodel or DetailColl is changed.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FInterID"].ToString());
                omodel.HBillNo = Ds.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                // An empty or unparsable FDate throws here and is reported through sReturn,
                // leaving omodel partly filled.
                omodel.HDate = Convert.ToDateTime(Ds.Tables[0].Rows[0]["FDate"].ToString().Trim());
                omodel.HRemark = Ds.Tables[0].Rows[0]["FNote"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FDeptID"].ToString());
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FEmpID"].ToString());
                omodel.HManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FManagerID"].ToString());
                omodel.HSupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FSupplyID"].ToString());
                omodel.HSecManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FFManagerID"].ToString());
                // Header warehouse comes from FDCStockID, while entry warehouses come from
                // FSCStockID below.
                omodel.HWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FDCStockID"].ToString());
                omodel.HKeeperID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FSManagerID"].ToString());
                omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["FExplanation"].ToString());
                // FROB 1 maps to 1 and every other value, including 0 and null, maps to -1.
                if (ClsPub.isLong(Ds.Tables[0].Rows[0]["FROB"]) == 1)
                {
                    omodel.HRedBlueFlag = 1;
                }
                else
                {
                    omodel.HRedBlueFlag = -1;
                }
                omodel.HSCWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FSCStockID"].ToString());
                omodel.HUse = Ds.Tables[0].Rows[0]["FUse"].ToString().Trim();
                omodel.HAcctID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FAcctID"].ToString());
                omodel.HPurposeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["FPurposeID"].ToString());


                // HMaker is set only when the biller id matches a t_User row; otherwise it keeps
                // its previous value.
                DataSet Ds2 = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(Ds.Tables[0].Rows[0]["FBillerID"]), "t_User");
                if (Ds2.Tables[0].Rows.Count != 0)
                {
                    omodel.HMaker = Ds2.Tables[0].Rows[0][0].ToString();
                }

                omodel.HCheckDate = (Ds.Tables[0].Rows[0]["FCheckDate"].ToString().Trim());
                // A checker id of 0 clears HChecker; a nonzero id with no matching user leaves the
                // previous value.
                if (ClsPub.isLong(Ds.Tables[0].Rows[0]["FCheckerID"]) != 0)
                {
                    Ds2 = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(Ds.Tables[0].Rows[0]["FCheckerID"]), "t_User");
                    if (Ds2.Tables[0].Rows.Count != 0)
                    {
                        omodel.HChecker = Ds2.Tables[0].Rows[0][0].ToString();
                    }
                }
                else
                {
                    omodel.HChecker = ("");
                }
                //　读取明细表信息
                Ds = oCnK3.RunProcReturn("Select * from ICStockBillEntry Where FInterID=" + lngBillKey.ToString(), "ICStockBillEntry");
                // The entry list is cleared before refill so rows from an earlier load do not
                // remain.
                DetailColl.Clear();
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    ClsKf_MateOutBillSub_K3 obj = new ClsKf_MateOutBillSub_K3();
                    obj.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FInterID"].ToString());
                    obj.HEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FEntryID"].ToString());
                    obj.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FItemID"].ToString());
                    obj.HPropertyID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FAuxPropID"].ToString());
                    obj.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FUnitID"].ToString());
                    obj.HSecUnitRate = ClsPub.isDoule(Ds.Tables[0].Rows[i]["FSecCoefficient"].ToString());
                    // HWHID and HSCWHID both come from FSCStockID, which is where the inserts
                    // write HWHID.
                    obj.HWHID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FSCStockID"].ToString());
                    obj.HSCWHID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FSCStockID"].ToString());
                    obj.HRemark = Ds.Tables[0].Rows[i]["FNote"].ToString().Trim();
                    obj.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[i]["FQty"].ToString());
                    obj.HQtyMust = ClsPub.isDoule(Ds.Tables[0].Rows[i]["FQtyMust"].ToString());
                    // Price and amount come from Fauxprice and FAmount, the columns the inserts
                    // fill with HPrice and HMoney.
                    obj.HPrice = ClsPub.isDoule(Ds.Tables[0].Rows[i]["Fauxprice"].ToString());
                    obj.HMoney = ClsPub.isDoule(Ds.Tables[0].Rows[i]["FAmount"].ToString());
                    obj.HBatchNo = Ds.Tables[0].Rows[i]["FBatchNo"].ToString().Trim();
                    obj.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FSourceInterId"].ToString());
                    obj.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FSourceEntryID"].ToString());
                    obj.HSourceBillType = Ds.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();
                    obj.HSourceBillNo = Ds.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();
                    obj.HICMOInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["FICMOInterID"].ToString());
                    obj.HICMOBillNo = Ds.Tables[0].Rows[i]["FICMOBillNo"].ToString().Trim();

                    // HRequestInterID and HRequestEntryID are not read back, so a loaded bill
                    // carries 0 in both.
                    DetailColl.Add(obj);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                return false;
            }
        }  
        /// <summary>
        /// 检查单据号是否重复
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="sBillNo"></param>
        /// <param name="oBillStatus"></param>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string s = "";
                // In Add mode any bill of this type with the same number counts; otherwise the
                // bill being edited, lngBillKey, is excluded so it does not match itself.
                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                    s = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + EscapeSql(sBillNo) + "'";
                else
                    s = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + EscapeSql(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                DataSet ds = oCnK3.RunProcReturn(s, "ICStockBill");
                // True means a duplicate exists.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                sReturn = "单号未重复";
                return false;

            }
            catch (Exception e)
            {
                // An exception also returns false, so callers can tell it apart from a free number
                // only through sReturn.
                sReturn = e.Message;
                return false;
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
            // Deletes header then entries of one bill in a single K3 transaction; the request
            // links in KF_K3MOSQ on oCn are not touched.
            try
            {
                oCnK3.BeginTran();
                oCnK3.RunProc("Delete From  icstockbill where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From  ICStockBillEntry where FInterID=" + lngBillKey.ToString());
                sReturn = "删除单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Unlike ModifyBill and AddBill, the error is rethrown after rollback, so callers
                // must catch it.
                sReturn = e.Message;
                oCnK3.RollBack();
                throw e;
            }
        }  
        /// <summary>
        /// 删除关联以及后续单据(保证原子性，要么删除成功，要么不删除)
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
        }
        #endregion
        #region 条码后处理
        /// <summary>
        /// 条码后处理,插入单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            // Rebuilds the bill under omodel.HInterID: an existing header with that id is removed,
            // a procedure writes the entries, and a new header is inserted, all in one K3
            // transaction; DetailColl is not used.
            try
            {
                //插入单据
                oCnK3.BeginTran();
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());
                // The entry procedure receives the bill id and number; the header insert follows
                // it.
                oCnK3.RunProc("EXEC h_p_Kf_MateOutBillSub_Insert_K3 " + omodel.HInterID.ToString() + ",'" + EscapeSql(omodel.HBillNo) + "'");
                // FROB is fixed at 1 and FSelTranType at 85; Fdate and FHeadSelfB0435 take today's
                // server date as yyyy-mm-dd via convert style 120, and FBillerID comes from
                // omodel.HBillerID rather than a user lookup.
                oCnK3.RunProc("Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,Fuse,FCheckDate,FFManagerID,FSManagerID,FBillerID,FAcctID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FPurposeID,FWBINTERID,FSelTranType,FBackFlushed,FDeptID,FManageType,FPrintCount,FHeadSelfB0435)  values(" + omodel.HInterID.ToString() + ",'" + EscapeSql(omodel.HBillNo) + "','0'," + BillType + ",0,0,0,0,1,0,convert(varchar(10),getdate(),120),'" + EscapeSql(omodel.HUse)
                + "',null," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HBillerID.ToString() + "," + omodel.HAcctID.ToString() + ",null,null,null,null,null,null," + omodel.HPurposeID.ToString() + ",0,85,0," + omodel.HDeptID.ToString() + ",0,0,convert(varchar(10),getdate(),120)) ");
                // Relation update and check procedures run after both header and entries exist, in
                // that order.
                oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_MateOut_New " + omodel.HInterID.ToString());
                oCnK3.RunProc("EXEC h_p_Kf_MateOutBill_Check_K3 " + omodel.HInterID.ToString());
                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCnK3.RollBack();
                // The exception is rethrown after rollback.
                throw e;
            }
        }
        /// <summary>
        /// 红冲条码后处理,插入单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA_Red(ref string sReturn)
        {
            // Same flow as AddBill_PDA, but entries come from the red-entry procedure.
            try
            {
                //插入单据
                oCnK3.BeginTran();
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + omodel.HInterID.ToString());
                oCnK3.RunProc("EXEC h_p_Kf_MateOutBillSub_Red_Insert_K3 " + omodel.HInterID.ToString() + ",'" + EscapeSql(omodel.HBillNo) + "'");
                // Differs from AddBill_PDA in FROB -1, FSelTranType 24 and an extra FHeadSelfB0436
                // written as null.
                oCnK3.RunProc("Insert Into ICStockBill (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FVchInterID,FROB,FHookStatus,Fdate,Fuse,FCheckDate,FFManagerID,FSManagerID,FBillerID,FAcctID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FPurposeID,FWBINTERID,FSelTranType,FBackFlushed,FDeptID,FManageType,FPrintCount,FHeadSelfB0435,FHeadSelfB0436)  values(" + omodel.HInterID.ToString() + ",'" + EscapeSql(omodel.HBillNo) + "','0'," + BillType + ",0,0,0,0,-1,0,convert(varchar(10),getdate(),120),'" + EscapeSql(omodel.HUse)
                + "',null," + omodel.HSecManagerID.ToString() + "," + omodel.HKeeperID.ToString() + "," + omodel.HBillerID.ToString() + "," + omodel.HAcctID.ToString() + ",null,null,null,null,null,null," + omodel.HPurposeID.ToString() + ",0,24,0," + omodel.HDeptID.ToString() + ",0,0,convert(varchar(10),getdate(),120),null) ");
                // Same follow-up procedures as AddBill_PDA, run after the red header and entries
                // exist.
                oCnK3.RunProc("EXEC h_p_K3_UpdateBillRelateData_MateOut_New " + omodel.HInterID.ToString());
                oCnK3.RunProc("EXEC h_p_Kf_MateOutBill_Check_K3 " + omodel.HInterID.ToString());
                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCnK3.RollBack();
                throw e;
            }
        }
        #endregion
        #region WMS用
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_WMS_PDA(ref string sReturn)
        {
            // Whole-bill WMS insert on oCn only: one procedure call with bill id, BillType and
            // bill number inside its own transaction.
            try
            {
                oCn.BeginTran();
                oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_Insert " + omodel.HInterID.ToString() + ",'" + BillType + "','" + EscapeSql(omodel.HBillNo) + "'");
                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                // Rethrown after rollback, like the other PDA methods.
                throw e;
            }
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_WMS_PDA(long sHSourceInterID, long sHSourceEntryID, ref string sReturn)
        {
            // Row-level WMS insert for one source line, followed by a status update for the same
            // line; both calls share one oCn transaction, so a failed status update also undoes
            // the insert.
            try
            {
                oCn.BeginTran();
                oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_RowInsert " + sHSourceInterID.ToString() + "," + sHSourceEntryID.ToString() + ",'" + BillType + "'");
                oCn.RunProc("EXEC h_p_K3_MateOut_Status_UPDate " + sHSourceInterID.ToString() + "," + sHSourceEntryID.ToString() + ",'" + BillType + "'");
                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 显示方案对象
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool ShowBill_Scheme(long lngBillKey, ref string sReturn)
        {
            // Loads WMS scheme rows for one bill and BillType from oCn into DetailSubColl; no
            // matching rows yield an empty list and a true result.
            try
            {
                //　读取明细表信息
                DataSet Ds = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS   with (nolock) Where HInterID=" + lngBillKey.ToString() + " and HBillType='" + BillType + "'", "Kf_ICStockBillSub_WMS");
                // Cleared first so rows from an earlier call do not remain.
                DetailSubColl.Clear();
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    ClsKf_MateOutBillScheme_K3 obj = new ClsKf_MateOutBillScheme_K3();
                    obj.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HInterID"].ToString());
                    obj.HEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HEntryID"].ToString());
                    obj.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HItemID"].ToString());
                    obj.HBillType = Ds.Tables[0].Rows[i]["HBillType"].ToString();
                    obj.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HMaterID"].ToString());
                    obj.HProcID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HProcID"].ToString());
                    obj.HWhID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HWhID"].ToString());
                    obj.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HGroupID"].ToString());
                    obj.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HQty"].ToString());
                    obj.HBarCode = Ds.Tables[0].Rows[i]["HBarCode"].ToString();
                    obj.HAddr = Ds.Tables[0].Rows[i]["HAddr"].ToString();
                    obj.HMaker = Ds.Tables[0].Rows[i]["HMaker"].ToString();
                    // HMakeDate is parsed through ClsPub.isDate rather than Convert.ToDateTime, as
                    // ShowBill uses for FDate.
                    obj.HMakeDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HMakeDate"].ToString());
                    obj.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    obj.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    obj.HSourceBillType = Ds.Tables[0].Rows[i]["HSourceBillType"].ToString();
                    obj.HSourceBillNo = Ds.Tables[0].Rows[i]["HSourceBillNo"].ToString();
                    obj.HSourceItemID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HSourceItemID"].ToString());
                    DetailSubColl.Add(obj);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Errors are rethrown, not returned as false, so callers of ShowBill_Scheme and
                // ShowBill handle failures differently.
                throw e;
            }
        }
        #endregion
    }
}
