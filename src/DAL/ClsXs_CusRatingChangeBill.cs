/*
 * Adds, updates and loads one customer credit-rating change bill in Xs_CusRatingChangeBillMain,
 * using omodel as the header record passed between the caller and the database. AddBill gets a new
 * HInterID from ClsPub.CreateBillID and inserts one row. ModifyBill rewrites the row with the
 * given key, and ShowBill copies it back into omodel. Both writes concatenate their SQL, escape
 * text through SqlText, and run in a transaction on oCn that is committed on success or rolled
 * back before the exception is rethrown. Unlike the other updates, ModifyBill here also rewrites
 * HBillNo and takes the updater and update date from omodel.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper ;
using Pub_Class;
using System.Windows.Forms;
using System.Collections.Generic;
using Model;
using DBUtility;

namespace DAL
{
	/// <summary>
	/// 类 ClsXs_CusRatingChangeBill 单据业务实体对象。
	/// </summary>
	public class ClsXs_CusRatingChangeBill : ClsXt_BaseBill
    {
        #region "---变量声明-----"
        /// <summary>
        /// Header values read by AddBill and ModifyBill and overwritten by ShowBill; one instance
        /// carries a bill between these calls.
        /// </summary>
        public Model.ClsXs_CusRatingChangeBillMain omodel = new Model.ClsXs_CusRatingChangeBillMain();
        public List<Model.ClsXs_CusRatingChangeBillSub> DetailColl = new List<Model.ClsXs_CusRatingChangeBillSub>();
        #endregion


        #region "---构造产法-----"
        /// <summary>
        /// BillType "1112" is used both for CreateBillID and as the HBillType value inserted by
        /// AddBill.
        /// </summary>
        public ClsXs_CusRatingChangeBill()
		{
            MvarItemKeySub = "Xs_CusRatingChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";  
            MvarItemKeySub4 = "";

            MvarItemKey = "Xs_CusRatingChangeBillMain";
            MvarReportTitle = "客户信用额度申请单";
            BillType = "1112";
        }

        ~ClsXs_CusRatingChangeBill()
        {
            DetailColl = null;
        }



        #endregion
        #region "--- 基础方法重载-----"
        //SQL文本转义
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Rewrites the header row whose HInterID equals lngBillKey, including HBillNo. HUpDater
        /// and HUpDateDate are copied from omodel, not generated here, so the caller must set them
        /// before calling. HDate is appended with its default ToString, while AddBill uses
        /// ToShortDateString. HOldRating and HNewRating go in unquoted as numbers. Returns true
        /// after commit; on failure it sets sReturn, rolls back and rethrows.
        /// </summary>
        public override bool ModifyBill(long lngBillKey,ref string sReturn)
        {
           
            try
            {
                oCn.BeginTran();

               
                string sql =  "UpDate Xs_CusRatingChangeBillMain set  "
                                                                      +"HBillNo='"
                                                                      +SqlText(omodel.HBillNo)
                                                                      +"',HDeptID="
                                                                      + omodel.HDeptID
                                                                      + ",HEmpID="
                                                                      + omodel.HEmpID
                                                                      +",HCusID="
                                                                      +omodel.HCusID 
                                                                      +",HDate='"
                                                                      +omodel.HDate 
                                                                      +"',HOldRating="
                                                                      +omodel.HOldRating 
                                                                      +",HNewRating="
                                                                      +omodel.HNewRating 
                                                                      +",HReason='"
                                                                      +SqlText(omodel.HReason) 
                                                                      +"',HFinanceCheck='"
                                                                      +SqlText(omodel.HFinanceCheck) 
                                                                      +"',HFinanceCheckStatus='"
                                                                      +SqlText(omodel.HFinanceCheckStatus) 
                                                                      +"',HGeneralManager='"
                                                                      +SqlText(omodel.HGeneralManager) 
                                                                      +"',HGeneralManagerStatus='"
                                                                      +SqlText(omodel.HGeneralManagerStatus) 
                                                                      + "',HUpDater='"
                                                                      + SqlText(omodel.HUpDater)
                                                                      + "',HUpDateDate='"
                                                                      +SqlText(omodel.HUpDateDate) 
                                                                      + "' where HInterID="+lngBillKey;

                oCn.RunProc(sql);

                // Runs after the update and before Commit. An exception from it rolls the update
                // back, and its sReturn text is replaced by the success message.
                DeleteRelation(ref sReturn,lngBillKey);
                sReturn = "修改单据成功！";

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
               
                sReturn = e.Message;
                //出错则回滚
                oCn.RollBack ();
                throw e;
            }
        }
        /// <summary>
        /// Inserts one header row under a freshly created HInterID and writes the new key back into
        /// omodel. HMaker is always the current user here, whatever omodel holds, and HMakeDate is
        /// the server's getdate(). Failure sets sReturn, rolls back and rethrows.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                //创建主表编码值HInterID
                omodel.HInterID = ClsPub.CreateBillID(BillType,ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();//事务开始
                // The column list and the values list are paired by position, 18 of each. Any
                // column added or removed must be changed in both lists at the same place. The
                // ratings and IDs are unquoted numbers, while the approval fields are quoted text.
                string sql = "Insert Into Xs_CusRatingChangeBillMain "
                    + "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HEmpID,HDeptID,HCusID,HReason,HFinanceCheck,HFinanceCheckStatus,HGeneralManager,HGeneralManagerStatus,HOldRating,HNewRating) "
                    + " values('"
                    + BillType
                    + "',"
                      + omodel.HInterID
                    + ",'"
                      + SqlText(omodel.HBillNo)
                    + "','"
                      + omodel.HDate.ToShortDateString()
                    + "',"
                      + omodel.HYear
                    + ","
                      + omodel.HPeriod
                    + ",'"
                      + SqlText(ClsPub.CurUserName)
                    + "',getdate(),"
                      + omodel.HEmpID
                    + ","
                      + omodel.HDeptID
                    + ","
                      + omodel.HCusID
                    + ",'"
                      + SqlText(omodel.HReason)
                    + "','"
                      + SqlText(omodel.HFinanceCheck)
                    + "','"
                      + SqlText(omodel.HFinanceCheckStatus)
                    + "','"
                      + SqlText(omodel.HGeneralManager)
                    + "','"
                      + SqlText(omodel.HGeneralManagerStatus)
                    + "',"
                      + omodel.HOldRating
                    + ","
                      + omodel.HNewRating 
                    + ") "
                    ;
                oCn.RunProc(sql);
                
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
           }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Loads the row keyed by HInterID into omodel; it returns false and leaves omodel
        /// unchanged when nothing matches. Text and audit fields use ToString().Trim(), so a NULL
        /// column becomes "". The ratings go through ClsPub.isDoule and the IDs through
        /// ClsPub.isLong.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            
            try
            {
                DataSet ods = oCn.RunProcReturn("Select * from Xs_CusRatingChangeBillMain Where HInterID=" + lngBillKey, "Xs_CusRatingChangeBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HCusID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HOldRating = ClsPub.isDoule(ods.Tables[0].Rows[0]["HOldRating"]);
                omodel.HNewRating = ClsPub.isDoule(ods.Tables[0].Rows[0]["HNewRating"]);
                omodel.HReason = ods.Tables[0].Rows[0]["HReason"].ToString().Trim();
                omodel.HFinanceCheck = ods.Tables[0].Rows[0]["HFinanceCheck"].ToString().Trim();
                omodel.HFinanceCheckStatus = ods.Tables[0].Rows[0]["HFinanceCheckStatus"].ToString().Trim();
                omodel.HGeneralManager = ods.Tables[0].Rows[0]["HGeneralManager"].ToString().Trim();
                omodel.HGeneralManagerStatus = ods.Tables[0].Rows[0]["HGeneralManagerStatus"].ToString().Trim();



                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // No write happened, so there is nothing to roll back; the message is stored and
                // the exception is rethrown.
                sReturn = e.Message;
                throw e;
            }
        }
        #endregion
        //END CLASS DEFINITION ClsXs_CusRatingChangeBill
	}
}
