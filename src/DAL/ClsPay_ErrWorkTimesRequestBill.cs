/*
 * Saves and loads the header row of bill type 2231 in Pay_ErrWorkTimesRequestBillMain, with omodel
 * as the shared state. AddBill asks ClsPub.CreateBillID for a new HInterID and then inserts the
 * row inside a transaction. ModifyBill updates the row matching the given HInterID and calls
 * DeleteRelation inside the same transaction. ShowBill reads a row back into omodel. Both write
 * methods put the exception message in sReturn, roll back and rethrow, so callers get both the
 * message and the exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using Model;
using SQLHelper;
using DBUtility;

namespace DAL
{
    public class ClsPay_ErrWorkTimesRequestBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header values for the bill: callers fill it before AddBill or ModifyBill, and ShowBill
        /// fills it from the database.
        /// </summary>
        public ClsPay_ErrWorkTimesRequestBillMain omodel = new ClsPay_ErrWorkTimesRequestBillMain();
        public List<ClsPay_ErrWorkTimesRequestBillSub> DetailColl = new List<ClsPay_ErrWorkTimesRequestBillSub>();

        public ClsPay_ErrWorkTimesRequestBill()
        {
            MvarItemKeySub = "Pay_ErrWorkTimesRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_ErrWorkTimesRequestBillMain";

            MvarReportTitle = "异常工时申请单";
            // BillType is passed to CreateBillID when a new ID is made; AddBill writes BillType
            // and HBillSubType into the HBillType and HBillSubType columns.
            BillType = "2231";
            HBillSubType = "2231";
        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsPay_ErrWorkTimesRequestBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal, e.g. O'Brien becomes
        /// O''Brien; null becomes an empty string.
        /// </summary>
        private static string SafeSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 修改单据
        /// <summary>
        /// Overwrites the editable header columns of the row whose HInterID is lngBillKey. HUpDater
        /// is set to the current user and HUpDateDate to the server time, while HMaker, HMakeDate,
        /// HBillType and HInterID are left as they were.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // HDate, HBTimes and HETimes go in through their string form inside quotes without
                // quote doubling, so that text must be a date format the database accepts; HYear
                // and HPeriod are quoted here but unquoted in the insert.
                string SqlStr = "UpDate Pay_ErrWorkTimesRequestBillMain set  " +
                                " HBillNo='" + SafeSql(omodel.HBillNo) +
                                "',HDate='" + omodel.HDate +
                                "',HYear='" + omodel.HYear.ToString() +
                                "',HPeriod='" + omodel.HPeriod.ToString() +
                                "',HRemark='" + SafeSql(omodel.HRemark) +
                                "',HUpDater='" + SafeSql(ClsPub.CurUserName) +
                                "',HUpDateDate=getdate(),HCheckFlowID=" + omodel.HCheckFlowID.ToString() +

                                   ",HDeptID=" + omodel.HDeptID.ToString() +
                                   ",HGroupID=" + omodel.HGroupID.ToString() +
                                   ",HMangerID=" + omodel.HMangerID.ToString() +
                                   ",HEmpID=" + omodel.HEmpID.ToString() +
                                   ",HWorkTypeID=" + omodel.HWorkTypeID.ToString() +
                                   ",HPayMoney=" + omodel.HPayMoney.ToString() +
                                   ",HRelPay=" + omodel.HRelPay.ToString() +
                                   ",HMaterID=" + omodel.HMaterID.ToString() +
                                   ",HUnitID=" + omodel.HUnitID.ToString() +
                                   ",HPlanQty=" + omodel.HPlanQty.ToString() +
                                   ",HTimes=" + omodel.HTimes.ToString() +
                                   ",HETimes='" + omodel.HETimes +
                                   "',HBTimes='" + omodel.HBTimes +
                                   "',HPlanMan='" + SafeSql(omodel.HPlanMan) +
                                   "',HExplanation='" + SafeSql(omodel.HExplanation) +
                                   "',HInnerBillNo='" + SafeSql(omodel.HInnerBillNo) +
                                   "',HSourceInterID=" + omodel.HSourceInterID.ToString() +
                                   ",HSourceEntryID=" + omodel.HSourceEntryID.ToString() +
                                   ",HSourceBillNo='" + SafeSql(omodel.HSourceBillNo) +
                                   "',HSourceBillType='" + SafeSql(omodel.HSourceBillType) +
                                   "',HRelationQty=" + omodel.HRelationQty.ToString() +
                                   ",HRelationMoney=" + omodel.HRelationMoney.ToString() +
                                " where HInterID=" + lngBillKey.ToString();
                ClsCN oSQLHelper = oCn;
                oSQLHelper.RunProc(SqlStr);

                // DeleteRelation runs before Commit, so a later failure rolls it back along with
                // the update; whatever it writes to sReturn is replaced by the success text on the
                // next line.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // The message is stored before rolling back, so the caller can read the reason
                // even though the exception is rethrown.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }

        }
        #endregion

        #region 新增单据
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The ID is assigned before the transaction opens, so omodel.HInterID keeps the
                // new value even when the insert then fails.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();

                // The value list must follow the column list one to one. HMaker is the current
                // user and HMakeDate is the server time, and HBillStatus and the check and close
                // fields are not written here.
                string SqlStr = "Insert Into Pay_ErrWorkTimesRequestBillMain " +
                                "  (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HCheckFlowID" +
                                ",HDeptID,HGroupID,HMangerID,HExplanation,HInnerBillNo,HEmpID,HWorkTypeID,HPayMoney,HRelPay,HMaterID,HUnitID" +
                                 ",HPlanQty,HBTimes,HETimes,HTimes,HPlanMan,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType" +
                                 ",HRelationQty,HRelationMoney)" +
                           "  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SafeSql(omodel.HBillNo) + "','" + omodel.HDate +
                                  "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SafeSql(omodel.HRemark) + "','" + SafeSql(ClsPub.CurUserName) + "',getdate()," + omodel.HCheckFlowID.ToString() +
                                   ", " + omodel.HDeptID.ToString() +
                                   "," + omodel.HGroupID.ToString() +
                                   "," + omodel.HMangerID.ToString() +
                                   ",'" + SafeSql(omodel.HExplanation) +
                                   "','" + SafeSql(omodel.HInnerBillNo) +
                                   "'," + omodel.HEmpID.ToString() +
                                   "," + omodel.HWorkTypeID.ToString() +
                                   "," + omodel.HPayMoney.ToString() +
                                   "," + omodel.HRelPay.ToString() +
                                   "," + omodel.HMaterID.ToString() +
                                   "," + omodel.HUnitID.ToString() +
                                   "," + omodel.HPlanQty.ToString() +
                                   ",'" + omodel.HBTimes +
                                   "','" + omodel.HETimes +
                                   "'," + omodel.HTimes.ToString() +
                                   ",'" + SafeSql(omodel.HPlanMan) +
                                   "'," + omodel.HSourceInterID.ToString() +
                                   "," + omodel.HSourceEntryID.ToString() +
                                   ",'" + SafeSql(omodel.HSourceBillNo) +
                                   "','" + SafeSql(omodel.HSourceBillType) +
                                   "'," + omodel.HRelationQty.ToString() +
                                   "," + omodel.HRelationMoney.ToString() +
                                   ") ";

                ClsCN oSQLHelper = oCn;
                // Only the header row is inserted; no detail lines are written by this method.
                oSQLHelper.RunProc(SqlStr);

                sReturn = "新增单据成功！";

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Rolls back the insert only; the HInterID obtained before BeginTran stays in
                // omodel.
                oCn.RollBack();
                throw e;
            }
        }
        #endregion

        #region 查询单据
        //查询
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Looks up the header by HInterID. When no row is found, it sets a not-found
                // message, returns false and leaves omodel unchanged.
                DataSet oDs = oCn.RunProcReturn("Select * from Pay_ErrWorkTimesRequestBillMain Where HInterID=" + lngBillKey.ToString(),
                      "Pay_ErrWorkTimesRequestBillMain");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Every column is read from row 0. Text columns use ToString().Trim(), so a DBNull
                // value becomes an empty string, and audit dates such as HCheckDate stay as
                // strings while HDate, HBTimes and HETimes go through isDate.
                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HGroupID"]);
                omodel.HMangerID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HMangerID"]);
                omodel.HMaterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HUnitID"]);
                omodel.HExplanation = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HSourceBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HEmpID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HWorkTypeID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HWorkTypeID"]);
                // The two money fields go through isSingle, while quantities, hours and the
                // relation amounts go through isDoule.
                omodel.HPayMoney = ClsPub.isSingle(oDs.Tables[0].Rows[0]["HPayMoney"]);
                omodel.HRelPay = ClsPub.isSingle(oDs.Tables[0].Rows[0]["HRelPay"]);
                omodel.HPlanQty = ClsPub.isDoule(oDs.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HBTimes = ClsPub.isDate(oDs.Tables[0].Rows[0]["HBTimes"]);
                omodel.HETimes = ClsPub.isDate(oDs.Tables[0].Rows[0]["HETimes"]);
                omodel.HTimes = ClsPub.isDoule(oDs.Tables[0].Rows[0]["HTimes"]);
                omodel.HPlanMan = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HPlanMan"]);
                omodel.HSourceInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HSourceBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HSourceBillNo"]);
                omodel.HSourceBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HRelationQty = ClsPub.isDoule(oDs.Tables[0].Rows[0]["HRelationQty"]);
                omodel.HRelationMoney = ClsPub.isDoule(oDs.Tables[0].Rows[0]["HRelationMoney"]);
                // omodel now holds the loaded header.
                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception e)
            {
                // No transaction is open in ShowBill, so the catch only records the message before
                // rethrowing.
                sReturn = e.Message;

                throw e;
            }


        }
        #endregion


    }
}
