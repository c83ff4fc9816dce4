/*
 * Loads one service bill (BillType and HBillSubType "3001") into memory. The header comes from
 * Sec_ServiceBillMain into omodel, and three detail tables, Sec_ServiceBillSub,
 * Sec_ServiceBillSub1 and Sec_ServiceBillEmp, go into DetailColl, DetailColl2 and DetailEmpColl.
 * All of them are matched on HInterID. ShowBill reads the header first and stops with false if it
 * is missing. Otherwise each list is cleared and refilled from its own query. Reads run on the
 * inherited oCn without a transaction; any exception puts its message in sReturn and is rethrown.
 */
using System;
using System.Collections.Generic;
using Model;
using DBUtility;
using System.Data;

namespace DAL
{
    public class ClsSec_ServiceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded bill. ShowBill overwrites only the fields it lists, so any other
        /// fields keep whatever value they had before.
        /// </summary>
        public ClsSec_ServiceBillMain omodel = new ClsSec_ServiceBillMain();
        /// <summary>
        /// Rows of Sec_ServiceBillSub: material, unit, warehouse, quantities, price, money, batch
        /// and returned-material fields per entry.
        /// </summary>
        public List<ClsSec_ServiceBillSub> DetailColl = new List<ClsSec_ServiceBillSub>();
        /// <summary>
        /// Rows of Sec_ServiceBillSub1, which carry the shared source and close columns plus
        /// HMaintainID.
        /// </summary>
        public List<ClsSec_ServiceBillSub1> DetailColl2 = new List<ClsSec_ServiceBillSub1>();
        /// <summary>
        /// Rows of Sec_ServiceBillEmp, which carry an employee id, a manager flag and an area.
        /// </summary>
        public List<ClsSec_ServiceBillEmp> DetailEmpColl = new List<ClsSec_ServiceBillEmp>();
        /// <summary>
        /// MvarItemKeySub names only the first detail table; the Sub1 and Emp tables are named
        /// directly in the ShowBill queries.
        /// </summary>
        public ClsSec_ServiceBill()
        {
            MvarItemKeySub = "Sec_ServiceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sec_ServiceBillMain";
            MvarReportTitle = "服务单";
            //添加新的 单据类别
            BillType = "3001";

            HBillSubType = "3001";

        }
        ~ClsSec_ServiceBill()
        {
            DetailColl = null;
        }
        #region 显示单据
        /// <summary>
        /// Runs four queries in order, the header and then each detail table, all keyed by
        /// lngBillKey. Each detail query is independent, so a bill whose header exists but has no
        /// detail rows still loads, with empty lists.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Sec_ServiceBillMain Where HInterID=" + lngBillKey.ToString(), "Sec_ServiceBillMain");
                // Returns before anything is assigned or cleared, so omodel and all three lists
                // still hold whatever was loaded before this call.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only Rows[0] is read; any further header rows with the same HInterID are
                // ignored.
                omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // ToString().Trim() turns DBNull into "" and strips padding, so a stored 'SV001
                // ' becomes 'SV001'.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);

                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are copied as text, not
                // parsed. A DateTime column's text therefore follows the current culture's format,
                // unlike HDate, which goes through isDate.
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is the only header audit field converted to bool; the closer and
                // close date stay text.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();


