/*
 * Reads, writes, deletes and checks header rows of the ICMO table for one production task bill
 * type, keeping the current header in omodel, and asks a stored procedure to build a process plan
 * bill from a task. AddBill and ModifyBill both resolve the current user's id and fill omodel's
 * identity fields. They then run the insert SQL built by K3_BaseFun.Fun_GetAddBillMainSQL_ICMO
 * inside a transaction on oCnK3. ModifyBill first deletes the old row under the same key, so an
 * edit is a delete followed by a re-insert. ShowBill loads a row back into omodel, so omodel is
 * state shared between loading and saving; the process plan methods work on the oCn connection
 * rather than oCnK3.
 */
using System;
using System.Data;

using DBUtility;
using Pub_Class;
using Model;
namespace DAL
{
    /// <summary>
    /// 数据层--生产任务单
    /// </summary>
    public class ClsSc_ICMOBill_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// 主表
        /// </summary>
        public ClsSc_ICMOBillMain_K3 omodel = new ClsSc_ICMOBillMain_K3();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_ICMOBill_K3()
        {
            // The sub-table keys stay empty because only the MvarItemKey table is read or written
            // here; BillType is matched against FTranType in IsExistBillNo and copied into
            // omodel.HBillType before each save.
            this.MvarItemKeySub = "";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "ICMO";
            this.MvarReportTitle = "生产任务单";
            this.BillType = "85";
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsSc_ICMOBill_K3()
        {
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlQuote(string value)
        {
            // Doubles each single quote so a value can sit inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; a null value becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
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
        public bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            string sql="";
            try
            {

                DataSet oDs;
                // When adding, any row of this type with the same bill number counts as a
                // duplicate. When editing, the bill's own row (FInterID = lngBillKey) is excluded,
                // so saving an unchanged number is not reported. Example: editing bill 120 with
                // number A001 only clashes if another row, say 121, also has A001.
                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                    sql = "Select FInterID from " + this.MvarItemKey + " where FTranType='" + this.BillType + "' and FBillNo ='" + SqlQuote(sBillNo) + "'";
                else
                    sql = "Select FInterID from " + this.MvarItemKey + " where FTranType='" + this.BillType + "' and FBillNo ='" + SqlQuote(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();

                oDs = oCnK3.RunProcReturn(sql, this.MvarItemKey);

                // No matching rows means the number is free, so the result is false with a message
                // in sReturn.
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
                // A failed query also yields false, with the exception text in sReturn instead of
                // one of the two fixed messages.
                sReturn = err.Message;
                return false;
            }
        }
        /// <summary>
        /// 删除单据的主表
        /// </summary>
        /// <param name="lngBillKey">流水号</param>
        public void DeleteBillMain(long lngBillKey)
        {
            // Removes only the header row keyed by FInterID. It opens no transaction itself, so
            // DeleteBill and ModifyBill wrap it in theirs.
            this.oCnK3.RunProc("Delete From " + this.MvarItemKey + " where FInterID=" + lngBillKey.ToString());
        }

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey">流水号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>是否删除成功</returns>
        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            DataSet oDataSet = new DataSet();
            try
            {
                // The delete runs inside a transaction so a failure rolls back; errors are
                // reported through false and sReturn rather than rethrown.
                this.oCnK3.BeginTran();
                DeleteBillMain(lngBillKey);
                sReturn = "删除单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                this.oCnK3.RollBack();
                return false;
            }
        }
        /// <summary>
        /// 修改生产任务单
        /// </summary>
        /// <param name="lngBillKey">流水号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>修改结果</returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDs;
                // Maps the logged-in user name to t_User.fuserid for the biller field; if no row
                // matches, the fixed id 16394 is used instead. The lookup runs before the
                // transaction opens.
                oDs = oCnK3.RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlQuote(ClsPub.CurUserName) + "'", "t_User");

                if (oDs.Tables[0].Rows.Count != 0)
                {
                    this.omodel.HBillerID = ClsPub.isLong(oDs.Tables[0].Rows[0][0]);
                }
                else
                {
                    this.omodel.HBillerID = 16394;
                }
                this.omodel.HBillType = this.BillType;
                // The key is forced to lngBillKey so the re-inserted row keeps the FInterID of the
                // row deleted below.
                this.omodel.HInterID = lngBillKey;

                // The delete and the insert share one transaction, so if the insert fails,
                // RollBack restores the old row instead of leaving the bill missing.
                this.oCnK3.BeginTran();
                DeleteBillMain(lngBillKey);
                //保存主体
                this.oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_ICMO(this.omodel, ClsPub.VersionNum));
                sReturn = "修改单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                this.oCnK3.RollBack();
                // After rolling back, the exception is rethrown, so callers get an exception
                // rather than false; sReturn is still set first.
                throw err;
            }
        }
        /// <summary>
        /// 增加生产任务单
        /// </summary>
        /// <param name="sReturn">返回信息</param>
        /// <returns>增加结果</returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                DataSet oDs;
                oDs = oCnK3.RunProcReturn("select top 1 fuserid from t_User where fname='" + SqlQuote(ClsPub.CurUserName) + "'", "t_User");

                if (oDs.Tables[0].Rows.Count != 0)
                {
                    this.omodel.HBillerID = ClsPub.isLong(oDs.Tables[0].Rows[0][0]);
                }
                else
                {
                    this.omodel.HBillerID = 16394;
                }

                this.omodel.HBillType = this.BillType;
                // Asks GetICMaxNum for the next ICMO internal id and reads it back as text via
                // ltrim. This call sits before BeginTran, so the rollback below does not cover it.
                DataSet odsID = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNum 'ICMO', @InterID output, 1, 16394 select ltrim(@InterID)", "GetICMaxNum");
                // The first cell of the first row becomes omodel.HInterID for the new bill.
                this.omodel.HInterID = ClsPub.isLong(odsID.Tables[0].Rows[0][0]);
                this.oCnK3.BeginTran();
                //保存主体
                this.oCnK3.RunProc(K3_BaseFun.Fun_GetAddBillMainSQL_ICMO(this.omodel, ClsPub.VersionNum));
                sReturn = "新增单据成功！";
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
        /// 显示生产任务单
        /// </summary>
        /// <param name="lngBillKey">流水单号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>显示结果</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet oDataSet;
                //显示主表
                oDataSet = oCnK3.RunProcReturn("Select * from " + this.MvarItemKey + " Where FInterID=" + lngBillKey.ToString(), this.MvarItemKey);
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                this.omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FInterID"]);
                this.omodel.HBillNo = oDataSet.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                // HDate and HMakeDate both come from FCheckDate, and HMaker receives the raw
                // FBillerID text.
                this.omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["FCheckDate"]);
                this.omodel.HRemark = oDataSet.Tables[0].Rows[0]["Fnote"].ToString().Trim();
                this.omodel.HBatchNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["FGMPBatchNo"]);
                // The sales order number is set empty; only FOrderInterID and FSourceEntryID are
                // loaded for the order link.
                this.omodel.HSeOrderBillNo = "";
                this.omodel.HSeOrderInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FOrderInterID"]);
                this.omodel.HSeOrderEntryID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FSourceEntryID"]);
                this.omodel.HCusID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FCustID"]);
                this.omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FWorkShop"]);
                this.omodel.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FItemID"]);
                this.omodel.HUnitID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FUnitID"]);
                this.omodel.HBomID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FBomInterID"]);
                this.omodel.HRoutingInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["FRoutingID"]);
                this.omodel.HPlanQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["Fauxqty"]);
                this.omodel.HStockType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["FHeadSelfJ0187"]);
                this.omodel.HPlanBeginDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["FPlanCommitDate"]);
                this.omodel.HPlanEndDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["FPlanFinishDate"]);
                this.omodel.HMaker = oDataSet.Tables[0].Rows[0]["FBillerID"].ToString().Trim();
                this.omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();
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
        /// 根据生产任务单生成工序计划单
        /// </summary>
        /// <param name="HICMOID">任务单流水号</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>成功返回真，失败返回假</returns>
        public bool ProcessPlanBill_Add(long HICMOID, ref string sReturn)
        {
            try
            {
                DataSet odsRsult;
                //单号流水号
                long PlcBillID = ClsPub.CreateBillID("3715", ref ClsPub.sExeReturnInfo);
                string PlcBillNo = ClsPub.CreateBillCode("3715", ref ClsPub.sExeReturnInfo, true);
                // This runs on oCn, not oCnK3: the procedure builds the process plan bill from
                // task HICMOID using the pre-generated id, number and current user name.
                this.oCn.BeginTran();
                odsRsult = this.oCn.RunProcReturn("exec h_p_Sc_ProcessPlanBill_Add "
                    + HICMOID.ToString() + "," + PlcBillID.ToString() + ",'" + SqlQuote(PlcBillNo) + "','" + SqlQuote(ClsPub.CurUserName) + "'", "h_p_Sc_ProcessPlanBill_Add");
                // Success requires a returned row whose first column is 9; any other value, or no
                // row at all, rolls back. Example: a row (0, message) rolls back and the text in
                // column 1 becomes sReturn.
                if (odsRsult == null || odsRsult.Tables[0].Rows.Count == 0)
                {
                    this.oCn.RollBack();
                    return false;
                }
                else
                {
                    if (ClsPub.isLong(odsRsult.Tables[0].Rows[0][0]) != 9)
                    {
                        //执行不成功
                        sReturn = ClsPub.isStrNull(odsRsult.Tables[0].Rows[0][1]);
                        this.oCn.RollBack();
                        return false;
                    }
                }
                this.oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Errors roll back and are reported through false and sReturn, not rethrown.
                sReturn = err.Message;
                this.oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 根据生产任务单生成工序计划单（带工艺路线）
        /// </summary>
        /// <param name="HICMOID">任务单ID</param>
        /// <param name="HRoutingID">工艺路线ID</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>成功返回真，失败返回假</returns>
        public bool ProcessPlanBill_Add(long HICMOID, long HRoutingID, ref string sReturn)
        {
            try
            {
                DataSet odsRsult;
                //单号流水号
                long PlcBillID = ClsPub.CreateBillID("3715", ref ClsPub.sExeReturnInfo);
                string PlcBillNo = ClsPub.CreateBillCode("3715", ref ClsPub.sExeReturnInfo, true);
                this.oCn.BeginTran();
                // Same flow as the other overload, but calls h_p_Sc_ProcessPlanBill_Add2 with the
                // routing id placed between the task id and the new bill id.
                odsRsult = this.oCn.RunProcReturn("exec h_p_Sc_ProcessPlanBill_Add2 "
                    + HICMOID.ToString() + "," + HRoutingID.ToString() + "," + PlcBillID.ToString() + ",'" + SqlQuote(PlcBillNo) + "','" + SqlQuote(ClsPub.CurUserName) + "'", "h_p_Sc_ProcessPlanBill_Add");
                if (odsRsult == null || odsRsult.Tables[0].Rows.Count == 0)
                {
                    this.oCn.RollBack();
                    return false;
                }
                else
                {
                    if (ClsPub.isLong(odsRsult.Tables[0].Rows[0][0]) != 9)
                    {
                        //执行不成功
                        sReturn = "工序计划单，单据号：" + PlcBillNo + ClsPub.isStrNull(odsRsult.Tables[0].Rows[0][1]);
                        this.oCn.RollBack();
                        return false;
                    }
                }
                this.oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                this.oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 根据生产物料获取成本对象流水号
        /// </summary>
        /// <param name="HMaterID">生产物料号</param>
        /// <returns>成本对象流水号</returns>
        public long GetCostObjByHMaterID(long HMaterID)
        {
            DataSet odsRsult;
            // Joins the material to its cost object product row. If several cost objects match,
            // only the first returned row is used, and no match gives 0.
            odsRsult = this.oCnK3.RunProcReturn("select cb.FCostObjID HCostObjID from t_icitem m inner join cb_CostObj_Product cb on m.FItemID=cb.FProductID where FItemID=" + HMaterID.ToString(), "cb_CostObj_Product");
            if (odsRsult == null || odsRsult.Tables[0].Rows.Count == 0)
            {
                return 0;
            }
            else
            {
                long resultValue = ClsPub.isLong(odsRsult.Tables[0].Rows[0][0]);
                return resultValue;
            }
        }
        #endregion
    }
}
