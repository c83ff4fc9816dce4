/*
 * Loads one bill by HInterID: the header row from Sb_EquipConkBookBillMain goes into omodel, and
 * its entry rows from Sb_EquipConkBookBillSub go into DetailColl. The constructor gives the base
 * class the main and sub table names, the report title and bill type "3907", and sets the other
 * three sub-table keys to empty strings. Callers read omodel and DetailColl only after ShowBill
 * succeeds. A missing header returns false and leaves both untouched. Any other exception has its
 * message put in sReturn and is then rethrown.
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
    public class ClsSb_EquipConkBookBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Reused across loads. ShowBill assigns its properties in place instead of creating a new
        /// object, so any property it does not assign keeps an earlier value.
        /// </summary>
        public ClsSb_EquipConkBookBillMain omodel = new ClsSb_EquipConkBookBillMain();
        /// <summary>
        /// Cleared and refilled only after the header is found, so a failed lookup leaves the
        /// previous entries in place.
        /// </summary>
        public List<ClsSb_EquipConkBookBillSub> DetailColl = new List<ClsSb_EquipConkBookBillSub>();
        public ClsSb_EquipConkBookBill()
        {
            MvarItemKeySub = "Sb_EquipConkBookBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sb_EquipConkBookBillMain";
            MvarReportTitle = "设备事故登记表";
            this.BillType = "3907"; 
        }
        /// <summary>
        /// Runs only when the garbage collector finalizes the object, and it only drops the list
        /// reference.
        /// </summary>
        ~ClsSb_EquipConkBookBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns true only when the header row exists, and zero entry rows still count as
        /// success. Exceptions are not turned into false: the message goes into sReturn and the
        /// exception propagates.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
           
            try
            {
                DataSet DS = new DataSet();
                DS = oCn.RunProcReturn("Select * from Sb_EquipConkBookBillMain Where HInterID=" + lngBillKey.ToString(), "Sb_EquipConkBookBillMain");
                // This check comes before any assignment, so a missing bill changes neither omodel
                // nor DetailColl.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！"; return false;
                }

                // Numeric, date and flag columns pass through the ClsPub converters. Text and most
                // audit date columns use ToString().Trim(), so a DBNull cell becomes String.Empty;
                // an unset HCheckDate, for example, reads as an empty string.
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
              
                // Header columns specific to this bill follow the shared audit fields. They are
                // IDs read through isLong, one date and two trimmed text columns.
                omodel.HEquipID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEquipID"]);
                omodel.HConkTypeID = ClsPub.isLong(DS.Tables[0].Rows[0]["HConkTypeID"]);
                omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HManagerID"]);
                omodel.HConkBeginDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HConkBeginDate"]);
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = DS.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = DS.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
               
             
               
                //--Sub
                DataSet d = new DataSet();
                // A second query fetches the entries by the same HInterID. It has no ORDER BY, so
                // DetailColl follows whatever order the server returns.
                d = oCn.RunProcReturn("Select * from Sb_EquipConkBookBillSub Where HInterID=" + lngBillKey.ToString(), "Sb_EquipConkBookBillSub");
                DetailColl.Clear();
                for (int i = 0; i < d.Tables[0].Rows.Count; i++)
                {
                    ClsSb_EquipConkBookBillSub  oDetail = new ClsSb_EquipConkBookBillSub();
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
                  
                    // Entry columns specific to this bill come after the common source, relation
                    // and close columns.
                    oDetail.HConkReasonID = ClsPub.isLong(d.Tables[0].Rows[i]["HConkReasonID"]);
                    oDetail.HConkExplanation = d.Tables[0].Rows[i]["HConkExplanation"].ToString().Trim();
                    oDetail.HManagerID = ClsPub.isLong(d.Tables[0].Rows[i]["HManagerID"]);
                  
                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！"; return true;
            }
            catch (Exception  e)
            { sReturn = e.Message; throw e; }
        }
    }
}
