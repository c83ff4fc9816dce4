/*
 * Loads one mould-cost bill into memory. ShowBill reads the header row from
 * Sc_MouldCostMoneyBillMain into omodel, then every detail row with the same HInterID from
 * Sc_MouldCostMoneyBillSub into DetailColl. The constructor sets the table names, report title and
 * bill type used by the inherited ClsXt_BaseBill, whose oCn runs the queries. ShowBill reports its
 * outcome through both its bool result and the sReturn text, and on an exception it stores the
 * message before rethrowing. omodel is reused rather than recreated, while DetailColl is cleared
 * and refilled on each successful header read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Model;
using Pub_Class;
using DBUtility;
using Pub_Control;
using SQLHelper;

namespace DAL
{
    public class ClsSc_MouldCostMoneyBill : ClsXt_BaseBill
    {

        /// <summary>
        /// ShowBill assigns fields on this same instance instead of creating a new one, so any
        /// field not read there keeps the value from an earlier bill.
        /// </summary>
        public Model.ClsSc_MouldCostMoneyBillMain omodel = new Model.ClsSc_MouldCostMoneyBillMain();
        /// <summary>
        /// Filled by ShowBill in the order the detail query returns rows, one model object per row.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsSc_MouldCostMoneyBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsSc_MouldCostMoneyBillSub>();

        public ClsSc_MouldCostMoneyBill()
        {
            MvarItemKeySub = "Sc_MouldCostMoneyBillSub";
            // Only one detail table is named; the other three detail-table keys stay empty.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldCostMoneyBillMain";
            MvarReportTitle = "模具费用单";
            BillType = "3804";
            // BillType and HBillSubType are set to the same code.
            this.HBillSubType = "3804";
        }

        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsSc_MouldCostMoneyBill()
        {
            DetailColl = null;
        }

        #region 显示单据内容
        /// <summary>
        /// lngBillKey is the HInterID shared by the header row and its detail rows. sReturn
        /// receives a message on every path.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so it is formatted straight into the SQL. Only the first
                // returned row is used.
                DataSet Ds = oCn.RunProcReturn("Select * from Sc_MouldCostMoneyBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldCostMoneyBillMain");
                // A missing header returns false before DetailColl is cleared, so both the header
                // and the details from the previous bill remain.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                // Text fields read with ToString().Trim() turn DBNull into an empty string,
                // because DBNull.ToString returns String.Empty.
                omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();

                omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);

                omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are kept as trimmed
                // strings, whereas HDate goes through ClsPub.isDate.
                omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is read as a bool through ClsPub.isBool, unlike the close date and
                // closer, which stay as text.
                omodel.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                 //****************************非固定字段部分************************************
                omodel.HSupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HRedBlueFlag"]);

                // HMouldID links the header to a mould, read like the other ID columns.
                omodel.HMouldID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMouldID"]);

                // Uses the same key as the header query. A header with no detail rows still
                // succeeds and leaves DetailColl empty.
                DataSet DsSub = oCn.RunProcReturn("Select * from Sc_MouldCostMoneyBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldCostMoneyBillSub");           
                // Cleared only after the header is found, so entries from a previously shown bill
                // do not mix with this one.
                DetailColl.Clear();
                for (int i = 0; i < DsSub.Tables[0].Rows.Count; i++)
                {
                    // A new object per row keeps the entries from sharing field values.
                    Model.ClsSc_MouldCostMoneyBillSub omodelSub = new Model.ClsSc_MouldCostMoneyBillSub();
                    omodelSub.HInterID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    // The source bill type and number are kept as trimmed strings, with DBNull
                    // becoming empty text.
                    omodelSub.HSourceBillType = DsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = DsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(DsSub.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(DsSub.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(DsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = DsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    //****************************非固定字段部分************************************
                    omodelSub.HMaterID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HPropertyID"]);
                    omodelSub.HSecUnitID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate is read with ClsPub.isSingle, while quantities,
                    // price and money use ClsPub.isDoule.
                    omodelSub.HSecUnitRate = ClsPub.isSingle(DsSub.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelSub.HUnitID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQtyMust = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HQtyMust"]);
                    omodelSub.HQty = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HPrice"]);
                    // HMoney is taken as stored and is not recomputed from HQty and HPrice.
                    omodelSub.HMoney = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HWHID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HWHID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSCWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSPID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSCSPID"]);
                    omodelSub.HSPGroupID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSPGroupID"]);
                    omodelSub.HBatchNo = ClsPub.isStrNull(DsSub.Tables[0].Rows[i]["HBatchNo"]);
                    omodelSub.HPOOrderInterID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelSub.HPOOrderEntryID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelSub.HPOOrderBillNo = ClsPub.isStrNull(DsSub.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodelSub.HSeOrderInterID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelSub.HSeOrderEntryID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelSub.HSeOrderBillNo = ClsPub.isStrNull(DsSub.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    omodelSub.HItMoneyNo = ClsPub.isStrNull(DsSub.Tables[0].Rows[i]["HItMoneyNo"]);
                    omodelSub.HItMoneyID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HItMoneyID"]);
                    omodelSub.HItMoneyNum = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HItMoneyNum"]);

                    // Appended in query order, so the list index follows the order of the returned
                    // rows rather than HEntryID.
                    DetailColl.Add(omodelSub);
                }

                // Reached only after the header and all detail rows are loaded.
                sReturn = "显示单据成功！";
                return true;

            }
            catch (System.Exception ex)
            {
                // sReturn is a ref parameter, so the caller still sees the error text even though
                // the exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }

        }
        #endregion
    }

}
