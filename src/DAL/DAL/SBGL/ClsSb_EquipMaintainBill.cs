/*
 * Loads an equipment maintenance bill into omodel and DetailColl: a header row from
 * Sb_EquipMaintainBillMain and its detail rows from Sb_EquipMaintainBillSub. The constructor sets
 * the table names and the bill type and subtype that the base class works with. ShowBill fills the
 * header first, then rebuilds the detail list from the rows sharing the same HInterID. Success and
 * failure messages go back to the caller through sReturn.
 */
namespace DAL {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using SQLHelper;
    using Pub_Class;
    using Model;
    using DBUtility;

    public class ClsSb_EquipMaintainBill : DBUtility.ClsXt_BaseBill {
        /// <summary>
        /// Header of the bill last shown; ShowBill overwrites its fields in place rather than
        /// creating a new object.
        /// </summary>
        public  Model.ClsSb_EquipMaintainBillMain omodel = new Model.ClsSb_EquipMaintainBillMain();
        /// <summary>
        /// Detail lines of the bill last shown, one per Sb_EquipMaintainBillSub row, rebuilt by
        /// each successful ShowBill.
        /// </summary>
        public List<Model.ClsSb_EquipMaintainBillSub> DetailColl = new List<ClsSb_EquipMaintainBillSub>();

        public ClsSb_EquipMaintainBill()
        {
            // Detail table name; only the first of the four sub keys is set, the rest are empty.
            MvarItemKeySub = "Sb_EquipMaintainBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sb_EquipMaintainBillMain";
            MvarReportTitle = "设备保养记录";
            this.BillType = "3901";
            this.HBillSubType = "3901";
        }

        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSb_EquipMaintainBill() {
            DetailColl = null;
        }


        #region "显示单据"
        public override bool ShowBill(long lngBillKey, ref string sReturn) {
            try {
                // Header lookup by internal ID; the key is a long, so it goes into the SQL as a
                // bare number.
                DataSet Ds = this.oCn.RunProcReturn("Select * from Sb_EquipMaintainBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipMaintainBillMain");
                // With no header, sReturn reports the bill missing and DetailColl keeps whatever
                // it held before.
                if (Ds.Tables[0].Rows.Count == 0) {
                    sReturn = "单据未找到！";
                    return false;
                }
                this.omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                // Text columns use ToString().Trim(), so a database null becomes an empty string
                // and trailing padding is removed.
                this.omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Audit dates for making, updating, backing, checking, closing and deleting are
                // kept as trimmed strings, not converted to dates.
                this.omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Equipment, date range, plan and explanation fields follow the common header
                // fields.
                omodel.HEquipID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEquipID"]);
                omodel.HBeginDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HEndDate"]);
                omodel.HPlanNo = Ds.Tables[0].Rows[0]["HPlanNo"].ToString().Trim();
                omodel.HExplanation = Ds.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = Ds.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // Details are fetched with the requested key rather than the HInterID read back,
                // so both queries target the same bill.
                DataSet DsSub = this.oCn.RunProcReturn("Select * from Sb_EquipMaintainBillSub Where HInterID=" + lngBillKey.ToString(), "Sb_EquipMaintainBillSub");
                // Clearing first keeps lines of an earlier bill out of the list; a bill with no
                // detail rows ends with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < DsSub.Tables[0].Rows.Count; i++) {
                    Model.ClsSb_EquipMaintainBillSub oModelSub = new Model.ClsSb_EquipMaintainBillSub();

                    oModelSub.HInterID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HInterID"]);
                    oModelSub.HEntryID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HEntryID"]);
                    oModelSub.HSourceInterID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelSub.HSourceEntryID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelSub.HSourceBillType = DsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelSub.HSourceBillNo = DsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Quantities and money are read as doubles; HCloseType is read as a boolean
                    // and HEntryCloseDate as a date.
                    oModelSub.HRelationQty = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HRelationQty"]);
                    oModelSub.HRelationMoney = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelSub.HCloseMan = ClsPub.isStrNull(DsSub.Tables[0].Rows[i]["HCloseMan"]);
                    oModelSub.HCloseType = ClsPub.isBool(DsSub.Tables[0].Rows[i]["HCloseType"]);
                    oModelSub.HEntryCloseDate= ClsPub.isDate(DsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelSub.HRemark = DsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModelSub.HMaterID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HMaterID"]);
                    oModelSub.HMaterNumber = DsSub.Tables[0].Rows[i]["HMaterNumber"].ToString().Trim();
                    oModelSub.HQty = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HQty"]);
                    oModelSub.HQtyMust = ClsPub.isDoule(DsSub.Tables[0].Rows[i]["HQtyMust"]);
                    oModelSub.HUnitID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HUnitID"]);
                    oModelSub.HUnitNumber = DsSub.Tables[0].Rows[i]["HUnitNumber"].ToString().Trim();
                    oModelSub.HManagerID = ClsPub.isLong(DsSub.Tables[0].Rows[i]["HManagerID"]);
                    oModelSub.HManagerNumber = DsSub.Tables[0].Rows[i]["HManagerNumber"].ToString().Trim();

                    DetailColl.Add(oModelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err) {
                // The message is set before rethrowing, so a caller that catches the exception can
                // still read it from sReturn.
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion 
    }
}
