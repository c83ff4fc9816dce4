/*
 * Adds, updates and reads single rows of Sc_QualityReportBillSub_WMS through the shared omodel
 * field. Callers fill omodel before calling AddBill or ModifyBill, and read it after ShowBill.
 * AddBill requests a new HInterID from ClsPub.CreateBillID and then inserts inside a transaction.
 * ModifyBill updates by HInterID and calls DeleteRelation before committing. Both roll back and
 * rethrow on an exception. Every string value goes through SqlStr before it is placed in the SQL
 * text.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class ClsSc_QualityReportBillSub_WMS : DBUtility.ClsXt_BaseBill
    {
        #region 构造函数
        /// <summary>
        /// Serves as the input for AddBill and ModifyBill and the output for ShowBill. It is the
        /// only data holder here.
        /// </summary>
        public Model.ClsSc_QualityReportBillSub_WMS omodel = new Model.ClsSc_QualityReportBillSub_WMS();
        public ClsSc_QualityReportBillSub_WMS()
        {
            // No sub-table keys are set; MvarItemKey names the single table that all three methods
            // use.
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_QualityReportBillSub_WMS";
            MvarReportTitle = "生产质量汇报单明细表";
            // AddBill writes this code into the HBillType column.
            BillType = "3729";
        }
        ~ClsSc_QualityReportBillSub_WMS()
        {
        }
        #endregion

        /// <summary>
        /// 更新单据数据
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)	// 修改单据
        {
            // The steps run in this order: begin the transaction, update, DeleteRelation, commit.
            // DeleteRelation is called while the transaction begun here is still open, before
            // Commit. Any exception triggers RollBack and is then rethrown.
            try
            {
                ((ClsSqlHelper)this.oCn).BeginTran();
                // Numeric fields are joined in bare, and string fields are wrapped in quotes after
                // SqlStr. HBillType, HMaker and HMakeDate are not in the SET list, so the values
                // written by AddBill stay as they were.
                this.oCn.RunProc("UpDate Sc_QualityReportBillSub_WMS set " +
                    "  HQualityReportEntryID=" + omodel.HQualityReportEntryID +
                    ",HReportType=" + omodel.HReportType +
                    ",HBadReasonID=" + omodel.HBadReasonID +
                    ",HWasterReasonID=" + omodel.HWasterReasonID +
                    ",HBarCode='" + SqlStr(omodel.HBarCode) + "'" +
                    ",HAddr='" + SqlStr(omodel.HAddr) + "'" +
                    ",HSourceInterID=" + omodel.HSourceInterID +
                    ",HSourceEntryID=" + omodel.HSourceEntryID +
                    ",HSourceBillNo='" + SqlStr(omodel.HSourceBillNo) + "'" +
                    ",HSourceBillType='" + SqlStr(omodel.HSourceBillType) + "'" +
                    ",HRelationInterID=" + omodel.HRelationInterID +
                    ",HRelationEntryID=" + omodel.HRelationEntryID +
                    ",HRelationBillNo='" + SqlStr(omodel.HRelationBillNo) + "'" +
                    " where HInterID=" + lngBillKey);

                // sReturn is passed by ref, but the next line overwrites it, so any text
                // DeleteRelation leaves there is replaced with the success message.
                this.DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";
                ((ClsSqlHelper)this.oCn).Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                ((ClsSqlHelper)this.oCn).RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 新增单据数据
        /// </summary>
        public override bool AddBill(ref string sReturn)	// 新增单据
        {
            // The new key is written back into omodel.HInterID, so after a successful call the
            // caller can read the key of the inserted row there.
            try
            {

                // The key is requested before BeginTran, so the RollBack below does not cover this
                // call.
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);

                ((ClsSqlHelper)this.oCn).BeginTran();
                // There are 17 columns, and the values are listed in the same order as the column
                // names. HMaker comes from the current user name and HMakeDate from
                // ClsPub.GetServerDate, not from omodel.
                this.oCn.RunProc("Insert Into Sc_QualityReportBillSub_WMS " +
                                    "  (HInterID,HQualityReportEntryID,HBillType,HReportType,HBadReasonID,HWasterReasonID,HBarCode,HAddr,HMaker,HMakeDate," +
                                    "HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationInterID,HRelationEntryID,HRelationBillNo)  " +
                                    "values(" +
                                    omodel.HInterID + "," +
                                    omodel.HQualityReportEntryID + ",'" +
                                    this.BillType + "'," +
                                    omodel.HReportType + "," +
                                    omodel.HBadReasonID + "," +
                                    omodel.HWasterReasonID + ",'" +
                                    SqlStr(omodel.HBarCode) + "','" +
                                    SqlStr(omodel.HAddr) + "','" +
                                    SqlStr(Pub_Class.ClsPub.CurUserName) + "','" +
                                    Pub_Class.ClsPub.GetServerDate(-1) + "'," +
                                    omodel.HSourceInterID + "," +
                                    omodel.HSourceEntryID + ",'" +
                                    SqlStr(omodel.HSourceBillNo) + "','" +
                                    SqlStr(omodel.HSourceBillType) + "'," +
                                    omodel.HRelationInterID + "," +
                                    omodel.HRelationEntryID + ",'" +
                                    SqlStr(omodel.HRelationBillNo) + "') ");

                // The success message is set before Commit. If Commit throws, the catch block
                // replaces it with the exception message.
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)this.oCn).Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                ((ClsSqlHelper)this.oCn).RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)	// 显示单据
        {
            // Fills omodel from the row whose HInterID equals lngBillKey. Any exception sets
            // sReturn and is rethrown without a transaction, because this method only reads.
            try
            {
                DataSet ds;
                ds = oCn.RunProcReturn("Select * from Sc_QualityReportBillSub_WMS Where HInterID=" + lngBillKey, "Sc_QualityReportBillSub_WMS");

                // When no row is found, the method returns false and leaves omodel unchanged from
                // its previous contents.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first matching row is read.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HQualityReportEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HQualityReportEntryID"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HReportType = ClsPub.isLong(ds.Tables[0].Rows[0]["HReportType"]);
                omodel.HBadReasonID = ClsPub.isLong(ds.Tables[0].Rows[0]["HBadReasonID"]);
                omodel.HWasterReasonID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWasterReasonID"]);
                omodel.HBarCode = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode"]);
                omodel.HAddr = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddr"]);
                omodel.HMaker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaker"]);
                // HMakeDate is converted with isDate, while the other fields use isLong or
                // isStrNull.
                omodel.HMakeDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                omodel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HRelationInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationInterID"]);
                omodel.HRelationEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationEntryID"]);
                omodel.HRelationBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRelationBillNo"]);

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored before the rethrow so it can be read after the exception
                // has been caught.
                sReturn = e.Message;
                throw e;
            }
        }

        // 转义SQL字符串中的单引号
        private static string SqlStr(string s)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal; for
            // example, O'Neil becomes O''Neil. A null input returns null, and joining null into a
            // C# string adds nothing, so the column gets ''.
            return s == null ? null : s.Replace("'", "''");
        }
    }
}
