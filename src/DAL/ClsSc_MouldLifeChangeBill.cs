/*
 * Loads a mould-life adjustment bill for display: the header from Sc_MouldLifeChangeBillMain goes
 * into omodel, and its detail rows from Sc_MouldLifeChangeBillSub go into DetailColl, both matched
 * on HInterID. The table names, report title and bill type are set in the constructor for the
 * inherited bill base class, and ShowBill uses the inherited oCn connection. A missing header
 * returns false with a message, while a database or conversion error sets sReturn and is then
 * rethrown.
 */
using System;
using System.Data;

using Pub_Class;
using Model;

namespace  DAL
{
    /// <summary>
    /// 模具寿命调整单 数据访问类
    /// </summary>
    public class ClsSc_MouldLifeChangeBill : DBUtility.ClsXt_BaseBill 
    {
        /// <summary>
        /// Header model. ShowBill overwrites its fields in place instead of replacing the object.
        /// </summary>
        public Model.ClsSc_MouldLifeChangeBillMain omodel = new Model.ClsSc_MouldLifeChangeBillMain();
        /// <summary>
        /// Detail lines of the currently loaded bill, emptied and rebuilt on each ShowBill.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSc_MouldLifeChangeBillSub> DetailColl = new System.Collections.Generic.List<ClsSc_MouldLifeChangeBillSub>();

        public ClsSc_MouldLifeChangeBill()
        {
            // Only one detail table is in use, so the other sub-table keys are left empty.
            MvarItemKeySub = "Sc_MouldLifeChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Sc_MouldLifeChangeBillMain";
            MvarReportTitle = "模具寿命调整单";

            // Both the bill type and the sub-type are set to the same code.
            BillType = "3824";
            HBillSubType = "3824";
        }
        /// <summary>
        /// Finalizer that only sets DetailColl to null.
        /// </summary>
        ~ClsSc_MouldLifeChangeBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DsTemp = new DataSet();
                DsTemp = oCn.RunProcReturn("Select * from Sc_MouldLifeChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldLifeChangeBillMain");
                if (DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric and flag columns go through the ClsPub converters, while most audit
                // fields (back, check, make, update, close, delete) are kept as trimmed strings. A
                // DBNull in those string fields becomes "", because DBNull.ToString returns an
                // empty string.
                omodel.HYear = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DsTemp.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DsTemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DsTemp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DsTemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DsTemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DsTemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DsTemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DsTemp.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DsTemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Fields specific to this bill: the employee, manager and department IDs, plus the
                // reason, explanation and inner bill number.
                omodel.HEmpID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HMangerID"]);
                omodel.HDeptID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HDeptID"]);
                omodel.HReason = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HReason"]);
                omodel.HExplanation = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HInnerBillNo"]);
                                
                // Cleared before the detail query, so an exception partway through leaves only the
                // rows added so far. The query has no ORDER BY, so the line order depends on the
                // database.
                DetailColl.Clear();
                DataSet DsDetail = oCn.RunProcReturn("Select * from Sc_MouldLifeChangeBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldLifeChangeBillSub");
                for (int i = 0; i < DsDetail.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_MouldLifeChangeBillSub pModel = new Model.ClsSc_MouldLifeChangeBillSub();
                    pModel.HInterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HInterID"]);
                    pModel.HEntryID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HEntryID"]);
                    pModel.HSourceInterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    pModel.HSourceEntryID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    pModel.HSourceBillType = DsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    pModel.HSourceBillNo = DsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Relation quantity and money record how much of this line has been picked up
                    // by later bills.
                    pModel.HRelationQty = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HRelationQty"]);
                    pModel.HRelationMoney = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    pModel.HCloseMan = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HCloseMan"]);
                    pModel.HCloseType = ClsPub.isBool(DsDetail.Tables[0].Rows[i]["HCloseType"]);
                    pModel.HEntryCloseDate = ClsPub.isDate(DsDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    pModel.HRemark = DsDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    pModel.HMaterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HMaterID"]);
                    pModel.HPropertyID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HPropertyID"]);
                    pModel.HSecUnitID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate and the three life figures (design, current
                    // remaining, new remaining) are read as single-precision values.
                    pModel.HSecUnitRate = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HSecUnitRate"]);
                    pModel.HUnitID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HUnitID"]);
                    pModel.HDesignLife = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HDesignLife"]);
                    pModel.HLeaveLife = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HLeaveLife"]);
                    pModel.HNewLeaveLife = ClsPub.isSingle(DsDetail.Tables[0].Rows[i]["HNewLeaveLife"]);
                    
                    DetailColl.Add(pModel);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex )
            {
                sReturn = ex.Message;

                throw ex;
            }
        }
    }
}
