/*
 * Adds, updates and loads the main row of a production task bill in Sc_ICMOBillMain, using the
 * fields of omodel. AddBill obtains a new HInterID through ClsPub.CreateBillID with BillType and
 * then inserts inside a transaction. ModifyBill updates the row by HInterID and calls
 * DeleteRelation in the same transaction before it commits. ShowBill reads the row back into
 * omodel and touches no transaction. None of these methods reads or writes DetailColl. Each method
 * puts a status message or the exception message into sReturn and rethrows exceptions after
 * rolling back where a transaction is open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 生产任务单单据操作控制
    /// </summary>
    public class ClsSc_ICMOBill : ClsXt_BaseBill
    {
        /// <summary>
        /// 主表对象
        /// </summary>
        public ClsSc_ICMOBillMain omodel = new ClsSc_ICMOBillMain();
        /// <summary>
        /// 自表
        /// </summary>
        public List<ClsSc_ICMOBillSub> DetailColl = new List<ClsSc_ICMOBillSub>();

        #region 构造函数 1条
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_ICMOBill()
        {
            // Only the first detail-table key is given a table name; the other three keys are set
            // to empty strings.
            MvarItemKeySub = "Sc_ICMOBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ICMOBillMain";
            MvarReportTitle = "生产任务单";
            // AddBill writes this value to the HBillType column and also passes it to
            // ClsPub.CreateBillID.
            BillType = "3710";
        }
        #endregion
        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsSc_ICMOBill()
        {
            // The finalizer only drops the list reference; it releases nothing else.
            DetailColl = null;
        }

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Escapes single quotes by doubling them, for example a'b becomes a''b; null stays
            // null and ends up as an empty literal ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region 修改单据 1条
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Writes every editable main-table field; HMaker, HMakeDate and HBillType are left
                // alone, so the original creator and creation time survive an edit. Date fields
                // here rely on the default ToString of the HDate and plan/actual date members,
                // while AddBill uses ToShortDateString. Both forms depend on the current culture's
                // date format.
                oCn.RunProc("UpDate Sc_ICMOBillMain set   HBillNo='" + SqlStr(omodel.HBillNo) + "'," +
                    "HSeOrderBillNo='" + SqlStr(omodel.HSeOrderBillNo) + "'," +
                    "HSeOrderInterID=" + omodel.HSeOrderInterID.ToString() + "," +
                    "HSeOrderEntryID=" + omodel.HSeOrderEntryID.ToString() + "," +
                    "HDeptID=" + omodel.HDeptID.ToString() + "," +
                    "HDeptNumber='" + SqlStr(omodel.HDeptNumber) + "'," +
                    "HEmpID=" + omodel.HEmpID.ToString() + "," +
                    "HEmpNumber='" + SqlStr(omodel.HEmpNumber) + "'," +
                    "HCusID=" + omodel.HCusID.ToString() + "," +
                    "HCusNumber='" + SqlStr(omodel.HCusNumber) + "'," +
                    "HCenterID=" + omodel.HCenterID.ToString() + "," +
                    "HCenterNumber='" + SqlStr(omodel.HCenterNumber) + "'," +
                    "HMaterID=" + omodel.HMaterID.ToString() + "," +
                     "HMaterNumber='" + SqlStr(omodel.HMaterNumber) + "'," +
                    "HUnitID=" + omodel.HUnitID.ToString() + "," +
                    "HUnitNumber='" + SqlStr(omodel.HUnitNumber) + "'," +
                    "HBomID=" + omodel.HBomID.ToString() + "," +
                    "HRoutingInterID=" + omodel.HRoutingInterID.ToString() + "," +
                    "HBomNumber='" + SqlStr(omodel.HBomNumber) + "'," +
                    "HDate='" + omodel.HDate + "'," +
                    "HPlanBeginDate='" + omodel.HPlanBeginDate + "'," +
             "HPlanEndDate='" + omodel.HPlanEndDate + "'," +
                    "HBeginDate='" + omodel.HBeginDate + "'," +
             "HEndDate='" + omodel.HEndDate + "'," +
                    "HLevNum=" + omodel.HLevNum.ToString() + "," +
                    "HReadyQty=" + omodel.HReadyQty.ToString() + "," +
                    "HPlanQty=" + omodel.HPlanQty.ToString() + "," +
                    "HYear='" + omodel.HYear.ToString() + "'," +
                    "HPeriod='" + omodel.HPeriod.ToString() + "'," +
                    "HRemark='" + SqlStr(omodel.HRemark) + "'," +
                    "HUpDater='" + SqlStr(omodel.HUpDater) + "'," +
                    "HUpDateDate='" + SqlStr(omodel.HUpDateDate) + "'" +
                    " where HInterID=" + lngBillKey.ToString() );

                //删除相关关联

                DeleteRelation(ref sReturn, lngBillKey);

                // DeleteRelation may have written to sReturn; it is overwritten here, and the
                // commit comes only after the update and DeleteRelation both return without
                // throwing.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The caller gets the exception message in sReturn and the rethrown exception;
                // RollBack undoes the update and any work DeleteRelation did inside the
                // transaction.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion

        //***************************************************************
        #region 新增单据 1条
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The ID is fetched before BeginTran, so the call is outside the transaction that
                // the insert runs in, and it becomes HInterID of the new row.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // HMaker comes from ClsPub.CurUserName and HMakeDate from the database's
                // getdate(), not from omodel. Dates are sent as ToShortDateString text. HYear and
                // HPeriod are inserted unquoted. For example, a model with HYear 2024 and HPeriod
                // 3 sends ...,2024,3,... in that order after HSeOrderBillNo.
                oCn.RunProc("Insert Into Sc_ICMOBillMain "
                + "   (HBillType,HInterID,HBillNo,HDate,HSeOrderBillNo,HYear,HPeriod,HMaker,HMakeDate,HRemark,"
                + "HEmpID,HEmpNumber,HSeOrderInterID,HSeOrderEntryID,HDeptID,HDeptNumber,HCusID,HCusNumber,"
                + "HCenterID,HCenterNumber,HMaterID,HMaterNumber,HUnitID,HUnitNumber,HBomID,HBomNumber,HRoutingInterID,HPlanBeginDate,HPlanEndDate,"
                + "HBeginDate,HEndDate,HLevNum,HReadyQty,HPlanQty)  "
                 + "values('"
                + BillType + "',"+ omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo)
                + "','" + omodel.HDate.ToShortDateString() + "','" + SqlStr(omodel.HSeOrderBillNo) + "'," 
                + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'"+SqlStr(ClsPub.CurUserName)+"',getdate(),'"
                + SqlStr(omodel.HRemark) + "'," + omodel.HEmpID.ToString() + ",'"+SqlStr(omodel.HEmpNumber) 
                + "'," + omodel.HSeOrderInterID.ToString() + "," + omodel.HSeOrderEntryID.ToString()
                + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HDeptNumber) + "'," 
                + omodel.HCusID.ToString() + ",'" + SqlStr(omodel.HCusNumber) + "'," + omodel.HCenterID.ToString()
                + ",'" +SqlStr(omodel.HCenterNumber) + "'," 
                + omodel.HMaterID.ToString() + ",'"
                + SqlStr(omodel.HMaterNumber) + "'," + omodel.HUnitID.ToString() + ",'" + SqlStr(omodel.HUnitNumber) 
                + "'," + omodel.HBomID.ToString() + ",'" + SqlStr(omodel.HBomNumber) + "'," + omodel.HRoutingInterID.ToString() + ",'" 
                + omodel.HPlanBeginDate.ToShortDateString() + "','"
                + omodel.HPlanEndDate.ToShortDateString() + "','"
                + omodel.HBeginDate.ToShortDateString() + "','"
                + omodel.HEndDate.ToShortDateString() + "'," + omodel.HLevNum.ToString() + ","
                + omodel.HReadyQty.ToString() + "," + omodel.HPlanQty.ToString() + ") ");

                // Success is reported only once the insert has run; the commit on the next line
                // makes it permanent.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Rolls back the insert, but the ID already taken from CreateBillID is not part of
                // this transaction.
                oCn.RollBack();
                throw ex;
            }

        }
        #endregion

        //***************************************************************
        #region 显示单据 1条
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
                // Looks the row up by HInterID alone; a missing row returns false with a message
                // rather than throwing.
                DataSet owsTemp = oCn.RunProcReturn("Select * from Sc_ICMOBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ICMOBillMain");
                if (owsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //主表数据赋值
                omodel.HInterID = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HInterID"]);
                // Only row 0 is read; text columns are trimmed, and a DBNull becomes an empty
                // string through ToString.
                omodel.HBillNo = owsTemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(owsTemp.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = owsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                omodel.HEmpNumber = owsTemp.Tables[0].Rows[0]["HEmpNumber"].ToString().Trim();
                omodel.HCusNumber = owsTemp.Tables[0].Rows[0]["HCusNumber"].ToString().Trim();
                omodel.HDeptNumber = owsTemp.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                omodel.HCenterNumber = owsTemp.Tables[0].Rows[0]["HCenterNumber"].ToString().Trim();
                omodel.HMaterNumber = owsTemp.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitNumber = owsTemp.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                omodel.HBomNumber = owsTemp.Tables[0].Rows[0]["HBomNumber"].ToString().Trim();
                omodel.HSeOrderBillNo = owsTemp.Tables[0].Rows[0]["HSeOrderBillNo"].ToString().Trim();

                // ID columns go through ClsPub.isLong; HLevNum uses isInt, HReadyQty isLong, and
                // HPlanQty isDoule, so each matches its model member's type.
                omodel.HSeOrderInterID = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HSeOrderInterID"]);
                omodel.HSeOrderEntryID= ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HSeOrderEntryID"]);
                omodel.HEmpID = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HEmpID"]);
                omodel.HCusID = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HCusID"]);
                omodel.HDeptID = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HDeptID"]);
                omodel.HCenterID = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HCenterID"]);
                omodel.HMaterID = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HUnitID"]);
                omodel.HBomID= ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HBomID"]);
                omodel.HRoutingInterID=ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HRoutingInterID"]);
                omodel.HLevNum = ClsPub.isInt(owsTemp.Tables[0].Rows[0]["HLevNum"]);
                omodel.HReadyQty= ClsPub.isLong(owsTemp.Tables[0].Rows[0]["HReadyQty"]);
                omodel.HPlanQty= ClsPub.isDoule(owsTemp.Tables[0].Rows[0]["HPlanQty"]) ;
                // Plan and actual dates are converted with ClsPub.isDate into the model's date
                // members.
                omodel.HPlanBeginDate = ClsPub.isDate(owsTemp.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(owsTemp.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HBeginDate = ClsPub.isDate(owsTemp.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(owsTemp.Tables[0].Rows[0]["HEndDate"]);

                //其他数据赋值
                omodel.HMaker = owsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit columns such as maker, checker, closer and deleter, with their dates, are
                // kept as trimmed strings, not parsed as dates.
                omodel.HMakeDate = owsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = owsTemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = owsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = owsTemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = owsTemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = owsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = owsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = owsTemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = owsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = owsTemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = owsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // sReturn carries the message, and the exception still reaches the caller; with no
                // transaction open, there is nothing to roll back.
                throw ex;
            }
        }
        #endregion

        //***************************************************************
    }
}
