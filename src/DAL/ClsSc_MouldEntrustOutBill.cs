/*
 * Loads one bill by HInterID: the header row from Sc_MouldEntrustOutBillMain goes into omodel, and
 * its entry rows from Sc_MouldEntrustOutBillSub go into DetailColl. The constructor gives the base
 * class the main and sub table names, the report title and bill type "3806", and sets the other
 * three sub-table keys to empty strings. ShowBill must succeed before omodel and DetailColl
 * describe the requested bill. A missing header returns false with both left as they were. Any
 * other exception has its message put in sReturn and is then rethrown, so callers must catch it
 * rather than only test the return value.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using System.Windows.Forms;
using System.Data;
using Model;
using SQLHelper;

namespace DAL
{
    public class ClsSc_MouldEntrustOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Reused for every load. ShowBill sets its properties one by one on the same instance, so
        /// any property it does not assign keeps its value from an earlier bill.
        /// </summary>
        public ClsSc_MouldEntrustOutBillMain omodel = new ClsSc_MouldEntrustOutBillMain();
        /// <summary>
        /// Cleared and refilled only after the header row is found, so a failed lookup leaves the
        /// previous bill's entries in place.
        /// </summary>
        public List<ClsSc_MouldEntrustOutBillSub> DetailColl = new List<ClsSc_MouldEntrustOutBillSub>();
        /// <summary>
        /// The base class receives the table names, the report title and the bill type code.
        /// </summary>
        public ClsSc_MouldEntrustOutBill()
        {
            MvarItemKeySub = "Sc_MouldEntrustOutBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldEntrustOutBillMain";
            MvarReportTitle = "模具外加工单";
            this.BillType = "3806"; 
        }
        /// <summary>
        /// Runs only when the garbage collector finalizes the object, and it only drops the list
        /// reference.
        /// </summary>
        ~ClsSc_MouldEntrustOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Two queries by the same key: the header must exist, while zero entry rows still give
        /// true. A conversion or column error in either part is rethrown after its message is
        /// stored, so part of omodel may already be overwritten when the exception leaves.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
           
            try
            {
                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn("Select * from Sc_MouldEntrustOutBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldEntrustOutBillMain");
                // This check comes before any assignment, so a missing bill changes neither omodel
                // nor DetailColl.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！"; return false;
                }

                // Numeric, date and flag columns use the ClsPub converters. Text and most audit
                // date columns use ToString().Trim(), which turns a DBNull cell into String.Empty.
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod  = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
              
                // Header columns specific to this bill: nine IDs read through isLong, then
                // HExplanation and HInnerBillNo as trimmed text.
                omodel.HSCWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HSupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSupID"]);
                omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HMangerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMangerID"]);
                omodel.HWHID = ClsPub.isLong(DS.Tables[0].Rows[0]["HWHID"]);
                omodel.HSecManagerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(DS.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HMouldID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMouldID"]);
                omodel.HExplanation = DS.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = DS.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
               
             
               
                //--Sub
                DataSet d = new DataSet();
                // The entries are fetched with the same HInterID in a second query. It has no
                // ORDER BY, so DetailColl keeps the order the server returns.
                d = oCn.RunProcReturn("Select * from Sc_MouldEntrustOutBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldEntrustOutBillSub");
                DetailColl.Clear();
                for (int i = 0; i < d.Tables[0].Rows.Count; i++)
                {
                    // One model per row. Common source, relation and close columns come first,
                    // then the columns specific to this bill.
                    ClsSc_MouldEntrustOutBillSub  oDetail = new ClsSc_MouldEntrustOutBillSub();
                    oDetail.HInterID = ClsPub.isLong(d.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(d.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(d.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(d.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = d.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = d.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(d.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(d.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(d.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(d.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(d.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = d.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                  
                    // IDs go through isLong, HQtyMust, HQty and the price and money columns go
                    // through isDoule, and HBatchNo stays a trimmed string.
                    oDetail.HMaterID = ClsPub.isLong(d.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HPropertyID = ClsPub.isLong(d.Tables[0].Rows[i]["HPropertyID"]);
                    oDetail.HSecUnitID = ClsPub.isLong(d.Tables[0].Rows[i]["HSecUnitID"]);
                    // HSecUnitRate, HDesignLife and HLeaveLife are read through isLong as whole
                    // numbers, unlike the quantity and money columns read through isDoule.
                    oDetail.HSecUnitRate = ClsPub.isLong(d.Tables[0].Rows[i]["HSecUnitRate"]);
                    oDetail.HUnitID = ClsPub.isLong(d.Tables[0].Rows[i]["HUnitID"]);
                    oDetail.HBatchNo = d.Tables[0].Rows[i]["HBatchNo"].ToString().Trim();
                    oDetail.HQtyMust = ClsPub.isDoule(d.Tables[0].Rows[i]["HQtyMust"]);
                    oDetail.HQty = ClsPub.isDoule(d.Tables[0].Rows[i]["HQty"]);
                    oDetail.HPrice = ClsPub.isDoule(d.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HEntrustPrice = ClsPub.isDoule(d.Tables[0].Rows[i]["HEntrustPrice"]);
                    oDetail.HEntrustMoney = ClsPub.isDoule(d.Tables[0].Rows[i]["HEntrustMoney"]);
                    oDetail.HMoney = ClsPub.isDoule(d.Tables[0].Rows[i]["HMoney"]);
                    oDetail.HDesignLife = ClsPub.isLong(d.Tables[0].Rows[i]["HDesignLife"]);
                    oDetail.HLeaveLife = ClsPub.isLong(d.Tables[0].Rows[i]["HLeaveLife"]);
                    oDetail.HWHID = ClsPub.isLong(d.Tables[0].Rows[i]["HWHID"]);
                    oDetail.HSCWHID = ClsPub.isLong(d.Tables[0].Rows[i]["HSCWHID"]);
                    oDetail.HSPID = ClsPub.isLong(d.Tables[0].Rows[i]["HSPID"]);
                    oDetail.HSCSPID = ClsPub.isLong(d.Tables[0].Rows[i]["HSCSPID"]);
                    oDetail.HSPGroupID = ClsPub.isLong(d.Tables[0].Rows[i]["HSPGroupID"]);
                    oDetail.HProcID = ClsPub.isLong(d.Tables[0].Rows[i]["HProcID"]);
                  
                    DetailColl.Add(oDetail);
                }
                // The success message is set only after every entry row has converted; a failure
                // on any row rethrows and leaves DetailColl holding just the rows before it.
                sReturn = "显示单据成功！"; return true;
            }
            catch (Exception  e)
            { sReturn = e.Message; throw e; }
        }
    }
}
