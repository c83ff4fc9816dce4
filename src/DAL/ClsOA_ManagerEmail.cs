/*
 * Loads one general-manager mailbox bill, its header and detail rows, into omodel and DetailColl
 * for the caller to read after ShowBill. The loading follows the notice bill loader but uses its
 * own tables and bill type code. Its header carries a phone number, content and description in
 * place of sender, department, receivers and level, and its detail rows have no receiver or read
 * flag.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using SQLHelper;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Model;

namespace DAL
{
    public class ClsOA_ManagerEmail : ClsXt_BaseBill
    {

        /// <summary>
        /// Filled field by field on each successful ShowBill; the instance itself is never
        /// replaced.
        /// </summary>
        public ClsOA_ManagerEmailMain omodel = new ClsOA_ManagerEmailMain();    // 存储主表
        /// <summary>
        /// Rebuilt on every successful ShowBill from the rows that share the bill's HInterID.
        /// </summary>
        public List<ClsOA_ManagerEmailSub> DetailColl = new List<ClsOA_ManagerEmailSub>();     // 存储子表


        /// <summary>
        /// These inherited keys are not read by ShowBill, which writes its table names into the
        /// queries itself.
        /// </summary>
        public ClsOA_ManagerEmail()
        { MvarItemKeySub = "OA_ManagerEmailSub"; 
            MvarItemKeySub2 = ""; 
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = ""; 
            MvarItemKey = "OA_ManagerEmailMain";
              MvarReportTitle = "总经理信箱";
		        BillType ="4516";
            HBillSubType = "4516"; 
		 

        }


        ~ClsOA_ManagerEmail()
        { 
            DetailColl = null;


        }



        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

           
           
            try
            {
                 DataSet myDS = oCn.RunProcReturn("Select * from OA_ManagerEmailMain Where HInterID=" + lngBillKey, "OA_ManagerEmailMain");
                // No header row returns false with omodel and DetailColl left as the previous call
                // set them.
                if (myDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

		        // Only the first header row is read. Text columns read with ToString().Trim() turn
		        // DBNull into an empty string; a column absent from the result throws into the
		        // catch.
		        omodel. HYear =ClsPub.isLong (myDS.Tables[0].Rows[0]["HYear"]);
		        omodel. HPeriod =ClsPub.isLong (myDS.Tables[0].Rows[0]["HPeriod"]);
		        omodel. HBillType =ClsPub.isStrNull(myDS.Tables[0].Rows[0]["HBillType"]);
		        omodel. HBillSubType =ClsPub.isStrNull(myDS.Tables[0].Rows[0]["HBillSubType"]);
		        omodel. HInterID =ClsPub.isLong (myDS.Tables[0].Rows[0]["HInterID"]);
		        omodel. HDate =ClsPub.isDate (myDS.Tables[0].Rows[0]["HDate"]);
		        omodel. HBillNo =myDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
		        omodel.HBillStatus =  ClsPub.isInt(myDS.Tables[0].Rows[0]["HBillStatus"]) ;
		        omodel.HCheckItemNowID =ClsPub.isLong (myDS.Tables[0].Rows[0]["HCheckItemNowID"]) ;
		        omodel.HCheckItemNextID = ClsPub.isLong(myDS.Tables[0].Rows[0]["HCheckItemNextID"]) ;
		        omodel.HCheckFlowID =ClsPub.isLong (myDS.Tables[0].Rows[0]["HCheckFlowID"]) ;
		        omodel.HRemark =myDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
		        omodel.HBackDate =myDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim ();
		        omodel.HBacker =myDS.Tables[0].Rows[0]["HBacker"].ToString().Trim ();
		        omodel.HCheckDate =myDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim ();
		        omodel.HChecker =myDS.Tables[0].Rows[0]["HChecker"].ToString().Trim ();
		        omodel.HMaker =myDS.Tables[0].Rows[0]["HMaker"].ToString().Trim ();
		        omodel.HMakeDate =myDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim ();
		        omodel.HUpDateDate =myDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim ();
		        omodel.HUpDater =myDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim ();
		        omodel.HCloseDate =myDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim ();
		        omodel.HCloseMan =myDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim ();
		        omodel.HCloseType = ClsPub.isBool(myDS.Tables[0].Rows[0]["HCloseType"]) ;
                    omodel.HDeleteDate = myDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                      omodel.HDeleteMan  = myDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                    // These three fields are the mailbox-specific part of the header; everything
                    // above matches the shared bill layout.
                    omodel.HPhone = ClsPub.isStrNull(myDS.Tables[0].Rows[0]["HPhone"]);
                    omodel.HContext = ClsPub.isStrNull(myDS.Tables[0].Rows[0]["HContext"]);
                    omodel.HDescription = ClsPub.isStrNull(myDS.Tables[0].Rows[0]["HDescription"]);

                DataSet myDS2 = oCn.RunProcReturn("Select * from OA_ManagerEmailSub Where HInterID=" + lngBillKey, "OA_ManagerEmailSub");
                // Cleared before filling so earlier results never mix with this bill's rows.
                DetailColl.Clear();
                for (int i = 0; i <= myDS2.Tables[0].Rows.Count - 1; i++)
                {

                    // Each detail row gets its own model; only the shared detail columns are
                    // copied, since this bill has no per-row receiver or read flag.
                    ClsOA_ManagerEmailSub oModel = new ClsOA_ManagerEmailSub();

                          oModel.HInterID = ClsPub.isLong(myDS2.Tables[0].Rows[i]["HInterID"]);
                          oModel.HEntryID = ClsPub.isLong(myDS2.Tables[0].Rows[i]["HEntryID"]);
                          oModel.HSourceInterID = ClsPub.isLong(myDS2.Tables[0].Rows[i]["HSourceInterID"]);
                          oModel.HSourceEntryID = ClsPub.isLong(myDS2.Tables[0].Rows[i]["HSourceEntryID"]);
                          oModel.HSourceBillType = myDS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                          oModel.HSourceBillNo = myDS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                          oModel.HRelationQty = ClsPub.isDoule(myDS2.Tables[0].Rows[i]["HRelationQty"]);
                          oModel.HRelationMoney = ClsPub.isDoule(myDS2.Tables[0].Rows[i]["HRelationMoney"]);
                          oModel.HCloseMan = ClsPub.isStrNull(myDS2.Tables[0].Rows[i]["HCloseMan"]);
                          oModel.HCloseType = ClsPub.isBool(myDS2.Tables[0].Rows[i]["HCloseType"]);
                          oModel.HEntryCloseDate = ClsPub.isDate(myDS2.Tables[0].Rows[i]["HEntryCloseDate"]);
                          oModel.HRemark = myDS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();



                    DetailColl.Add(oModel);
                }
                sReturn = "显示单据成功！"; 
                return true;
            }
            catch (System.Exception myException)
            {
                // The error text is left in sReturn and the exception still propagates to the
                // caller.
                sReturn = myException.Message;  
                throw myException;
            }
        }

    }
}
