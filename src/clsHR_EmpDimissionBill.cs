/*
 * Reads one bill by its HInterID key. The single header row goes into omodel, and every detail row
 * with the same key goes into DetailColl. The constructor fixes the header and detail table names
 * that ShowBill concatenates into its two queries. A caller therefore constructs the object, calls
 * ShowBill, and only then reads omodel and DetailColl. The connection oCn is not declared here and
 * comes from DBUtility.ClsXt_BaseBill.
 */
using Model;
using Pub_Class;
using SQLHelper;
using System;
using System.Data;

namespace DAL
{

    public class ClsHR_EmpDimissionBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>主单信息
        /// 
        /// </summary>
        public ClsHR_EmpDimissionBillMain omodel = new ClsHR_EmpDimissionBillMain();
        /// <summary>从单信息
        /// 
        /// </summary>
        public System.Collections.Generic.List<ClsHR_EmpDimissionBillSub> DetailColl = new System.Collections.Generic.List<ClsHR_EmpDimissionBillSub>();


        /// <summary>
        /// Sets the table names that ShowBill queries. MvarItemKey is the header table and
        /// MvarItemKeySub is the only detail table, so the other three sub keys stay empty.
        /// BillType and HBillSubType are given the same code.
        /// </summary>
        public ClsHR_EmpDimissionBill()
        {
            base.MvarItemKeySub = "HR_EmpDimissionBillSub";
            base.MvarItemKeySub2 = "";
            base.MvarItemKeySub3 = "";
            base.MvarItemKeySub4 = "";
            base.MvarItemKey = "HR_EmpDimissionBillMain";
            base.MvarReportTitle = "离职申请";
            base.BillType = "2311";
            base.HBillSubType = "2311";
        }
        /// <summary>
        /// When the object is finalized, only the detail list reference is dropped; omodel is left
        /// as it is.
        /// </summary>
        ~ClsHR_EmpDimissionBill()
        {
            this.DetailColl = null;
        }
        /// <summary>
        /// Returns false with the not-found message when no header row matches. Otherwise it copies
        /// the first header row into omodel, rebuilds DetailColl from the detail table and returns
        /// true. A failed lookup changes neither omodel nor DetailColl, so both still hold whatever
        /// an earlier call loaded. Any exception is copied into sReturn and then rethrown, so
        /// callers must catch it as well as check the return value.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is appended as a number to the header query. Only Rows[0] is read
                // afterwards, so further rows with the same HInterID would be ignored.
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
                    // Some text columns are read with ToString().Trim() instead of
                    // ClsPub.isStrNull; for a DBNull value, ToString gives an empty string.
                    this.omodel.HBillNo = dS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                    this.omodel.HBillStatus = ClsPub.isInt(dS.Tables[0].Rows[0]["HBillStatus"]);
                    this.omodel.HCheckItemNowID = ClsPub.isLong(dS.Tables[0].Rows[0]["HCheckItemNowID"]);
                    this.omodel.HCheckItemNextID = ClsPub.isLong(dS.Tables[0].Rows[0]["HCheckItemNextID"]);
                    this.omodel.HCheckFlowID = ClsPub.isLong(dS.Tables[0].Rows[0]["HCheckFlowID"]);
                    this.omodel.HRemark = dS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                    // The back, check, make, update, close and delete audit columns are stored as
                    // trimmed strings. HDate, HInComDate and HDimissionDate go through
                    // ClsPub.isDate instead.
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


                    // From here on the fields hold this bill's own data: department, employee,
                    // post, entry and leaving dates, and the advice texts.
                    this.omodel.HDimissionType = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HDimissionType"]);
                    this.omodel.HDeptID = ClsPub.isLong(dS.Tables[0].Rows[0]["HDeptID"]);
                    this.omodel.HEmpID = ClsPub.isLong(dS.Tables[0].Rows[0]["HEmpID"]);
                    this.omodel.HInComDate = ClsPub.isDate(dS.Tables[0].Rows[0]["HInComDate"]);
                    this.omodel.HPostID = ClsPub.isLong(dS.Tables[0].Rows[0]["HPostID"]);
                    this.omodel.HBlighty = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HBlighty"]);
                    this.omodel.HDimissionDate = ClsPub.isDate(dS.Tables[0].Rows[0]["HDimissionDate"]);
                    this.omodel.HExplanation = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HExplanation"]);
                    this.omodel.HDeptAdvice = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HDeptAdvice"]);
                    this.omodel.HAssManagerAdvice = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HAssManagerAdvice"]);
                    this.omodel.HGManagerAdvice = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HGManagerAdvice"]);
                    this.omodel.HInnerBillNo = ClsPub.isStrNull(dS.Tables[0].Rows[0]["HInnerBillNo"]);


                    // Detail rows are fetched by the same HInterID, which is the only link between
                    // a line and its header.
                    DataSet dSSub = oCn.RunProcReturn("Select * from " + base.MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString(), base.MvarItemKeySub);
                    // Clearing first means a second ShowBill on the same object replaces the lines
                    // instead of appending to them. Zero detail rows leave an empty list and still
                    // count as success.
                    this.DetailColl.Clear();
                    for (int i = 0; i < dSSub.Tables[0].Rows.Count; i++)
                    {
                        ClsHR_EmpDimissionBillSub dModel = new ClsHR_EmpDimissionBillSub();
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

                        // Lines are added in the order the query returns them; the query has no
                        // ORDER BY, so that order is left to the database.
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
    }
}
