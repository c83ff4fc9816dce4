/*
 * Loads one bill from the shared stock-bill tables, using the table names and bill type codes set
 * in the constructor. ShowBill first reads the Kf_ICStockBillMain header by HInterID and returns
 * false if it is absent. Otherwise it copies the header columns into omodel, then clears
 * DetailColl and adds one entry model for each Kf_ICStockBillSub row with the same HInterID. The
 * query connection oCn is inherited from ClsXt_BaseBill. Errors set sReturn to the message and are
 * then rethrown, so a caller sees false only when the header is missing.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using System.Data;                      
using System.Windows.Forms;
using SQLHelper;

using Pub_Class;
using DBUtility; 
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// 委外调整单
    /// </summary>
    public  class ClsKf_EntrustCheckStockBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the loaded bill; it is reused across loads, so any field ShowBill does not
        /// assign keeps its earlier value.
        /// </summary>
        public Model.ClsKf_EntrustCheckStockBillMain  omodel=new Model.ClsKf_EntrustCheckStockBillMain();
        /// <summary>
        /// Entry rows of the loaded bill, rebuilt by each ShowBill.
        /// </summary>
        public List<Model.ClsKf_EntrustCheckStockBillSub> DetailColl = new List<Model.ClsKf_EntrustCheckStockBillSub>();
        
        public ClsKf_EntrustCheckStockBill()
        {
            // Entries come from the shared stock-bill entry table; the other sub-table keys are
            // left empty.
            MvarItemKeySub = "Kf_ICStockBillSub";  
            MvarItemKeySub2 = "";                  
            MvarItemKeySub3 = "";                  
            MvarItemKeySub4 = "";                  

            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "委外调整单";
            // Type codes for this kind of bill; ShowBill itself does not filter on them.
            BillType = "1222";
            HBillSubType = "1222";

        }

        /// <summary>
        /// The finalizer only drops the reference to the entry list.
        /// </summary>
        ~ClsKf_EntrustCheckStockBill()
        {            
            DetailColl = null;
        }

        //显示单据
        public override bool  ShowBill(long lngBillKey,ref  string sReturn)
        {
            try
            {

                // Lookup is by HInterID alone; the stored HBillType is read back but not compared
                // with BillType.
                DataSet oDs = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                // A missing header returns false with a message and leaves omodel and DetailColl
                // as they were.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                // HDate goes through ClsPub.isDate, while the other header date columns below are
                // kept as trimmed text.
                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                // ToString on a DBNull value yields an empty string, so NULL text columns become
                // empty after Trim.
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

                // Supplier, warehouse, staff and department references are kept as ids; no names
                // are looked up here.
                omodel.HSupID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation=ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag =ClsPub.isBool(oDs.Tables[0].Rows[0]["HRedBlueFlag"]);
  
 
                //显示明细数据   
                DataSet DetailDs = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                
                // Cleared only after the header has loaded; the entry query has no ORDER BY, so
                // entry order is whatever the database returns.
                DetailColl.Clear();
                // One entry model per row; a header with no entries gives an empty list and still
                // succeeds.
                for (int i=0; i< DetailDs.Tables[0].Rows.Count;i++ )
                {
                    Model.ClsKf_EntrustCheckStockBillSub omodelSub = new Model.ClsKf_EntrustCheckStockBillSub();


                    omodelSub.HInterID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HEntryID"]);
                    // Source bill reference fields are copied as stored, ids as longs and type and
                    // number as trimmed text.
                    omodelSub.HSourceInterID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = DetailDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = DetailDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(DetailDs.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(DetailDs.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(DetailDs.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(DetailDs.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(DetailDs.Tables[0].Rows[i]["HEntryCloseDate"]);

                    omodelSub.HRemark = DetailDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    omodelSub.HMaterID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HPropertyID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HPropertyID"]);
                    omodelSub.HSecUnitID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HSecUnitID"]);
                    // The secondary unit rate is read as a single-precision value, unlike the
                    // double quantities and amounts that follow.
                    omodelSub.HSecUnitRate = ClsPub.isSingle(DetailDs.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelSub.HUnitID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQtyMust = ClsPub.isDoule(DetailDs.Tables[0].Rows[i]["HQtyMust"]);
                    omodelSub.HQtyRel = ClsPub.isDoule(DetailDs.Tables[0].Rows[i]["HQtyRel"]);
                    omodelSub.HQty = ClsPub.isDoule(DetailDs.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(DetailDs.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(DetailDs.Tables[0].Rows[i]["HMoney"]);
                    omodelSub.HWHID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HWHID"]);
                    omodelSub.HSCWHID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HSCWHID"]);
                    omodelSub.HSPID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HSPID"]);
                    omodelSub.HSCSPID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HSCSPID"]);
                    omodelSub.HSPGroupID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HSPGroupID"]);
                    omodelSub.HBatchNo = ClsPub.isStrNull(DetailDs.Tables[0].Rows[i]["HBatchNo"]);

                    // Each of the two order link groups holds an interior id, an entry id and a
                    // bill number.
                    omodelSub.HPOOrderInterID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodelSub.HPOOrderEntryID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodelSub.HPOOrderBillNo = ClsPub.isStrNull(DetailDs.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodelSub.HSeOrderInterID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodelSub.HSeOrderEntryID = ClsPub.isLong(DetailDs.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodelSub.HSeOrderBillNo = ClsPub.isStrNull(DetailDs.Tables[0].Rows[i]["HSeOrderBillNo"]);
 
                    DetailColl.Add(omodelSub);
                }
                // The success message is set only after every entry has been added.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored before rethrowing, so callers get both sReturn and the
                // exception instead of a false result.
                sReturn=e.Message ;
                throw e;
            }
        }
    }
}
