/*
 * Saves and loads a project acceptance bill kept in the single header table
 * Pro_ProjectCheckBillMain; none of the code shown reads or writes DetailColl. AddBill gets a new
 * HInterID and inserts a row. ModifyBill updates the row by key and then calls DeleteRelation in
 * the same transaction. ShowBill loads the row back into omodel. Both write methods build SQL by
 * concatenation, pass text through SqlText and run between oCn.BeginTran and Commit. On an
 * exception they roll back and rethrow.
 */
namespace DAL
{
    using Model;
    using Pub_Class;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Header-only bill whose field values travel through omodel between the caller and the three
    /// overridden methods.
    /// </summary>
    public class ClsPro_ProjectCheckBill : DBUtility.ClsXt_BaseBill
    {
        public List<ClsPro_ProjectCheckBillSub> DetailColl = new List<ClsPro_ProjectCheckBillSub>();
        public ClsPro_ProjectCheckBillMain omodel = new ClsPro_ProjectCheckBillMain();

        public ClsPro_ProjectCheckBill()
        {
            this.MvarItemKeySub = "Pro_ProjectCheckBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Pro_ProjectCheckBillMain";
            this.MvarReportTitle = "项目验收单";
            this.BillType = "4720";
        }

        ~ClsPro_ProjectCheckBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so a value stays one literal between the quotes the commands
        /// put around it, e.g. it's becomes it''s. Null stays null, and string.Concat writes null
        /// as empty, so the column gets ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Overwrites the stored header with the current omodel values for key lngBillKey and
        /// returns true on commit. The caller must fill HUpDater and HUpDateDate in omodel
        /// beforehand, because they are written as given.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The transaction opens before the UPDATE so that the update and DeleteRelation
                // commit or roll back together.
                oCn.BeginTran();
                // HBillNo, HMaker, HMakeDate, HExplanation and HInnerBillNo are not in the SET
                // list, so editing keeps their stored values. Dates use ToShortDateString and
                // numbers use ToString, both in the current culture's format.
                string[] CmdList = new string[] { "UpDate Pro_ProjectCheckBillMain set   HDate = '", this.omodel.HDate.ToShortDateString(), "',HProjectNo = '", SqlText(this.omodel.HProjectNo), "',HProjectName = '", SqlText(this.omodel.HProjectName), "',HDeptID =", this.omodel.HDeptID.ToString(), ",HDeptNumber ='", SqlText(this.omodel.HDeptNumber), "',HManagerID =", this.omodel.HManagerID.ToString(), ",HManagerNumber ='", SqlText(this.omodel.HManagerNumber), "',HArtManagerID =", this.omodel.HArtManagerID.ToString(), ",HArtManagerNumber ='", SqlText(this.omodel.HArtManagerNumber), "',HPlanBeginDate = '", this.omodel.HPlanBeginDate.ToShortDateString(), "',HPlanEndDate = '", this.omodel.HPlanEndDate.ToShortDateString(), "',HProjectMoney =", this.omodel.HProjectMoney.ToString(), ",HBeginDate = '", this.omodel.HBeginDate.ToShortDateString(), "',HEndDate = '", this.omodel.HEndDate.ToShortDateString(), "',HRelMoney =", this.omodel.HRelMoney.ToString(), ",HResult = '", SqlText(this.omodel.HResult), "',HRemark='", SqlText(this.omodel.HRemark), "',HYear=", this.omodel.HYear.ToString(), ",HPeriod=", this.omodel.HPeriod.ToString(), ",HUpDater='", SqlText(this.omodel.HUpDater), "',HUpDateDate='", SqlText(this.omodel.HUpDateDate), "' where HInterID=", lngBillKey.ToString() };
                oCn.RunProc(string.Concat(CmdList));
                // Any message DeleteRelation puts in sReturn is replaced on the next line.
                this.DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception exception)
            {
                sReturn = exception.Message;
                // Rolls back the open transaction, so a failed DeleteRelation also undoes the
                // UPDATE before the exception propagates.
                oCn.RollBack();
                throw exception;
            }
        }

        /// <summary>
        /// Inserts omodel as a new header row and returns true on commit. The new key stays in
        /// omodel.HInterID for the caller.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The ID is fetched before BeginTran, so the call that creates it is not part of
                // the insert's transaction.
                this.omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // HBillType comes from this.BillType, HMaker from ClsPub.CurUserName and HMakeDate
                // from the server's getdate(), not from omodel. The update and audit columns are
                // left out of the insert.
                string[] CmdList = new string[] { "Insert Into Pro_ProjectCheckBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HProjectNo,HProjectName,HDeptID,HDeptNumber,HManagerID,HManagerNumber,HArtManagerID,HArtManagerNumber,HPlanBeginDate,HPlanEndDate,HProjectMoney,HBeginDate,HEndDate,HRelMoney,HResult,HExplanation,HInnerBillNo,HRemark)  values('", this.BillType, "',", this.omodel.HInterID.ToString(), ",'", SqlText(this.omodel.HBillNo), "','", this.omodel.HDate.ToShortDateString(), "',", this.omodel.HYear.ToString(), ",", this.omodel.HPeriod.ToString(), ",'", SqlText(ClsPub.CurUserName), "',getdate(),'", SqlText(this.omodel.HProjectNo), "','", SqlText(this.omodel.HProjectName), "',", this.omodel.HDeptID.ToString(), ",'", SqlText(this.omodel.HDeptNumber), "',", this.omodel.HManagerID.ToString(), ",'", SqlText(this.omodel.HManagerNumber), "',", this.omodel.HArtManagerID.ToString(), ",'", SqlText(this.omodel.HArtManagerNumber), "','", this.omodel.HPlanBeginDate.ToShortDateString(), "','", this.omodel.HPlanEndDate.ToShortDateString(), "',", this.omodel.HProjectMoney.ToString(), ",'", this.omodel.HBeginDate.ToShortDateString(), "','", this.omodel.HEndDate.ToShortDateString(), "',", this.omodel.HRelMoney.ToString(), ",'", SqlText(this.omodel.HResult), "','", SqlText(this.omodel.HExplanation), "','", SqlText(this.omodel.HInnerBillNo), "','", SqlText(this.omodel.HRemark), "') " };
                oCn.RunProc(string.Concat(CmdList));
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception exception)
            {
                sReturn = exception.Message;
                oCn.RollBack();
                throw exception;
            }
        }

        /// <summary>
        /// Reads the header row for lngBillKey into omodel. It returns false with a message if the
        /// row is missing and true once every field is copied.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet set = oCn.RunProcReturn("Select * from Pro_ProjectCheckBillMain Where HInterID=" + lngBillKey.ToString(), "Pro_ProjectCheckBillMain");
                // If no row is found, omodel keeps whatever an earlier load or the caller put
                // there.
                if (set.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only row 0 is used. Any further rows with the same HInterID are ignored.
                this.omodel.HInterID = ClsPub.isLong(set.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HBillNo = ClsPub.isStrNull(set.Tables[0].Rows[0]["HBillNo"]);
                this.omodel.HDate = ClsPub.isDate(set.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(set.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(set.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HRemark = ClsPub.isStrNull(set.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HProjectNo = ClsPub.isStrNull(set.Tables[0].Rows[0]["HProjectNo"]);
                this.omodel.HProjectName = ClsPub.isStrNull(set.Tables[0].Rows[0]["HProjectName"]);
                this.omodel.HDeptID = ClsPub.isLong(set.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HDeptNumber = ClsPub.isStrNull(set.Tables[0].Rows[0]["HDeptNumber"]);
                this.omodel.HManagerID = ClsPub.isLong(set.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HManagerNumber = ClsPub.isStrNull(set.Tables[0].Rows[0]["HManagerNumber"]);
                this.omodel.HArtManagerID = ClsPub.isLong(set.Tables[0].Rows[0]["HArtManagerID"]);
                this.omodel.HArtManagerNumber = ClsPub.isStrNull(set.Tables[0].Rows[0]["HArtManagerNumber"]);
                this.omodel.HPlanBeginDate = ClsPub.isDate(set.Tables[0].Rows[0]["HPlanBeginDate"]);
                this.omodel.HPlanEndDate = ClsPub.isDate(set.Tables[0].Rows[0]["HPlanEndDate"]);
                this.omodel.HProjectMoney = ClsPub.isDoule(set.Tables[0].Rows[0]["HProjectMoney"]);
                this.omodel.HBeginDate = ClsPub.isDate(set.Tables[0].Rows[0]["HBeginDate"]);
                this.omodel.HEndDate = ClsPub.isDate(set.Tables[0].Rows[0]["HEndDate"]);
                this.omodel.HRelMoney = ClsPub.isDoule(set.Tables[0].Rows[0]["HRelMoney"]);
                this.omodel.HResult = ClsPub.isStrNull(set.Tables[0].Rows[0]["HResult"]);
                // Audit fields are kept as trimmed text, and DBNull becomes an empty string
                // through DBNull.ToString.
                this.omodel.HMaker = set.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = set.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = set.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = set.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = set.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = set.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = set.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = set.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = set.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = set.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = set.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = set.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exception)
            {
                // Read-only, so no transaction is open and nothing is rolled back. The message is
                // stored and the exception is rethrown with its stack intact.
                sReturn = exception.Message;
                throw;
            }
        }
    }
}
