/*
 * Loads one stock-issue bill from the shared Kf_ICStockBillMain and Kf_ICStockBillSub tables into
 * memory, with one header row and any number of detail rows. The constructor points the base bill
 * at those two tables and sets BillType and HBillSubType to the same code. ShowBill then reads
 * both tables by HInterID: the header fills omodel, and each detail row becomes one entry in
 * DetailColl. Callers read the loaded bill from those two public fields once ShowBill returns
 * true.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Pub_Class;
using System.Data.SqlClient;
using DBUtility;
using SQLHelper;
using Pub_Control;

namespace DAL
{
    public class ClsKf_EntrustOutBill : ClsXt_BaseBill
    {
        
        /// <summary>
        /// Header of the bill last loaded by ShowBill. The same instance is refilled on each call
        /// rather than replaced.
        /// </summary>
        public Model.ClsKf_EntrustOutBillMain omodel = new Model.ClsKf_EntrustOutBillMain();
        /// <summary>
        /// Detail lines of the bill last loaded by ShowBill. ShowBill clears the list before it
        /// adds rows.
        /// </summary>
        public List<Model.ClsKf_EntrustOutBillSub> DetailColl = new List<Model.ClsKf_EntrustOutBillSub>();
        
        //constructor
        public ClsKf_EntrustOutBill(){

            // The header key and the sub key both name the general stock bill tables, which
            // ShowBill also queries directly. The sub keys 2 to 4 are left empty.
            MvarItemKeySub="Kf_ICStockBillSub";
            MvarItemKeySub2="";
            MvarItemKeySub3="";
            MvarItemKeySub4="";
            MvarItemKey="Kf_ICStockBillMain";
            MvarReportTitle="委外加工出库单";
            BillType = "1211";
            HBillSubType = "1211";
        }
        //destructor
        ~ClsKf_EntrustOutBill()
        {

            DetailColl = null;
        }
        
        /// <summary>
        /// Returns false with a not-found message when no header row matches lngBillKey. In that
        /// case omodel and DetailColl keep whatever they held before. On success it returns true
        /// with a success message in sReturn.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
           
            try
            {
                // The key is a long and is appended to the SQL as digits. Only Tables[0] and,
                // below, Rows[0] are read, so at most one header row is used.
                DataSet  orstemp = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                if (orstemp.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

                

                      omodel.HYear = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HYear"]);

                      omodel.HPeriod = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HPeriod"]);

                      omodel.HBillType = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HBillType"]);

                      omodel.HBillSubType = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HBillSubType"]);

                      omodel.HInterID = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HInterID"]);

                      omodel.HDate = ClsPub.isDate(orstemp.Tables[0].Rows[0]["HDate"]);

                      // Plain ToString().Trim() turns a DBNull column into an empty string. The
                      // audit names and audit dates below are kept as text this way, not parsed
                      // into dates.
                      omodel.HBillNo = orstemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();

                      omodel.HBillStatus = ClsPub.isInt(orstemp.Tables[0].Rows[0]["HBillStatus"]);

                      omodel.HCheckItemNowID = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HCheckItemNowID"]);

                      omodel.HCheckItemNextID = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HCheckItemNextID"]);

                      omodel.HCheckFlowID = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HCheckFlowID"]);

                      omodel.HRemark = orstemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                      omodel.HBackDate = orstemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();

                      omodel.HBacker = orstemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();

                      omodel.HCheckDate = orstemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();

                      omodel.HChecker = orstemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();

                      omodel.HMaker = orstemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();

                      omodel.HMakeDate = orstemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();

                      omodel.HUpDateDate = orstemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();

                      omodel.HUpDater = orstemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();

                      omodel.HCloseDate = orstemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();

                      omodel.HCloseMan = orstemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();

                      omodel.HCloseType = ClsPub.isBool(orstemp.Tables[0].Rows[0]["HCloseType"]);

                      omodel.HDeleteDate = orstemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();

                      omodel.HDeleteMan = orstemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                      omodel.HSupID =ClsPub.isLong(orstemp.Tables[0].Rows[0]["HSupID"]);

                      omodel.HWHID =ClsPub.isLong(orstemp.Tables[0].Rows[0]["HWHID"]);

                      omodel.HSCWHID =ClsPub.isLong(orstemp.Tables[0].Rows[0]["HSCWHID"]);

                      omodel.HEmpID =ClsPub.isLong(orstemp.Tables[0].Rows[0]["HEmpID"]);

                      // The HManagerID column is stored in the model property HMangerID.
                      omodel.HMangerID =ClsPub.isLong(orstemp.Tables[0].Rows[0]["HManagerID"]);

                      omodel.HSecManagerID =ClsPub.isLong(orstemp.Tables[0].Rows[0]["HSecManagerID"]);

                      omodel.HKeeperID =ClsPub.isLong(orstemp.Tables[0].Rows[0]["HKeeperID"]);

                      omodel.HDeptID =ClsPub.isLong(orstemp.Tables[0].Rows[0]["HDeptID"]);

                      omodel.HExplanation =ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HExplanation"]);

                      omodel.HInnerBillNo =ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HInnerBillNo"]);

                omodel.HRedBlueFlag=ClsPub.isBool(orstemp.Tables[0].Rows[0]["HRedBlueFlag"]);

                    // Detail rows are matched on the same HInterID as the header. Because the
                    // query has no ORDER BY, DetailColl follows the order the database returns,
                    // not HEntryID.
                    DataSet orssub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // Without this clear, a second ShowBill on the same object would add the new lines
                // after the old ones. A header with no detail rows leaves the list empty.
                DetailColl.Clear();
                for (int i = 0; i < orssub.Tables[0].Rows.Count; i++)
                {

                    // A new model object for each row, so every entry in DetailColl is
                    // independent.
                    Model.ClsKf_EntrustOutBillSub model_sub = new Model.ClsKf_EntrustOutBillSub();

                                model_sub.HInterID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HInterID"]);

                                model_sub.HEntryID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HEntryID"]);

                                model_sub.HSourceInterID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HSourceInterID"]);

                                model_sub.HSourceEntryID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HSourceEntryID"]);

                                model_sub.HSourceBillType = orssub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();

                                model_sub.HSourceBillNo = orssub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                                model_sub.HRelationQty=ClsPub.isDoule(orssub.Tables[0].Rows[i]["HRelationQty"]);

                                model_sub.HRelationMoney=ClsPub.isDoule(orssub.Tables[0].Rows[i]["HRelationMoney"]);

                                model_sub.HCloseMan=ClsPub.isStrNull(orssub.Tables[0].Rows[i]["HCloseMan"]);

                                model_sub.HCloseType=ClsPub.isBool(orssub.Tables[0].Rows[i]["HCloseType"]);

                                model_sub.HEntryCloseDate=ClsPub.isDate(orssub.Tables[0].Rows[i]["HEntryCloseDate"]);

                                model_sub.HRemark = orssub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                                model_sub.HMaterID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HMaterID"]);

                                model_sub.HPropertyID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HPropertyID"]);

                                model_sub.HSecUnitID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HSecUnitID"]);

                                // HSecUnitRate is read as a single-precision value. The quantities
                                // and money amounts around it are read through isDoule.
                                model_sub.HSecUnitRate=ClsPub.isSingle(orssub.Tables[0].Rows[i]["HSecUnitRate"]);

                                model_sub.HUnitID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HUnitID"]);

                                model_sub.HQtyMust=ClsPub.isDoule(orssub.Tables[0].Rows[i]["HQtyMust"]);

                                model_sub.HQty=ClsPub.isDoule(orssub.Tables[0].Rows[i]["HQty"]);

                                model_sub.HPrice=ClsPub.isDoule(orssub.Tables[0].Rows[i]["HPrice"]);

                                model_sub.HMoney=ClsPub.isDoule(orssub.Tables[0].Rows[i]["HMoney"]);

                                model_sub.HWHID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HWHID"]);

                                model_sub.HSCWHID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HSCWHID"]);

                                model_sub.HSPID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HSPID"]);

                                model_sub.HSCSPID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HSCSPID"]);

                                model_sub.HSPGroupID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HSPGroupID"]);

                                model_sub.HBatchNo=ClsPub.isStrNull(orssub.Tables[0].Rows[i]["HBatchNo"]);

                                model_sub.HPOOrderInterID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HPOOrderInterID"]);

                                model_sub.HPOOrderEntryID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HPOOrderEntryID"]);

                                model_sub.HPOOrderBillNo=ClsPub.isStrNull(orssub.Tables[0].Rows[i]["HPOOrderBillNo"]);

                                model_sub.HSeOrderInterID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HSeOrderInterID"]);

                                model_sub.HSeOrderEntryID=ClsPub.isLong(orssub.Tables[0].Rows[i]["HSeOrderEntryID"]);

                                model_sub.HSeOrderBillNo=ClsPub.isStrNull(orssub.Tables[0].Rows[i]["HSeOrderBillNo"]);

                    DetailColl.Add(model_sub);
                }

                // The success message is set only after every detail row has been added. An
                // exception part-way through leaves DetailColl partly filled.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                // The message is copied into sReturn before the rethrow, so a caller that catches
                // the exception can still read the text.
                sReturn = error.Message;
                throw error;
            }
        }
    }

   
}
