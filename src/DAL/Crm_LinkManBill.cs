/*
 * Saves and loads one contact (联系人) record in the Crm_LinkManBillMain table by building SQL text
 * and running it on the inherited connection oCn. AddBill and ModifyBill copy the fields of the
 * shared omodel into an INSERT or UPDATE inside a transaction, and ShowBill does the reverse,
 * filling omodel from the row with the given HInterID. Callers therefore fill omodel before saving
 * and read it after loading. Every text value goes through EscapeQuote before it is placed between
 * single quotes. Each method reports through sReturn, and on an exception it rolls back any
 * transaction it opened and rethrows.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
	public class ClsCrm_LinkManBill:ClsXt_BaseBill 
	{

		/// <summary>
		/// The header record that all three methods share. ShowBill assigns its fields in place and
		/// does not create a new instance, so fields it does not read, such as HExplanation and
		/// HInnerBillNo, keep their earlier values.
		/// </summary>
		public ClsCrm_LinkManBillMain omodel = new ClsCrm_LinkManBillMain();
        public List<ClsCrm_LinkManBillSub> DetailColl = new List<ClsCrm_LinkManBillSub>();

        public ClsCrm_LinkManBill()
		{
			// Only the detail table key is set; the other sub keys are blank strings.
			MvarItemKeySub="Crm_LinkManBillSub";
			MvarItemKeySub2="";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKeySubForWeb = "";
			MvarItemKeyForWeb="h_v_Crm_LinkManBillMain";
            MvarItemKey = "Crm_LinkManBillMain";
			MvarReportTitle="联系人";
			// Written into HBillType by AddBill and passed to ClsPub.CreateBillID when a new
			// HInterID is requested.
			BillType="4005";

		}

        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsCrm_LinkManBill()
        {
            DetailColl = null;
        }

        #region 共用

        /// <summary>
        /// Overwrites the editable header columns of the row whose HInterID is lngBillKey, then
        /// calls DeleteRelation with the same key, all in one transaction. A failure in either step
        /// therefore leaves the row as it was. HBillNo, HMaker, HExplanation and HInnerBillNo are
        /// not in the SET list, so changes to them in omodel are not saved here.
        /// </summary>
        public override bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();

                // HDate is written with ToShortDateString, so the date text follows the current
                // culture's short date pattern. HCusID, HYear and HPeriod go in unquoted as
                // numbers. HUpDater is set to the current user and HUpDateDate to the server's
                // getdate().
                oCn.RunProc("UpDate Crm_LinkManBillMain set "
                    + "  HDate = '" + omodel.HDate.ToShortDateString() + "'"
                    + ",HName = '" + EscapeQuote(omodel.HName) + "'"
                    + ",HCallName ='" + EscapeQuote(omodel.HCallName) + "'"
                    + ",HEngName ='" + EscapeQuote(omodel.HEngName) + "'"
                    + ",HPost ='" + EscapeQuote(omodel.HPost) + "'"
                    + ",HCusID = " + omodel.HCusID.ToString()
                    + ",HLinkPhone ='" + EscapeQuote(omodel.HLinkPhone) + "'"
                    + ",HMovePhone ='" + EscapeQuote(omodel.HMovePhone) + "'"
                    + ",HEmail ='" + EscapeQuote(omodel.HEmail) + "'"
                    + ",HFax ='" + EscapeQuote(omodel.HFax) + "'"
                    + ",HCusFrom ='" + EscapeQuote(omodel.HCusFrom) + "'"
                    + ",HFstLinkMan ='" + EscapeQuote(omodel.HFstLinkMan) + "'"
                    + ",HHomePhone = '" + EscapeQuote(omodel.HHomePhone) + "'"
                    + ",HManager = '" + EscapeQuote(omodel.HManager) + "'"
                    + ",HDept = '" + EscapeQuote(omodel.HDept) + "'"
                    + ",HQQ = '" + EscapeQuote(omodel.HQQ) + "'"
                    + ",HLead = '" + EscapeQuote(omodel.HLead) + "'"
                    + ",HYear=" + omodel.HYear.ToString()
                    + ",HPeriod=" + omodel.HPeriod.ToString()
                    + ",HRemark='" + EscapeQuote(omodel.HRemark) + "'"
                    + ",HUpDater='" + EscapeQuote(ClsPub.CurUserName) + "'"
                    + ",HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString()
                    );

                // This runs before Commit, inside the same transaction. Any text it leaves in
                // sReturn is replaced by the success message on the next line.
                DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！"; ;
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                // The caller gets the error text in sReturn, the update is undone, and the
                // exception still propagates.
                sReturn = er.Message;
                oCn.RollBack();
                throw (er);
            }
        }

        /// <summary>
        /// 新增单据
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new HInterID is requested before BeginTran, so this call is outside the
                // transaction that the insert uses.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                // A maker that is blank as seen through isStrNull is replaced by the current
                // user's name.
                if (ClsPub.isStrNull(omodel.HMaker) == "")
                {
                    omodel.HMaker = ClsPub.CurUserName;
                }

                oCn.BeginTran();

                // The column list and the values list must stay aligned position by position; both
                // hold 27 entries. HMakeDate comes from the server's getdate(), not from omodel.
                // HBillType comes from BillType, and only the numeric fields HInterID, HYear,
                // HPeriod and HCusID are left unquoted.
                oCn.RunProc("Insert Into Crm_LinkManBillMain " +
                    "  (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HName,HCallName,HEngName,HPost,HCusID,HLinkPhone,HMovePhone,HEmail,HFax,HCusFrom,HFstLinkMan,HHomePhone,HManager,HDept,HQQ,HLead,HExplanation,HInnerBillNo,HRemark) " +
                    " values('" + BillType + "'," +
                    omodel.HInterID.ToString() + ",'" +
                    EscapeQuote(omodel.HBillNo) + "','" +
                    omodel.HDate.ToShortDateString() + "'," +
                    omodel.HYear.ToString() + "," +
                    omodel.HPeriod.ToString() + ",'" +
                    EscapeQuote(omodel.HMaker) + "'" +
                    ",getdate(),'" +
                    EscapeQuote(omodel.HName) + "','" +
                    EscapeQuote(omodel.HCallName) + "','" +
                    EscapeQuote(omodel.HEngName) + "','" +
                    EscapeQuote(omodel.HPost) + "'," +
                    omodel.HCusID.ToString() + ",'" +
                    EscapeQuote(omodel.HLinkPhone) + "','" +
                    EscapeQuote(omodel.HMovePhone) + "','" +
                    EscapeQuote(omodel.HEmail) + "','" +
                    EscapeQuote(omodel.HFax) + "','" +
                    EscapeQuote(omodel.HCusFrom) + "','" +
                    EscapeQuote(omodel.HFstLinkMan) + "','" +
                    EscapeQuote(omodel.HHomePhone) + "','" +
                    EscapeQuote(omodel.HManager) + "','" +
                    EscapeQuote(omodel.HDept) + "','" +
                    EscapeQuote(omodel.HQQ) + "','" +
                    EscapeQuote(omodel.HLead) + "','" +
                    EscapeQuote(omodel.HExplanation) + "','" +
                    EscapeQuote(omodel.HInnerBillNo) + "','" +
                    EscapeQuote(omodel.HRemark) + "') ");


                sReturn = "新增单据成功！"; ;
                oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw (er);
            }
        }




        /// <summary>
        /// Loads the row whose HInterID is lngBillKey into omodel. When no row matches, it returns
        /// false with a "not found" message and leaves omodel untouched. Otherwise only the first
        /// row is read.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet rsTmp = oCn.RunProcReturn("Select * from Crm_LinkManBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_LinkManBillMain");
                if (rsTmp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Typed columns go through the ClsPub isLong, isStrNull and isDate converters,
                // which match each model field's type.
                omodel.HInterID = ClsPub.isLong(rsTmp.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(rsTmp.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(rsTmp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(rsTmp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HName = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HName"]);
                omodel.HCallName = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HCallName"]);
                omodel.HEngName = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HEngName"]);
                omodel.HPost = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HPost"]);
                omodel.HCusID = ClsPub.isLong(rsTmp.Tables[0].Rows[0]["HCusID"]);
                omodel.HLinkPhone = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HMovePhone = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HMovePhone"]);
                omodel.HEmail = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HEmail"]);
                omodel.HFax = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HFax"]);
                omodel.HCusFrom = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HCusFrom"]);
                omodel.HFstLinkMan = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HFstLinkMan"]);
                omodel.HHomePhone = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HHomePhone"]);
                omodel.HManager = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HManager"]);
                omodel.HDept = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HDept"]);
                omodel.HQQ = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HQQ"]);
                omodel.HLead = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HLead"]);
                omodel.HRemark = ClsPub.isStrNull(rsTmp.Tables[0].Rows[0]["HRemark"]);
                // Audit columns are read with ToString().Trim(), so a DBNull becomes an empty
                // string and a date becomes culture-formatted text.
                omodel.HMaker = rsTmp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = rsTmp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = rsTmp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = rsTmp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = rsTmp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = rsTmp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = rsTmp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = rsTmp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = rsTmp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = rsTmp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = rsTmp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = rsTmp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                 
                sReturn = "显示单据成功！";

                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                throw (er);
            }

        }

        #endregion 共用

        /// <summary>
        /// Converts the value to text and doubles each single quote so it stays inside a quoted SQL
        /// literal; for example it's becomes it''s. A null object gives an empty string, which is
        /// stored as ''.
        /// </summary>
        private static string EscapeQuote(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

       

        
	}
}
