/*
 * Loads one payment bill, of bill type 2103, together with its detail lines. ShowBill reads the
 * header row from YF_PayMentBillMain into omodel, then reads every YF_PayMentBillSub row with the
 * same HInterID into DetailColl. The constructor sets the table names, the web view names and the
 * bill type codes that the base bill class works with. When no header is found, ShowBill returns
 * false with a message in sReturn and leaves omodel and DetailColl holding the previously loaded
 * bill. On an exception the message is copied to sReturn before the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Pub_Class ;
using SQLHelper ;
using Model;
using DBUtility;
namespace DAL
{
    public class ClsYF_PayMentBill : ClsXt_BaseBill
    {
        #region

        /// <summary>
        /// Reused across loads: ShowBill overwrites the fields of this same instance rather than
        /// creating a new one, so any property it does not assign keeps its earlier value.
        /// </summary>
        public Model.ClsYF_PayMentBillMain omodel = new ClsYF_PayMentBillMain();
        /// <summary>
        /// One entry per detail row of the last bill shown; it is cleared only after a header row
        /// has been found.
        /// </summary>
        public List<ClsYF_PayMentBillSub> DetailColl =new List<ClsYF_PayMentBillSub>() ;
        public ClsYF_PayMentBill()
        {
            MvarItemKeyForWeb = "h_v_YF_PayMentBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_YF_PayMentBillSub_ForWeb";
            MvarItemKey = "YF_PayMentBillMain";
            MvarItemKeySub = "YF_PayMentBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarReportTitle = "付款单";
            // The bill type and the sub type use the same code.
            BillType = "2103";
            HBillSubType = "2103";
        }
        ~ClsYF_PayMentBill()
        {
            // Runs only when the garbage collector finalizes the object and only drops the list
            // reference.
            DetailColl = null;
        }
        #endregion
        public override bool ShowBill(Int64 lngBillKey,ref string sReturn)
        {
            try
            {
                // HInterID is the key that links the header to its detail rows; lngBillKey is
                // formatted as a plain number.
                DataSet ds = oCn.RunProcReturn("Select * from YF_PayMentBillMain Where HInterID=" + lngBillKey.ToString(), "YF_PayMentBillMain");
                // Returns before any assignment, so a missing bill does not clear the data of the
                // bill shown before.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]); 
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]); 
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]); 
                // Fields read with ToString().Trim() become an empty string for a database null,
                // because DBNull's ToString returns an empty string. Most of the date columns
                // below are therefore kept as trimmed text, while HDate goes through isDate.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim(); 
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]); 
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]); 
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]); 
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim(); 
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
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim(); 
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim(); 
                 omodel.HAccDate= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAccDate"]);
                omodel.HSupID= ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HAccSupID= ClsPub.isLong(ds.Tables[0].Rows[0]["HAccSupID"]);
                omodel.HSSID= ClsPub.isLong(ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HCurID= ClsPub.isLong(ds.Tables[0].Rows[0]["HCurID"]);
                // Each converter here has to produce a value assignable to the model property's
                // type: HSumMoney uses isDoule while the other money fields use isSingle. Changing
                // a property type in the model means changing the converter on its line.
                omodel.HExRate= ClsPub.isSingle(ds.Tables[0].Rows[0]["HExRate"]);
                omodel.HDeptID= ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID= ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSumMoney= ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HBankID= ClsPub.isLong(ds.Tables[0].Rows[0]["HBankID"]);
                omodel.HBankNo= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBankNo"]);
                omodel.HExplanation= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HCheckMoney= ClsPub.isSingle(ds.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor= ClsPub.isSingle(ds.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney= ClsPub.isSingle(ds.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus= ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckStatus"]);
                omodel.HSSNum= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSSNum"]);
                omodel.HDiscountRate= ClsPub.isSingle(ds.Tables[0].Rows[0]["HDiscountRate"]);
                omodel.HRelSumMoney= ClsPub.isSingle(ds.Tables[0].Rows[0]["HRelSumMoney"]);
                omodel.HSumMoneyBB= ClsPub.isSingle(ds.Tables[0].Rows[0]["HSumMoneyBB"]);
                omodel.HRelSumMoneyBB= ClsPub.isSingle(ds.Tables[0].Rows[0]["HRelSumMoneyBB"]);




                // No ORDER BY is given, so DetailColl follows whatever row order the database
                // returns, not necessarily HEntryID order.
                DataSet ds1 = oCn.RunProcReturn("Select * from YF_PayMentBillSub Where HInterID=" + lngBillKey.ToString(), "YF_PayMentBillSub");
                // Cleared before filling so that lines from a previously shown bill are not mixed
                // in with the new ones.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    // A new object per row, so list entries never share state.
                    ClsYF_PayMentBillSub oDetail = new ClsYF_PayMentBillSub();

                    oDetail.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    // Trim removes trailing padding, e.g. a value stored with trailing blanks in a
                    // fixed-width column comes back without them.
                    oDetail.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // The relation quantity and money, like HQty, HPrice and HMoney below, are
                    // read with isDoule, unlike the isSingle check-money fields further down.
                    oDetail.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                    oDetail.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HUnitID"]);
                    oDetail.HQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    oDetail.HPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HPrice"]);
                    oDetail.HMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HMoney"]);
                    oDetail.HPOOrderInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPOOrderInterID"]);
                    oDetail.HPOOrderEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    oDetail.HPOOrderBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    oDetail.HSeOrderInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oDetail.HSeOrderEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oDetail.HSeOrderBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    oDetail.HPOContractInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPOContractInterID"]);
                    oDetail.HPOContractEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPOContractEntryID"]);
                    oDetail.HPOContractBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HPOContractBillNo"]);
                    oDetail.HSeContractInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeContractInterID"]);
                    oDetail.HSeContractEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeContractEntryID"]);
                    oDetail.HSeContractBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSeContractBillNo"]);
                    oDetail.HReceiveBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HReceiveBillNo"]);
                    oDetail.HReceiveBillInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HReceiveBillInterID"]);
                    oDetail.HReceiveBillEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HReceiveBillEntryID"]);
                    oDetail.HSourceDate = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSourceDate"]);
                    oDetail.HSourceMoney = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HSourceMoney"]);
                    oDetail.HSourceMoneyBB = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HSourceMoneyBB"]);
                    oDetail.HReadyCheckMoney = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HReadyCheckMoney"]);
                    oDetail.HUnCheckMoney = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HUnCheckMoney"]);
                    oDetail.HCheckMoney = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HCheckMoney"]);
                    oDetail.HCheckMoneyBB = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HCheckMoneyBB"]);
                    // The column name is spelled as it stands in the table, so it must stay
                    // exactly as written for the lookup to find the column.
                    oDetail.HInovceExRate = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HInovceExRate"]);
                    oDetail.HSourceRemark = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSourceRemark"]);

               

                    DetailColl.Add(oDetail);

                }

                // Set only after the header and all detail rows have loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // sReturn is a ref parameter, so a caller that catches the rethrown exception can
                // still read this message.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
