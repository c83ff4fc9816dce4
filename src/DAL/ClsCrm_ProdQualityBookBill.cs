/*
 * Adds, updates and loads a single product quality problem record in the
 * Crm_ProdQualityBookBillMain table. The header model omodel passes the record between the caller
 * and the database: callers fill it before AddBill or ModifyBill and read it after ShowBill.
 * AddBill gets a new HInterID from ClsPub.CreateBillID and inserts one row. ModifyBill overwrites
 * the row keyed by the given HInterID, and ShowBill copies that row back into omodel. Both writes
 * build their SQL by string concatenation, pass text fields through SqlText, and run inside a
 * transaction on the inherited oCn. That transaction is committed on success, or rolled back
 * before the exception is rethrown.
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
	/// 类 ClsCrm_ProdQualityBookBill 单据业务实体对象。
	/// </summary>
	public class ClsCrm_ProdQualityBookBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Single header instance shared by all three methods: ShowBill overwrites its fields from
        /// the database, while AddBill and ModifyBill read them to build SQL, so one object carries
        /// a bill from a load to a save.
        /// </summary>
        public Model.ClsCrm_ProdQualityBookBillMain omodel = new Model.ClsCrm_ProdQualityBookBillMain();
        public List<Model.ClsCrm_ProdQualityBookBillSub> DetailColl = new List<Model.ClsCrm_ProdQualityBookBillSub>();
        /// <summary>
        /// Fills the keys inherited from ClsXt_BaseBill; MvarItemKey names the same header table
        /// that the SQL below hard-codes. BillType "4024" is passed to CreateBillID and is also
        /// written into HBillType on insert.
        /// </summary>
        public ClsCrm_ProdQualityBookBill()
		{
            MvarItemKeySub = "Crm_ProdQualityBookBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";  
            MvarItemKeySub4 = "";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_ProdQualityBookBillMain";
            MvarItemKey = "Crm_ProdQualityBookBillMain";
            MvarReportTitle = "产品质量问题登记";
            BillType = "4024";
        }

        /// <summary>
        /// The finalizer only drops the reference to the detail list; it does not touch the
        /// connection.
        /// </summary>
        ~ClsCrm_ProdQualityBookBill()
        {
            DetailColl = null;
        }

        //SQL文本转义
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Rewrites the listed header columns of the row whose HInterID equals lngBillKey with
        /// omodel's values. HUpDater is stamped with the current user and HUpDateDate with the
        /// server's getdate(); columns not in the SET list, such as HBillNo, HMaker and HMakeDate,
        /// keep their stored values. On success sReturn gets the success text and true is returned.
        /// Any failure sets sReturn to the message, rolls back and rethrows, so the method does not
        /// return false.
        /// </summary>
        public override bool ModifyBill(long lngBillKey,ref string sReturn)
        {
           
            try
            {
                oCn.BeginTran();

               
                // Text columns are quoted and escaped through SqlText. The IDs, HQty, HYear and
                // HPeriod are appended unquoted as numbers. HDate is sent as ToShortDateString, so
                // its text follows the current culture's short date pattern.
                string sql = "UpDate Crm_ProdQualityBookBillMain set "
                                                                      +" HDate = '"
                                                                      +omodel.HDate.ToShortDateString()
                                                                      +"',HContext = '"
                                                                      +SqlText(omodel.HContext)
                                                                      +"',HManager="
                                                                      +omodel.HManager 
                                                                      +",HServiceMan="
                                                                      +omodel.HServiceMan 
                                                                      +",HCusID="
                                                                      +omodel.HCusID 
                                                                      +",HLinkManID="
                                                                      +omodel.HLinkManID 
                                                                      +",HLev ='"
                                                                      +SqlText(omodel.HLev) 
                                                                      +"',HMaterID="
                                                                      +omodel.HMaterID 
                                                                      +",HMaterNumber ='"
                                                                      +SqlText(omodel.HMaterNumber) 
                                                                      +"',HUnitID="
                                                                      +omodel.HUnitID 
                                                                      +",HUnitNumber ='"
                                                                      +SqlText(omodel.HUnitNumber) 
                                                                      +"',HQty="
                                                                      +omodel.HQty 
                                                                      +",HBadReasonID="
                                                                      +omodel.HBadReasonID 
                                                                      +",HWorkedResult ='"
                                                                      +SqlText(omodel.HWorkedResult) 
                                                                      +"',HYear="
                                                                      +omodel.HYear 
                                                                      +",HPeriod="
                                                                      +omodel.HPeriod 
                                                                      +",HRemark='"
                                                                      +SqlText(omodel.HRemark) 
                                                                      +"',HUpDater='"
                                                                      +SqlText(ClsPub.CurUserName)
                                                                      + "',HUpDateDate=getdate() "+
                                                       " where HInterID="+lngBillKey;

                oCn.RunProc(sql);

                // Called after the update and before Commit. Any message it puts in sReturn is
                // replaced on the next line, and an exception from it reaches the catch block,
                // which rolls back the update.
                DeleteRelation(ref sReturn,lngBillKey);
                sReturn = "修改单据成功！";

                // Commit happens only after both the update and DeleteRelation have finished
                // without throwing.
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
               
                // The message is stored before the rollback, so the caller gets both sReturn and
                // the rethrown exception.
                sReturn = e.Message;
                //出错则回滚
                oCn.RollBack ();
                throw e;
            }
        }
        /// <summary>
        /// Takes a new HInterID for BillType before the transaction opens and defaults HMaker to
        /// the current user when it is blank. It then inserts one header row, with HMakeDate taken
        /// from the server clock. After the call, omodel.HInterID holds the new key, so the same
        /// object can be passed on to ShowBill or ModifyBill. Failure sets sReturn, rolls back and
        /// rethrows.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                //创建主表编码值HInterID
                omodel.HInterID = ClsPub.CreateBillID(BillType,ref ClsPub.sExeReturnInfo);
                // An HMaker that ClsPub.isStrNull reports as "" is replaced by the logged-in user
                // name, so the row records who created it.
                if (ClsPub.isStrNull(omodel.HMaker) == "")
                {
                    omodel.HMaker = ClsPub.CurUserName;
                }
                oCn.BeginTran();//事务开始
                // The column list and the values list are matched by position: there are 24
                // columns and 24 values. Adding or removing a column means editing both lists at
                // the same place, or values land in the wrong columns. BillType goes in quoted as
                // text, and HMakeDate comes from getdate() rather than from omodel.
                string sql = "Insert Into Crm_ProdQualityBookBillMain "
                    + "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HContext,HManager,HServiceMan,HCusID,HLinkManID,HLev,HMaterID,HMaterNumber,HUnitID,HUnitNumber,HQty,HBadReasonID,HWorkedResult,HExplanation,HInnerBillNo,HRemark) "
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
                      + SqlText(omodel.HMaker)
                    + "',getdate(),'"
                      + SqlText(omodel.HContext)
                    + "',"
                      + omodel.HManager
                    + ","
                      + omodel.HServiceMan
                    + ","
                      + omodel.HCusID
                    + ","
                      + omodel.HLinkManID
                    + ",'"
                      + SqlText(omodel.HLev)
                    + "',"
                      + omodel.HMaterID
                    + ",'"
                      + SqlText(omodel.HMaterNumber)
                    + "',"
                      + omodel.HUnitID
                    + ",'"
                      + SqlText(omodel.HUnitNumber)
                    + "',"
                      + omodel.HQty
                    + ","
                      + omodel.HBadReasonID
                    + ",'"
                      + SqlText(omodel.HWorkedResult)
                    + "','"
                      + SqlText(omodel.HExplanation)
                    + "','"
                      + SqlText(omodel.HInnerBillNo)
                    + "','"
                      + SqlText(omodel.HRemark)
                    + "') "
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
        /// Loads the header row keyed by HInterID into omodel. If no row matches, it returns false
        /// with a not-found message and leaves omodel as it was; otherwise only the first row is
        /// read. Typed fields go through ClsPub converters. No transaction is opened, so the catch
        /// block only sets the message and rethrows.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            
            try
            {
                DataSet ods = oCn.RunProcReturn("Select * from Crm_ProdQualityBookBillMain Where HInterID=" + lngBillKey, "Crm_ProdQualityBookBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo =ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate =ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod =ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark =ClsPub.isStrNull(ods.Tables[0].Rows[0]["HRemark"]);
                omodel.HContext =ClsPub.isStrNull(ods.Tables[0].Rows[0]["HContext"]);
                omodel.HManager =ClsPub.isLong(ods.Tables[0].Rows[0]["HManager"]);
                omodel.HServiceMan =ClsPub.isLong(ods.Tables[0].Rows[0]["HServiceMan"]);
                omodel.HCusID =ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
                omodel.HLinkManID =ClsPub.isLong(ods.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HLev =ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLev"]);
                omodel.HMaterID =ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber =ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID =ClsPub.isLong(ods.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber =ClsPub.isStrNull(ods.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HQty =ClsPub.isDoule(ods.Tables[0].Rows[0]["HQty"]);
                omodel.HBadReasonID =ClsPub.isLong(ods.Tables[0].Rows[0]["HBadReasonID"]);
                omodel.HWorkedResult =ClsPub.isStrNull(ods.Tables[0].Rows[0]["HWorkedResult"]);
                

                // Audit fields are copied as trimmed strings through ToString, so a database NULL
                // becomes "" rather than a default date or number.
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
                sReturn = e.Message;
                throw e;
            }
        }
       
	}
}