                // Customer, department, material and unit ids are read as long through isLong,
                // like the other id columns below.
                omodel.HCusID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HMaterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);

                omodel.HSecTypeID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HSecTypeID"]);
                omodel.HEmpID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HMangerID"]);
                omodel.HWorkCompID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HWorkCompID"]);
                omodel.HRepairTypeID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HRepairTypeID"]);
                omodel.HSSID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HEvaluateStatusID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEvaluateStatusID"]);
                // Run times, service times, expense, sum, rebate, real money and HXCBY are read as
                // double through isDoule. Exhaust, frequency and temperature are kept as strings.
                omodel.HRunTimes = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["HRunTimes"]);
                omodel.HSecTimes = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["HSecTimes"]);
                omodel.HEveExpense = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["HEveExpense"]);
                omodel.HExhaust = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExhaust"]);
                omodel.HFrequency = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HFrequency"]);
                omodel.HTemperature = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HTemperature"]);
                omodel.HSumMoney = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HCusAdvice = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCusAdvice"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRebate = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["HRebate"]);
                omodel.HRelMoney = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["HRelMoney"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HName"]);
                omodel.HXCBY = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["HXCBY"]);
                omodel.HServiceType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HServiceType"]);
                // HDLZS is read as bool, the only boolean among the service-specific header
                // fields.
                omodel.HDLZS = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[0]["HDLZS"]);
                omodel.HBarCode = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode"]);
                omodel.HAddress = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HLinkPhone = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HFax = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HFax"]);



                // The query has no ORDER BY, so the order of DetailColl follows whatever the
                // database returns, not necessarily HEntryID.
                DataSet dssub = oCn.RunProcReturn("Select * from Sec_ServiceBillSub Where HInterID=" + lngBillKey.ToString(), "Sec_ServiceBillSub");
                // Cleared before filling, so reloading the same or another bill replaces entries
                // instead of appending them.
                DetailColl.Clear();
                for (int j = 0; j < dssub.Tables[0].Rows.Count; j++)
                {
                    ClsSec_ServiceBillSub omodelentry = new ClsSec_ServiceBillSub();
                    omodelentry.HInterID = Pub_Class.ClsPub.isLong(dssub.Tables[0].Rows[j]["HInterID"]);
                    omodelentry.HEntryID = Pub_Class.ClsPub.isLong(dssub.Tables[0].Rows[j]["HEntryID"]);
                    omodelentry.HSourceInterID = Pub_Class.ClsPub.isLong(dssub.Tables[0].Rows[j]["HSourceInterID"]);
                    omodelentry.HSourceEntryID = Pub_Class.ClsPub.isLong(dssub.Tables[0].Rows[j]["HSourceEntryID"]);
                    // Source bill type and number are trimmed text, so DBNull becomes "".
                    omodelentry.HSourceBillType = dssub.Tables[0].Rows[j]["HSourceBillType"].ToString().Trim();
                    omodelentry.HSourceBillNo = dssub.Tables[0].Rows[j]["HSourceBillNo"].ToString().Trim();
                    omodelentry.HRelationQty = Pub_Class.ClsPub.isDoule(dssub.Tables[0].Rows[j]["HRelationQty"]);
                    omodelentry.HRelationMoney = Pub_Class.ClsPub.isDoule(dssub.Tables[0].Rows[j]["HRelationMoney"]);
                    omodelentry.HCloseMan = Pub_Class.ClsPub.isStrNull(dssub.Tables[0].Rows[j]["HCloseMan"]);
                    omodelentry.HCloseType = Pub_Class.ClsPub.isBool(dssub.Tables[0].Rows[j]["HCloseType"]);
                    // The entry close date goes through isDate, while the header's close date is
                    // kept as text.
                    omodelentry.HEntryCloseDate = Pub_Class.ClsPub.isDate(dssub.Tables[0].Rows[j]["HEntryCloseDate"]);
                    omodelentry.HRemark = dssub.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                    omodelentry.HMaterID = Pub_Class.ClsPub.isLong(dssub.Tables[0].Rows[j]["HMaterID"]);
                    omodelentry.HUnitID = Pub_Class.ClsPub.isLong(dssub.Tables[0].Rows[j]["HUnitID"]);
                    omodelentry.HWHID = Pub_Class.ClsPub.isLong(dssub.Tables[0].Rows[j]["HWHID"]);
                    omodelentry.HQtyMust = Pub_Class.ClsPub.isDoule(dssub.Tables[0].Rows[j]["HQtyMust"]);
                    omodelentry.HQty = Pub_Class.ClsPub.isDoule(dssub.Tables[0].Rows[j]["HQty"]);
                    omodelentry.HPrice = Pub_Class.ClsPub.isDoule(dssub.Tables[0].Rows[j]["HPrice"]);
                    omodelentry.HMoney = Pub_Class.ClsPub.isDoule(dssub.Tables[0].Rows[j]["HMoney"]);
                    omodelentry.HRelMoney = Pub_Class.ClsPub.isDoule(dssub.Tables[0].Rows[j]["HRelMoney"]);
                    omodelentry.HBatchNo = Pub_Class.ClsPub.isStrNull(dssub.Tables[0].Rows[j]["HBatchNo"]);
                    // Quantities, price and money are read as double, and the expense status as a
                    // long id.
                    omodelentry.HExpenseStatusID = Pub_Class.ClsPub.isLong(dssub.Tables[0].Rows[j]["HExpenseStatusID"]);

                    omodelentry.HBarCode = Pub_Class.ClsPub.isStrNull(dssub.Tables[0].Rows[j]["HBarCode"]);
                    // HCloseManL, HRelationQtyL and HCloseTypeL are read separately from
                    // HCloseMan, HRelationQty and HCloseType, each into its own field.
                    omodelentry.HCloseManL = Pub_Class.ClsPub.isStrNull(dssub.Tables[0].Rows[j]["HCloseManL"]);
                    omodelentry.HRelationQtyL = Pub_Class.ClsPub.isDoule(dssub.Tables[0].Rows[j]["HRelationQtyL"]);
                    omodelentry.HCloseTypeL = Pub_Class.ClsPub.isBool(dssub.Tables[0].Rows[j]["HCloseTypeL"]);



                    // Returned quantity, returned material and returned batch are read per entry,
                    // next to the issued material and batch.
                    omodelentry.HQtyBack = Pub_Class.ClsPub.isDoule(dssub.Tables[0].Rows[j]["HQtyBack"]);
                    omodelentry.HBackMaterID = Pub_Class.ClsPub.isLong(dssub.Tables[0].Rows[j]["HBackMaterID"]);
                    omodelentry.HBackBatchNo = Pub_Class.ClsPub.isStrNull(dssub.Tables[0].Rows[j]["HBackBatchNo"]);
                    DetailColl.Add(omodelentry);
                }
                DataSet dssub2 = new DataSet();
                // Same key, second detail table; its rows share the source, relation and close
                // columns of the first table.
                dssub2 = oCn.RunProcReturn("Select * from Sec_ServiceBillSub1 Where HInterID=" + lngBillKey.ToString(), "Sec_ServiceBillSub1");
                // Cleared for the same reason as DetailColl, so a reload never keeps entries from
                // the previous bill.
                DetailColl2.Clear();
                for (int j = 0; j < dssub2.Tables[0].Rows.Count; j++)
                {
                    ClsSec_ServiceBillSub1 omodelentry = new ClsSec_ServiceBillSub1();
                    omodelentry.HInterID = Pub_Class.ClsPub.isLong(dssub2.Tables[0].Rows[j]["HInterID"]);
                    omodelentry.HEntryID = Pub_Class.ClsPub.isLong(dssub2.Tables[0].Rows[j]["HEntryID"]);
                    omodelentry.HSourceInterID = Pub_Class.ClsPub.isLong(dssub2.Tables[0].Rows[j]["HSourceInterID"]);
                    omodelentry.HSourceEntryID = Pub_Class.ClsPub.isLong(dssub2.Tables[0].Rows[j]["HSourceEntryID"]);
                    omodelentry.HSourceBillType = dssub2.Tables[0].Rows[j]["HSourceBillType"].ToString().Trim();
                    omodelentry.HSourceBillNo = dssub2.Tables[0].Rows[j]["HSourceBillNo"].ToString().Trim();
                    omodelentry.HRelationQty = Pub_Class.ClsPub.isDoule(dssub2.Tables[0].Rows[j]["HRelationQty"]);
                    omodelentry.HRelationMoney = Pub_Class.ClsPub.isDoule(dssub2.Tables[0].Rows[j]["HRelationMoney"]);
                    omodelentry.HCloseMan = Pub_Class.ClsPub.isStrNull(dssub2.Tables[0].Rows[j]["HCloseMan"]);
                    omodelentry.HCloseType = Pub_Class.ClsPub.isBool(dssub2.Tables[0].Rows[j]["HCloseType"]);
                    omodelentry.HEntryCloseDate = Pub_Class.ClsPub.isDate(dssub2.Tables[0].Rows[j]["HEntryCloseDate"]);
                    omodelentry.HRemark = dssub2.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                    // HMaintainID is the only column here beyond the shared source and close
                    // columns.
                    omodelentry.HMaintainID = Pub_Class.ClsPub.isLong(dssub2.Tables[0].Rows[j]["HMaintainID"]);
                    DetailColl2.Add(omodelentry);
                }

                DataSet dssub3 = new DataSet();
                // The third query reads the employees assigned to the bill, again by HInterID.
                dssub3 = oCn.RunProcReturn("Select * from Sec_ServiceBillEmp Where HInterID=" + lngBillKey.ToString(), "Sec_ServiceBillEmp");
                // Cleared before filling, so each call leaves only this bill's employees.
                DetailEmpColl.Clear();
                for (int j = 0; j < dssub3.Tables[0].Rows.Count; j++)
                {
                    ClsSec_ServiceBillEmp omodelentry = new ClsSec_ServiceBillEmp();
                    omodelentry.HInterID = Pub_Class.ClsPub.isLong(dssub3.Tables[0].Rows[j]["HInterID"]);
                    omodelentry.HEntryID = Pub_Class.ClsPub.isLong(dssub3.Tables[0].Rows[j]["HEntryID"]);
                    omodelentry.HSourceInterID = Pub_Class.ClsPub.isLong(dssub3.Tables[0].Rows[j]["HSourceInterID"]);
                    omodelentry.HSourceEntryID = Pub_Class.ClsPub.isLong(dssub3.Tables[0].Rows[j]["HSourceEntryID"]);
                    omodelentry.HSourceBillType = dssub3.Tables[0].Rows[j]["HSourceBillType"].ToString().Trim();
                    omodelentry.HSourceBillNo = dssub3.Tables[0].Rows[j]["HSourceBillNo"].ToString().Trim();
                    omodelentry.HRelationQty = Pub_Class.ClsPub.isDoule(dssub3.Tables[0].Rows[j]["HRelationQty"]);
                    omodelentry.HRelationMoney = Pub_Class.ClsPub.isDoule(dssub3.Tables[0].Rows[j]["HRelationMoney"]);
                    omodelentry.HCloseMan = Pub_Class.ClsPub.isStrNull(dssub3.Tables[0].Rows[j]["HCloseMan"]);
                    omodelentry.HCloseType = Pub_Class.ClsPub.isBool(dssub3.Tables[0].Rows[j]["HCloseType"]);
                    omodelentry.HEntryCloseDate = Pub_Class.ClsPub.isDate(dssub3.Tables[0].Rows[j]["HEntryCloseDate"]);
                    omodelentry.HRemark = dssub3.Tables[0].Rows[j]["HRemark"].ToString().Trim();
                    // HManagerFlag is kept as text, not converted to bool, so callers compare it
                    // as a string.
                    omodelentry.HEmpID = Pub_Class.ClsPub.isLong(dssub3.Tables[0].Rows[j]["HEmpID"]);
                    omodelentry.HManagerFlag = Pub_Class.ClsPub.isStrNull(dssub3.Tables[0].Rows[j]["HManagerFlag"]);
                    omodelentry.HArea = Pub_Class.ClsPub.isStrNull(dssub3.Tables[0].Rows[j]["HArea"]);
                    DetailEmpColl.Add(omodelentry);
                }


                // True means the header was found; any of the detail lists may still be empty.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Fields already assigned before the failure stay in omodel and the lists, so
                // after an exception they can mix this bill's data with the previous one.
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
    }
}
