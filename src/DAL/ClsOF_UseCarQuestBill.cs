/*
 * Reads and writes car-use request bills (bill type 7806) in the OF_UseCarQuestBillMain table
 * through the inherited oCn connection. The constructor sets the table, view and report names and
 * the bill type that the base bill class uses. AddBill and ModifyBill build one SQL statement from
 * the fields of omodel, passing text through SqlText. Each runs that statement inside a
 * transaction that is rolled back on error before the exception is rethrown. ShowBill works the
 * other way, copying the stored main row back into omodel. No method here adds to or reads
 * DetailColl.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    /// <summary>
    /// 用车申请单
    /// </summary>
    public class ClsOF_UseCarQuestBill:DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// The one holder of main-row fields shared by all three operations: AddBill and ModifyBill
        /// read it to build SQL, and ShowBill overwrites it from the database. Callers set it
        /// before saving and read it after showing.
        /// </summary>
        public Model.ClsOF_UseCarQuestBillMain omodel=new Model.ClsOF_UseCarQuestBillMain();
        /// <summary>
        /// Starts as an empty list, and ShowBill in this class does not fill it.
        /// </summary>
        public List<Model.ClsOF_UseCarQuestBillSub> DetailColl = new List<Model.ClsOF_UseCarQuestBillSub>();
        /// <summary>
        /// MvarItemKey names the main table and MvarItemKeySub the detail table, and the ForWeb
        /// keys name the h_v_ views. Sub2 to Sub4 are left empty because only one detail table is
        /// named.
        /// </summary>
        public ClsOF_UseCarQuestBill()
        {
            MvarItemKeyForWeb = "h_v_OF_UseCarQuestBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_OF_UseCarQuestBillSub_ForWeb";
            MvarItemKeySub = "OF_UseCarQuestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_UseCarQuestBillMain";
            MvarReportTitle = "用车申请单";
            // The same code is passed to CreateBillID in AddBill and written into HBillType, and
            // HBillSubType gets the identical value.
            BillType = "7806";
            this.HBillSubType = "7806";//暂时无二级
        }
        /// <summary>
        /// Runs only at finalization and just drops the reference to the detail list.
        /// </summary>
        ~ClsOF_UseCarQuestBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, so it's
        /// becomes it''s. Null stays null, and concatenating null between two quotes yields the
        /// empty literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #region 单据相关操作
        /// <summary>
        /// Updates the main row whose HInterID equals lngBillKey, stamping HUpDater with the
        /// current user and HUpDateDate with the server time. HMaker and HMakeDate are not in the
        /// SET list, so the creator fields stay as they were.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The update, DeleteRelation and DeleteBillSub share this one transaction, so a
                // failure in any of them also undoes the update.
                this.oCn.BeginTran();
                #region 更新sql
                // Text fields pass through SqlText, while numeric fields are appended as bare
                // ToString() values. HDate is concatenated in its default string form.
                oCn.RunProc("UpDate OF_UseCarQuestBillMain set " +
                "   HBillNo='" + SqlText(omodel.HBillNo) + "'"
                + ",HDate='" + omodel.HDate + "'"
                + ",HYear='" + omodel.HYear.ToString() + "'"
                + ",HPeriod='" + omodel.HPeriod.ToString() + "'"
                + ",HRemark='" + SqlText(omodel.HRemark) + "'"
                + ",HUpDater='" + SqlText(Pub_Class.ClsPub.CurUserName) + "'"
                + ",HUpDateDate=getdate()" 
                + ",HEmpID=" + omodel.HEmpID.ToString()
                + ",HDeptID	=" + omodel.HDeptID.ToString()
                + ",HAddress='" + SqlText(omodel.HAddress) + "'"
                + ",HExplanation='" + SqlText(omodel.HExplanation) + "'"
                + ",HInnerBillNo='" + SqlText(omodel.HInnerBillNo) + "'"
                + ",HCarID=" + omodel.HCarID.ToString()
                + ",HOutTime='" + SqlText(omodel.HOutTime) + "'"
                + ",HBackTime='" + SqlText(omodel.HBackTime) + "'"
                + ",HUseTimes=" + omodel.HUseTimes.ToString()
                + ",HOutMark=" + omodel.HOutMark.ToString()
                + ",HBackMark=" + omodel.HBackMark.ToString()
                + ",HUseMark=" + omodel.HUseMark.ToString()
                + " where HInterID=" + lngBillKey.ToString());
                #endregion
                //删除关联
                this.DeleteRelation(ref sReturn, lngBillKey);
                // Detail rows for this bill are removed after the relations, and this method
                // itself inserts none back.
                this.DeleteBillSub(lngBillKey);//单据体删除		
                sReturn = "修改单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // sReturn gets the message and the transaction is rolled back before rethrowing,
                // so the caller receives both the text and the exception.
                sReturn = err.Message;
                this.oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// Inserts one new main row, with HMaker set to the current user and HMakeDate set to the
        /// server time.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new key comes from CreateBillID before this method opens its transaction. It
                // overwrites any HInterID the caller set, and after success omodel holds the new
                // key.
                omodel.HInterID = Pub_Class.ClsPub.CreateBillID(BillType,ref Pub_Class.ClsPub.sExeReturnInfo);
                this.oCn.BeginTran();
                #region 新增sql
                // The column list and the values list must stay in the same order, with 22 entries
                // each. The first two values, BillType and HBillSubType, come from the constructor
                // and not from omodel.
                oCn.RunProc("Insert Into OF_UseCarQuestBillMain " +
                  "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate" +
                  ",HEmpID,HDeptID,HAddress,HExplanation,HInnerBillNo,HCarID,HOutTime,HBackTime,HUseTimes" +
                  ",HOutMark,HBackMark,HUseMark)" +
                  "  values('" + this.BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate + "'" +
                  ", " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(Pub_Class.ClsPub.CurUserName) + "',getdate()" +
                  "," + omodel.HEmpID.ToString()
                + "," + omodel.HDeptID.ToString()
                + ",'" + SqlText(omodel.HAddress) + "'"
                + ",'" + SqlText(omodel.HExplanation) + "'"
                + ",'" + SqlText(omodel.HInnerBillNo) + "'"
                + "," + omodel.HCarID.ToString()
                + ",'" + SqlText(omodel.HOutTime) + "'"
                + ",'" + SqlText(omodel.HBackTime) + "'"
                + "," + omodel.HUseTimes.ToString()
                + "," + omodel.HOutMark.ToString()
                + "," + omodel.HBackMark.ToString()
                + "," + omodel.HUseMark.ToString()
                + ") ");
                #endregion

                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                // Same handling as in ModifyBill: the message goes to sReturn, the insert is
                // rolled back and the exception is rethrown.
                sReturn = err.Message;
                this.oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // A missing row returns false with a message before anything in omodel is changed.
            // Database errors set sReturn and are rethrown; no transaction is opened because this
            // method only reads.
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from OF_UseCarQuestBillMain Where HInterID=" + lngBillKey.ToString(), "OF_UseCarQuestBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 基本类属性
                // Only the first returned row is used. Numeric, date and flag columns go through
                // the ClsPub converters, while the audit names and dates stay trimmed strings, and
                // a DBNull value becomes an empty string through ToString.
                this.omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod  =Pub_Class.ClsPub.isLong( ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType  =Pub_Class.ClsPub.isStrNull( ds.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType =Pub_Class.ClsPub.isStrNull(  ds.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate  =Pub_Class.ClsPub.isDate( ds.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus =Pub_Class.ClsPub.isInt(  ds.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID =Pub_Class.ClsPub.isLong(  ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID =Pub_Class.ClsPub.isLong(  ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID =Pub_Class.ClsPub.isLong(  ds.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate =ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType =Pub_Class.ClsPub.isBool( ds.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                #endregion

                //私有类属性
                omodel.HEmpID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                // These bill-specific columns mirror the ones written by AddBill and ModifyBill.
                // HOutTime and HBackTime are kept as strings here, just as they are written as
                // quoted text.
                omodel.HDeptID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HAddress = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HCarID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCarID"]);
                omodel.HOutTime = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HOutTime"]);
                omodel.HBackTime = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBackTime"]);
                omodel.HUseTimes = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HUseTimes"]);
                omodel.HOutMark = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HOutMark"]);
                omodel.HBackMark = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HBackMark"]);
                omodel.HUseMark = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HUseMark"]);
             
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion

    }
}
