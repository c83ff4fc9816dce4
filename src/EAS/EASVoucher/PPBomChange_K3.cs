/*
 * Loads, approves, reverses approval, applies and deletes production material change bills stored
 * in the PPBomChange header table and its PPBomChangeEntry lines, both keyed by FID. ShowBill
 * fills omodel from the header and rebuilds DetailColl from the lines; the other methods act
 * directly on the database by FID. CheckBill_K3 sets FCheckFlag to '1', and ChangeBill_K3 runs the
 * PPBomChangeEntry_update procedure and marks lines with FChangeFlag '1'. Once any line carries
 * that flag, both AbandonCheck_K3 and ChangeBill_K3 refuse to act. Writes run in transactions on
 * oCnK3 and rethrow errors after rolling back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
namespace DAL
{
    /// <summary>
    /// 数据层--K3生产投料变更单
    /// </summary>
    public class ClsSc_PPBomChange_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// 主体
        /// </summary>
        public ClsSc_PPBomChangeMain_K3 omodel = new ClsSc_PPBomChangeMain_K3();
        /// <summary>
        /// 明细
        /// </summary>
        public List<ClsSc_PPBomChangeSub_K3> DetailColl = new List<ClsSc_PPBomChangeSub_K3>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_PPBomChange_K3()
        {
            // Detail rows live in PPBomChangeEntry, named here as MvarItemKeySub; BillType is
            // compared with FClassTypeID in IsExistBillNo.
            this.MvarItemKeySub = "PPBomChangeEntry";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "PPBomChange";
            this.MvarReportTitle = "生产投料变更单";
            this.BillType = "1002502";
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsSc_PPBomChange_K3()
        {
            DetailColl = null;
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlQuote(string value)
        {
            // Same quote doubling as for other bills: each ' becomes '' and null becomes an empty
            // string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 显示生产投料变更单
        /// </summary>
        /// <param name="lngBillKey">流水号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                
                DataSet oDataSet;
                //显示主表
                ClsCNK3 db = new ClsCNK3();
                oDataSet = db.RunProcReturn("Select * from " + this.MvarItemKey + " Where FID=" + lngBillKey.ToString(), this.MvarItemKey);
                // No header row means the bill does not exist: false is returned and DetailColl is
                // left as it was, since it is only cleared afterwards.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                this.omodel.FBillNo = oDataSet.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                this.omodel.FDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["FDate"]);
                this.omodel.FBillerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FBillerID"]);
                this.omodel.FCheckerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FCheckerID"]);
                this.omodel.FCheckDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["FCheckDate"]);
                //显示从表
                DataSet odataSetDetail;
                odataSetDetail = db.RunProcReturn("Select * from " + "PPBomChangeEntry" + " Where FID=" + lngBillKey.ToString(), "PPBomChangeEntry");
                // DetailColl is cleared before refilling, so a repeated ShowBill replaces the
                // previous lines instead of appending; rows are added in the order the query
                // returns them.
                this.DetailColl.Clear();
                for (int i = 0; i < odataSetDetail.Tables[0].Rows.Count; i++)
                {
                    ClsSc_PPBomChangeSub_K3 oDetail = new ClsSc_PPBomChangeSub_K3();
                    // Each cell is turned into text first and then converted by the ClsPub
                    // helpers; HEntryID comes from the FIndex column.
                    oDetail.HInterID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FID"].ToString());
                    oDetail.HEntryID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FIndex"].ToString());
                    oDetail.FICMOInterID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FICMOInterID"].ToString());
                    oDetail.FICMOInterBN = ClsPub.isStrNull(odataSetDetail.Tables[0].Rows[i]["FICMOInterBN"].ToString());
                    oDetail.FProductItemID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FProductItemID"].ToString());
                    // FProductUnitID and FUnitID below are both read from the same FUnitID column.
                    oDetail.FProductUnitID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FUnitID"].ToString());
                    oDetail.FAuxQty = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FAuxQty"].ToString());
                    oDetail.FPPBomBillNo = ClsPub.isStrNull(odataSetDetail.Tables[0].Rows[i]["FPPBomBillNo"].ToString());
                    oDetail.FPPBomInterID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FPPBomInterID"].ToString());
                    oDetail.FPPBomEntryID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FPPBomEntryID"].ToString());
                    oDetail.FChangeFlag = ClsPub.isStrNull(odataSetDetail.Tables[0].Rows[i]["FChangeFlag"].ToString());
                    oDetail.FItemID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FItemID"].ToString());
                    oDetail.FMaterielType = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FMaterielType"].ToString());
                    oDetail.FQtyScrap = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FQtyScrap"].ToString());
                    oDetail.FUnitID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FUnitID"].ToString());
                    oDetail.FBOMInPutAuxQTY = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FBOMInPutAuxQTY"].ToString());
                    oDetail.FScrap = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FScrap"].ToString());
                    oDetail.FAuxQtyLoss = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FAuxQtyLoss"].ToString());
                    oDetail.FAuxQtyPick = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FAuxQtyPick"].ToString());
                    oDetail.FAuxQtyMust = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FAuxQtyMust"].ToString());
                    oDetail.FAuxStockQty = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FAuxStockQty"].ToString());
                    oDetail.FDisCardAuxQty = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FDisCardAuxQty"].ToString());
                    oDetail.FSendItemDate = ClsPub.isDate(odataSetDetail.Tables[0].Rows[i]["FSendItemDate"].ToString());
                    oDetail.FStockID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FStockID"].ToString());
                    oDetail.FSPID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FSPID"].ToString());
                    oDetail.FBatchNo = odataSetDetail.Tables[0].Rows[i]["FBatchNo"].ToString().Trim();
                    oDetail.FBackFlush = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FBackFlush"].ToString());
                    oDetail.FOPerID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FOPerID"].ToString());
                    oDetail.FMachinePos = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FMachinePos"].ToString());
                    oDetail.FAuxQtySupply = ClsPub.isDoule(odataSetDetail.Tables[0].Rows[i]["FAuxQtySupply"].ToString());
                    oDetail.FOperSN = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FOperSN"].ToString());
                    oDetail.FBomInterID = ClsPub.isLong(odataSetDetail.Tables[0].Rows[i]["FBomInterID"].ToString());
                    oDetail.FPositionNo = odataSetDetail.Tables[0].Rows[i]["FPositionNo"].ToString().Trim();
                    oDetail.FItemSize = odataSetDetail.Tables[0].Rows[i]["FItemSize"].ToString().Trim();
                    oDetail.FItemSuite = odataSetDetail.Tables[0].Rows[i]["FItemSuite"].ToString().Trim();
                    this.DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！";
                return true;
                
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }

        /// <summary>
        /// 审核生产投料变更单
        /// </summary>
        /// <param name="lngBillKey">流水号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public bool CheckBill_K3(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods;
                // Looks up the current user's fuserid, falling back to the fixed id 16394, and
                // stores it in FBillerID; that same value is then written to FCheckerID.
                ods = oK3Cn.RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlQuote(ClsPub.CurUserName) + "'", "t_User");
                if (ods.Tables[0].Rows.Count != 0)
                {
                    this.omodel.FBillerID = ClsPub.isLong(ods.Tables[0].Rows[0][0]);
                }
                else
                {
                    this.omodel.FBillerID = 16394;
                }

                this.omodel.HBillType = this.BillType;
                // HCheckDate holds today's short date text for FCheckDate, while FCheckDateLong
                // gets DateTime.Today.ToString(), which includes a midnight time part. Both
                // strings follow the current culture's date format.
                this.omodel.HCheckDate = System.DateTime.Today.ToShortDateString();

                string date = System.DateTime.Today.ToString();
                this.oCnK3.BeginTran();
                this.oCnK3.RunProc("update PPBomChange set FCheckDate='" + this.omodel.HCheckDate + "',FCheckDateLong='" + date + "',FCheckerID=" + this.omodel.FBillerID.ToString() + ",FCheckFlag='1' where FID=" + lngBillKey.ToString());
                sReturn = "审核单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                this.oCnK3.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// 反审核生产投料变更单
        /// </summary>
        /// <param name="lngBillKey">流水号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public bool AbandonCheck_K3(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods;
                // Any line with FChangeFlag '1' means the change has already been applied, so
                // reversing approval is refused with false and no database write.
                ods = oK3Cn.RunProcReturn("select top 1 FID from PPBomChangeEntry where FChangeFlag='1' and FID=" + lngBillKey.ToString(), "PPBomChangeEntry");
                if (ods.Tables[0].Rows.Count >=1)
                {
                    sReturn = "单据已变更,反审核单据失败！";
                    return false;
                }
                this.oCnK3.BeginTran();
                // Clears the checker and check date and resets FCheckFlag to '0'; FCheckDateLong,
                // set during approval, is left unchanged.
                this.oCnK3.RunProc("update PPBomChange set FCheckDate=null,FCheckerID=0,FCheckFlag='0' where FID=" + lngBillKey.ToString());
                sReturn = "反审核单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                this.oCnK3.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// 变更生产投料变更单
        /// </summary>
        /// <param name="lngBillKey">流水号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public bool ChangeBill_K3(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods;
                DataSet odsChange;
                ods = oK3Cn.RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlQuote(ClsPub.CurUserName) + "'", "t_User");
                // The user lookup and the already-changed test both happen before the transaction;
                // if any line is flagged, the method returns false without writing.
                odsChange = oK3Cn.RunProcReturn("select top 1 FID from PPBomChangeEntry where FChangeFlag='1' and FID=" + lngBillKey.ToString(), "PPBomChangeEntry");
                if (odsChange.Tables[0].Rows.Count >= 1)
                {
                    sReturn = "单据已变更,变更失败！";
                    return false;
                }
                if (ods.Tables[0].Rows.Count != 0)
                {
                    this.omodel.FBillerID = ClsPub.isLong(ods.Tables[0].Rows[0][0]);
                }
                else
                {
                    this.omodel.FBillerID = 16394;
                }

                this.omodel.HBillType = this.BillType;
                // HCheckDate is reused to hold today's short date, which becomes FChangeDate on
                // every line.
                this.omodel.HCheckDate = System.DateTime.Today.ToShortDateString();
                this.oCnK3.BeginTran();
                // PPBomChangeEntry_update runs first with the bill's FID, then every line of the
                // bill is stamped with date, changer and FChangeFlag '1'. Both run in one
                // transaction, so a failure in either rolls back both. Afterwards the flag blocks
                // a second change and any reversal of approval.
                this.oCnK3.RunProc("exec PPBomChangeEntry_update "+lngBillKey.ToString());
                this.oCnK3.RunProc("update PPBomChangeEntry set FChangeDate='" + this.omodel.HCheckDate + "',FChangerID=" + this.omodel.FBillerID.ToString() + ",FChangeFlag='1' where FID=" + lngBillKey.ToString());
                sReturn = "变更成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                this.oCnK3.RollBack();
                throw err;
            }
        }
        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey">流水号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>是否删除成功</returns>
        public virtual bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                this.oCnK3.BeginTran();
                // Lines are deleted before the header, both in one transaction, so a failure
                // leaves both tables as they were.
                this.oCnK3.RunProc("Delete From " + "PPBomChangeEntry" + " where FID=" + lngBillKey.ToString());
                this.oCnK3.RunProc("Delete From " + "PPBomChange" + " where FID=" + lngBillKey.ToString());
                sReturn = "删除单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                this.oCnK3.RollBack();
                throw err;
            }
        }
        #region 通用方法

        /// <summary>
        /// 检查单号是否重复
        /// </summary>
        /// <param name="sReturn">返回信息</param>
        /// <param name="sBillNo">单号</param>
        /// <param name="oBillStatus">单据状态</param>
        /// <param name="lngBillKey">流水号</param>
        /// <returns>存在返回真，不存在返回假</returns>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            string sql="";
            try
            {

                DataSet oDs;
                // Here the type sits in FClassTypeID rather than FTranType, and the key column is
                // FID. Editing excludes the bill's own row: e.g. editing FID 30 with number X1 is
                // only a duplicate if some other FID has X1.
                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                    sql = "Select FID from " + this.MvarItemKey + " where FClassTypeID='" + this.BillType + "' and FBillNo ='" + SqlQuote(sBillNo) + "'";
                else
                    sql = "Select FID from " + this.MvarItemKey + " where FClassTypeID='" + this.BillType + "' and FBillNo ='" + SqlQuote(sBillNo) + "' and FID<>" + lngBillKey.ToString();

                oDs = oCnK3.RunProcReturn(sql, this.MvarItemKey);

                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单号未重复";
                    return false;
                }
                else
                {
                    sReturn = "单号重复";
                    return true;
                }
            }
            catch (Exception err)
            {
                // A failed query returns false, the same value as a free number, with the error
                // text in sReturn.
                sReturn = err.Message;
                return false;
            }
        }
        #endregion
    }
}
