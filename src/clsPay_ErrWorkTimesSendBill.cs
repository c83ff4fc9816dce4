/*
 * Loads, validates and updates one bill that is stored in a header table and a detail table keyed
 * by HInterID. ShowBill fills omodel and DetailColl from the two tables named in the constructor.
 * DeptGroup checks whether another bill has the same source, department and group before a save.
 * UpdateNowStatus writes HNowStatus and, for one status value, runs a stored procedure. CheckBill
 * stamps the checker and two dates. All four build SQL text from MvarItemKey and run it through
 * the inherited oCn, and only ShowBill fills the object's fields from the database.
 */
using Model;
using Pub_Class;
using SQLHelper;
using System;
using System.Collections.Generic;
using System.Data;
namespace DAL
{
    public class ClsPay_ErrWorkTimesSendBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>主单信息
        /// 
        /// </summary>
        public ClsPay_ErrWorkTimesSendBillMain omodel = new ClsPay_ErrWorkTimesSendBillMain();
        /// <summary>从单信息
        /// 
        /// </summary>
        public List<ClsPay_ErrWorkTimesSendBillSub> DetailColl = new List<ClsPay_ErrWorkTimesSendBillSub>();


        /// <summary>
        /// MvarItemKey and MvarItemKeySub name the header and detail tables used by every query in
        /// this class. The other three sub keys stay empty because only one detail table is read.
        /// </summary>
        public ClsPay_ErrWorkTimesSendBill()
        {
            base.MvarItemKeySub = "Pay_ErrWorkTimesSendBillSub";
            base.MvarItemKeySub2 = "";
            base.MvarItemKeySub3 = "";
            base.MvarItemKeySub4 = "";
            base.MvarItemKey = "Pay_ErrWorkTimesSendBillMain";
            base.MvarReportTitle = "异常工时派工单";
            base.BillType = "2232";
            base.HBillSubType = "2232";
        }
        /// <summary>
        /// Finalization only drops the detail list reference.
        /// </summary>
        ~ClsPay_ErrWorkTimesSendBill()
        {
            this.DetailColl = null;
        }
        /// <summary>
        /// Returns false with the not-found message when no header row exists. Otherwise it copies
        /// the first header row into omodel, rebuilds DetailColl and returns true. When the bill is
        /// not found, omodel and DetailColl keep the values from any earlier call. Exceptions are
        /// written to sReturn and then rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dS = oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HInterID=" + lngBillKey.ToString(), base.MvarItemKey);
                if (dS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    this.omodel.HYear = ClsPub.isLong(dS.Tables[0].Rows[0]["HYear"]);
                    this.omodel.HPeriod = ClsPub.isLong(dS.Tables[0].Rows[0]["HPeriod"]);
                    this.omodel.HBillType = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HBillType"]);
                    this.omodel.HBillSubType = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HBillSubType"]);
                    this.omodel.HInterID = ClsPub.isLong(dS.Tables[0].Rows[0]["HInterID"]);
                    this.omodel.HDate = ClsPub.isDate(dS.Tables[0].Rows[0]["HDate"]);
                    this.omodel.HBillNo = dS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                    this.omodel.HBillStatus = ClsPub.isInt(dS.Tables[0].Rows[0]["HBillStatus"]);
                    this.omodel.HCheckItemNowID = ClsPub.isLong(dS.Tables[0].Rows[0]["HCheckItemNowID"]);
                    this.omodel.HCheckItemNextID = ClsPub.isLong(dS.Tables[0].Rows[0]["HCheckItemNextID"]);
                    this.omodel.HCheckFlowID = ClsPub.isLong(dS.Tables[0].Rows[0]["HCheckFlowID"]);
                    this.omodel.HRemark = dS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                    this.omodel.HBackDate = dS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                    this.omodel.HBacker = dS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                    this.omodel.HCheckDate = dS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                    this.omodel.HChecker = dS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                    this.omodel.HMaker = dS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                    this.omodel.HMakeDate = dS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                    this.omodel.HUpDateDate = dS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                    this.omodel.HUpDater = dS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();

                    this.omodel.HCloseDate = dS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                    this.omodel.HCloseMan = dS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                    this.omodel.HCloseType = ClsPub.isBool(dS.Tables[0].Rows[0]["HCloseType"]);
                    this.omodel.HDeleteDate = dS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                    this.omodel.HDeleteMan = dS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                    // The bill-specific header columns start here. Totals and quantities such as
                    // HSumRequestTimes, HSumRelTimes and HPlanQty are read through ClsPub.isDoule.
                    this.omodel.HEmpID = ClsPub.isLong(dS.Tables[0].Rows[0]["HEmpID"]);
                    this.omodel.HWorkShopID = ClsPub.isLong(dS.Tables[0].Rows[0]["HWorkShopID"]);
                    this.omodel.HMaterID = ClsPub.isLong(dS.Tables[0].Rows[0]["HMaterID"]);
                    this.omodel.HDeptID = ClsPub.isLong(dS.Tables[0].Rows[0]["HDeptID"]);
                    this.omodel.HGroupID = ClsPub.isLong(dS.Tables[0].Rows[0]["HGroupID"]);
                    this.omodel.HWorkTypeID = ClsPub.isLong(dS.Tables[0].Rows[0]["HWorkTypeID"]);
                    this.omodel.HMangerID = ClsPub.isLong(dS.Tables[0].Rows[0]["HMangerID"]);
                    this.omodel.HSumRequestTimes = ClsPub.isDoule(dS.Tables[0].Rows[0]["HSumRequestTimes"]);
                    this.omodel.HSumRelTimes = ClsPub.isDoule(dS.Tables[0].Rows[0]["HSumRelTimes"]);
                    this.omodel.HExplanation = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HExplanation"]);
                    this.omodel.HInnerBillNo = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HInnerBillNo"]);
                    // The header carries its own source link, and HSourceInterID is the column
                    // that DeptGroup filters on.
                    this.omodel.HSourceInterID = ClsPub.isLong(dS.Tables[0].Rows[0]["HSourceInterID"]);
                    this.omodel.HSourceEntryID = ClsPub.isLong(dS.Tables[0].Rows[0]["HSourceEntryID"]);
                    this.omodel.HSourceBillNo = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HSourceBillNo"]);
                    this.omodel.HSourceBillType = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HSourceBillType"]);
                    this.omodel.HType = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HType"]);
                    this.omodel.HPlanMan = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HPlanMan"]);
                    this.omodel.HWorkShopEmp = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HWorkShopEmp"]);
                    this.omodel.HNowStatus = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HNowStatus"]);
                    this.omodel.HPlanQty = ClsPub.isDoule(dS.Tables[0].Rows[0]["HPlanQty"]);
                    // HAccDate is the column that CheckBill later overwrites with the same value
                    // as HCheckDate.
                    this.omodel.HAccDate = ClsPub.isDate(dS.Tables[0].Rows[0]["HAccDate"]);
                    DataSet dSSub = oCn.RunProcReturn("Select * from " + base.MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString(), base.MvarItemKeySub);
                    // Clearing before the loop keeps a second call from appending to the previous
                    // bill's lines. Zero detail rows still count as success.
                    this.DetailColl.Clear();
                    for (int i = 0; i < dSSub.Tables[0].Rows.Count; i++)
                    {
                        ClsPay_ErrWorkTimesSendBillSub dModel = new ClsPay_ErrWorkTimesSendBillSub();
                        dModel.HInterID = ClsPub.isLong(dSSub.Tables[0].Rows[i]["HInterID"]);
                        dModel.HEntryID = ClsPub.isLong(dSSub.Tables[0].Rows[i]["HEntryID"]);
                        dModel.HSourceInterID = ClsPub.isLong(dSSub.Tables[0].Rows[i]["HSourceInterID"]);
                        dModel.HSourceEntryID = ClsPub.isLong(dSSub.Tables[0].Rows[i]["HSourceEntryID"]);
                        dModel.HSourceBillType = dSSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                        dModel.HSourceBillNo = dSSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                        dModel.HRelationQty = ClsPub.isDoule(dSSub.Tables[0].Rows[i]["HRelationQty"]);
                        dModel.HRelationMoney = ClsPub.isDoule(dSSub.Tables[0].Rows[i]["HRelationMoney"]);
                        dModel.HCloseMan = ClsPub.isStrNull(dSSub.Tables[0].Rows[i]["HCloseMan"]);
                        dModel.HCloseType = ClsPub.isBool(dSSub.Tables[0].Rows[i]["HCloseType"]);
                        dModel.HEntryCloseDate = ClsPub.isDate(dSSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                        dModel.HRemark = dSSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                        // Besides the common link and close columns, each line carries employee,
                        // work type, pay and time values. HBTimes and HETimes are read as dates,
                        // and the other added values are read as doubles.
                        dModel.HEmpID = ClsPub.isLong(dSSub.Tables[0].Rows[i]["HEmpID"]);
                        dModel.HWorkTypeID = ClsPub.isLong(dSSub.Tables[0].Rows[i]["HWorkTypeID"]);
                        dModel.HPayMoney = ClsPub.isDoule(dSSub.Tables[0].Rows[i]["HPayMoney"]);
                        dModel.HTimes = ClsPub.isDoule(dSSub.Tables[0].Rows[i]["HTimes"]);
                        dModel.HRelTimes = ClsPub.isDoule(dSSub.Tables[0].Rows[i]["HRelTimes"]);
                        dModel.HRelPay = ClsPub.isDoule(dSSub.Tables[0].Rows[i]["HRelPay"]);
                        dModel.HBTimes = ClsPub.isDate(dSSub.Tables[0].Rows[i]["HBTimes"]);
                        dModel.HETimes = ClsPub.isDate(dSSub.Tables[0].Rows[i]["HETimes"]);
                        this.DetailColl.Add(dModel);

                    }
                    sReturn = "显示单据成功！";
                    return true;
                }
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        /// <summary>
        /// Returns false with a message when any other bill has the same HSourceInterID, HDeptID
        /// and HGroupID, and returns true otherwise. The hinterid&lt;&gt; clause excludes the bill
        /// being saved. For example, re-saving bill 12 with source 5, department 3 and group 7
        /// passes unless another bill, such as 15, has those same three values. There is no
        /// try/catch, so a query error propagates without setting sReturn, and sReturn is left
        /// untouched on success.
        /// </summary>
        public bool DeptGroup(long HDeptID, long HGroupID,long HSourceInterID, long HInterID, ref string sReturn)
        {
            DataSet dS = oCn.RunProcReturn("select * from " + base.MvarItemKey + " where HSourceInterID=" + HSourceInterID.ToString() + "  and hdeptid=" + HDeptID + " and hgroupid=" + HGroupID + " and hinterid<>" + HInterID, base.MvarItemKey);
            if (dS.Tables[0].Rows.Count > 0)
            {
                sReturn = "存在相同部门班组，不允许保存！";
                return false;
            }
            return true;

        }
        /// <summary>
        /// Writes sNowStatus into HNowStatus for the bill. A null status is stored as an empty
        /// string, and single quotes are doubled so the value stays one SQL literal. The method
        /// then records the key in omodel.HInterID. For the one status compared below, it calls the
        /// stored procedure h_p_Pay_GetErrWorkTimesSendBillCheckFlow with that key, and it issues
        /// the update before the procedure. Errors go into sReturn and are rethrown.
        /// </summary>
        public bool UpdateNowStatus(long lngBillKey, string sNowStatus, ref string sReturn)
        {
            try
            {
                DataSet dS = oCn.RunProcReturn("update " + base.MvarItemKey + " set HNowStatus='" + (sNowStatus ?? "").Replace("'", "''") + "' Where HInterID=" + lngBillKey.ToString(), base.MvarItemKey);
                this.omodel.HInterID = lngBillKey;
                // The == comparison is ordinal and exact, so any other text, including the same
                // word with added spaces, skips the procedure.
                if (sNowStatus == "完工")
                {
                    oCn.RunProc("exec h_p_Pay_GetErrWorkTimesSendBillCheckFlow " + this.omodel.HInterID.ToString());
                }
                sReturn = "修改单据状态成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }


        }
        /// <summary>
        /// Stamps the current user as checker and writes one server date string into both
        /// HCheckDate and HAccDate, so the two columns hold the same value after this call. The
        /// user name has its quotes doubled and becomes an empty string when null. On success
        /// sReturn is set to an empty string rather than a message, and errors are stored there and
        /// rethrown.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUser = ClsPub.CurUserName;
                string sDate = ClsPub.GetServerDate(-1);
                oCn.RunProc(" Update " + base.MvarItemKey + " set HChecker='" + (sUser ?? "").Replace("'", "''") + "',HCheckDate='" + sDate + "',HAccDate='"+sDate+"' Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }


    }
}
