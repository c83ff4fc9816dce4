/*
 * Stores and loads pause records in Sc_ICMOPauseBillMain, one row per bill, through the shared
 * omodel. AddBill asks ClsPub.CreateBillID for a new HInterID and then inserts the row from omodel
 * in a transaction. ModifyBill updates that row and calls DeleteRelation in the same transaction.
 * ShowBill reads a row back into omodel. Callers must fill omodel before AddBill or ModifyBill and
 * read it after ShowBill returns true. On errors, AddBill and ModifyBill put the message in
 * sReturn, roll back and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using System.Data;
using Pub_Class;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 任务挂起记录表
    /// </summary>
    public class ClsSc_ICMOPauseBill : ClsXt_BaseBill //继承   K3系统公共类
    {

        /// <summary>
        /// This one main record is written by AddBill and ModifyBill and filled by ShowBill.
        /// </summary>
        public ClsSc_ICMOPauseBillMain omodel = new ClsSc_ICMOPauseBillMain();
        public List<ClsSc_ICMOPauseBillSub> DetailColl = new List<ClsSc_ICMOPauseBillSub>(); 
        public ClsSc_ICMOPauseBill()
        {

            this.MvarItemKeySub = "Sc_ICMOPauseBillSub";
            this.MvarItemKeySub2= "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_ICMOPauseBillMain";
            this.MvarReportTitle = "任务挂起记录表";//报表显示标题
            // BillType is stored in HBillType on insert and is also passed to CreateBillID to get
            // the new HInterID.
            this.BillType = "3730";

        }
        ~ClsSc_ICMOPauseBill()
        {

            DetailColl = null ;

        }

        #region "函数区"

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles single quotes, e.g. a'b becomes a''b; null stays null and is concatenated as
            // nothing, so the literal becomes ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {


            try
            {
                oCn.BeginTran();
                // HBeginDate and HEndDate are concatenated here with their default string form,
                // while AddBill writes them with ToShortDateString; the row is chosen by
                // lngBillKey, not by omodel.HInterID.
                oCn.RunProc("UpDate Sc_ICMOPauseBillMain set   HICMOInterID=" + omodel.HICMOInterID.ToString() +
                ",HICMOBillNo='" + SqlText(omodel.HICMOBillNo) + "',HRemark='" + SqlText(omodel.HRemark) + "',HSplitNO='" + SqlText(omodel.HSplitNO) +
                "',HSourceID=" + omodel.HSourceID.ToString() + ",HWorkerID=" + omodel.HWorkerID.ToString() +
                ",HWorkerNumber='" + SqlText(omodel.HWorkerNumber) + "',HBeginDate='" + omodel.HBeginDate + "',HEndDate='" + omodel.HEndDate +
                "',HPauseReason='" + SqlText(omodel.HPauseReason) + "',HReasonID=" + omodel.HReasonID.ToString() +
                ",HSourceInterID=" + omodel.HSourceInterID.ToString() + ",HSourceEntryID=" + omodel.HSourceEntryID.ToString() +
                ",HSourceBillNo='" + SqlText(omodel.HSourceBillNo) + "',HSourceBillType='" + SqlText(omodel.HSourceBillType) + "',HRelationInterID=" + omodel.HRelationInterID.ToString() +
                ",HRelationEntryID=" + omodel.HRelationEntryID.ToString() + ",HRelationBillNo='" + SqlText(omodel.HRelationBillNo) + "'" +

                " where HInterID=" + lngBillKey.ToString());

                //删除关系表数据
                DeleteRelation(ref sReturn, lngBillKey); 
                // DeleteRelation receives sReturn by ref, so this success text overwrites whatever
                // it wrote.
                sReturn = "修改单据成功！";
                // The update and the relation delete are committed together, or both are rolled
                // back in the catch block.
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Because the error is rethrown after rollback, this method never returns false;
                // sReturn still carries the message for callers that catch it.
                sReturn = err.Message;
                oCn.RollBack();
                throw(err);
            }
        }



        /// <summary>
        /// 增加单据
        /// </summary>
        /// <returns></returns>
        ///
        public override bool AddBill(ref string sReturn)
        {
            try
            {

                // The new ID is fetched before the transaction starts and is stored in omodel, so
                // after success the caller can read the new bill's key from omodel.HInterID.
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();

                // HMaker comes from the current user and HMakeDate from the server's getdate();
                // HDate, HBeginDate and HEndDate are written with ToShortDateString, so any time
                // of day is dropped.
                oCn.RunProc("Insert Into Sc_ICMOPauseBillMain   (HBillType,HInterID,HBillNo,HDate,HICMOInterID,HMaker,HMakeDate,HYear,HPeriod,HRemark,HICMOBillNo,HSplitNO,HSourceID,HWorkerID,HWorkerNumber,HBeginDate,HEndDate,HPauseReason,HReasonID,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationInterID,HRelationEntryID,HRelationBillNo) " +
                " values('" + this.BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HICMOInterID.ToString()
                + ",'" + SqlText(ClsPub.CurUserName) + "',getdate()," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "'" +
                 ",'" + SqlText(omodel.HICMOBillNo) + "','" + SqlText(omodel.HSplitNO) + "'," + omodel.HSourceID.ToString() + "," + omodel.HWorkerID.ToString() + ",'" + SqlText(omodel.HWorkerNumber) + "'" +
                ",'" + omodel.HBeginDate.ToShortDateString() + "','" + omodel.HEndDate.ToShortDateString() + "','" + SqlText(omodel.HPauseReason) + "'," + omodel.HReasonID.ToString() + "" +
                "," + omodel.HSourceInterID.ToString() + "," + omodel.HSourceEntryID.ToString() + ",'" + SqlText(omodel.HSourceBillNo) + "','" + SqlText(omodel.HSourceBillType) + "'," + omodel.HRelationInterID.ToString() + "" +
                "," + omodel.HRelationEntryID.ToString() + ",'" + SqlText(omodel.HRelationBillNo) + "') ");

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw(err);
            }
        }

        /// <summary>
        /// 调用主单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // This empty DataSet is replaced by the query result below.
            DataSet oRecord = new DataSet();

            try
            {
                // HInterID identifies a single bill, and only the first returned row is read.
                oRecord = oCn.RunProcReturn("Select * from Sc_ICMOPauseBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ICMOPauseBillMain");
                if (oRecord.Tables[0].Rows.Count == 0)
                {
                    // A missing bill returns false instead of throwing, and omodel keeps whatever
                    // values it held before.
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // Numeric and date columns go through ClsPub.isLong and isDate, while text
                    // columns use ToString().Trim(), so a DBNull text column becomes an empty
                    // string.
                    omodel.HYear = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HPeriod"]);

                    omodel.HInterID = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HInterID"]);//单据内码
                    omodel.HDate = ClsPub.isDate(oRecord.Tables[0].Rows[0]["HDate"]);//单据日期
                    omodel.HBillNo = oRecord.Tables[0].Rows[0]["HBillNo"].ToString().Trim();//单据编号
                    omodel.HICMOInterID = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HICMOInterID"]);//生产任务单内码
                    omodel.HICMOBillNo = oRecord.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();//生产任务单号
                    omodel.HSplitNO = oRecord.Tables[0].Rows[0]["HSplitNO"].ToString().Trim();
                    omodel.HSourceID = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HSourceID"]);
                    omodel.HWorkerID = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HWorkerID"]);
                    omodel.HWorkerNumber = oRecord.Tables[0].Rows[0]["HWorkerNumber"].ToString().Trim();
                    omodel.HBeginDate = ClsPub.isDate(oRecord.Tables[0].Rows[0]["HBeginDate"]);
                    omodel.HEndDate = ClsPub.isDate(oRecord.Tables[0].Rows[0]["HEndDate"]);
                    omodel.HPauseReason = oRecord.Tables[0].Rows[0]["HPauseReason"].ToString().Trim();
                    omodel.HReasonID = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HReasonID"]);//挂起原因内码
                    omodel.HSourceInterID = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HSourceInterID"]);
                    omodel.HSourceEntryID = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HSourceEntryID"]);
                    omodel.HSourceBillNo = oRecord.Tables[0].Rows[0]["HSourceBillNo"].ToString().Trim();
                    omodel.HSourceBillType = oRecord.Tables[0].Rows[0]["HSourceBillType"].ToString().Trim();
                    omodel.HRelationInterID = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HRelationInterID"]);
                    omodel.HRelationEntryID = ClsPub.isLong(oRecord.Tables[0].Rows[0]["HRelationEntryID"]);
                    omodel.HRelationBillNo = oRecord.Tables[0].Rows[0]["HRelationBillNo"].ToString().Trim();
                    omodel.HRemark = oRecord.Tables[0].Rows[0]["HRemark"].ToString().Trim();//备注
                    // The audit names and dates are copied as trimmed strings, not parsed into
                    // dates.
                    omodel.HBacker = oRecord.Tables[0].Rows[0]["HBacker"].ToString().Trim();//反审核人
                    omodel.HBackDate = oRecord.Tables[0].Rows[0]["HBackDate"].ToString().Trim();//反审核日期
                    omodel.HChecker = oRecord.Tables[0].Rows[0]["HChecker"].ToString().Trim();//审核人
                    omodel.HCheckDate = oRecord.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();//审核日期
                    omodel.HCloseDate = oRecord.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                    omodel.HMaker = oRecord.Tables[0].Rows[0]["HMaker"].ToString().Trim();//制单人
                    omodel.HMakeDate = oRecord.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();//制单日期
                    omodel.HUpDateDate = oRecord.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();//修改日期
                    omodel.HUpDater = oRecord.Tables[0].Rows[0]["HUpDater"].ToString().Trim();//修改人
                    omodel.HCloseMan = oRecord.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();//关闭人
                    omodel.HDeleteDate = oRecord.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();//作废日期
                    omodel.HDeleteMan = oRecord.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();//作废人
                    sReturn = "显示单据成功！";
                    return true;
                }
            }
            catch(Exception err)
            {
                // No transaction is opened in this method, so there is nothing to roll back before
                // rethrowing.
                sReturn = err.Message; 
                throw(err);
            }
        }
        #endregion
    }
}
