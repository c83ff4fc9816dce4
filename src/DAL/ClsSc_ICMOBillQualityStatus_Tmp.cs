/*
 * Writes and reads single rows of the Sc_ICMOBillQualityStatus_Tmp table, using the shared omodel
 * to carry values in both directions. AddBill gets a new HInterID from ClsPub.CreateBillID, then
 * inserts the row inside a transaction and stamps the current user and the server date. ModifyBill
 * updates the row for a given key and calls DeleteRelation before it commits. ShowBill reads the
 * row back into omodel. On failure each method puts the exception message in sReturn, rolls back
 * if it opened a transaction, and rethrows.
 */
using System;
using DBUtility;
using Model;
using SQLHelper;
using System.Data;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 生产质量状态临时表
    /// </summary>
    public class ClsSc_ICMOBillQualityStatus_Tmp : ClsXt_BaseBill
    {
        /// <summary>
        /// Supplies the values for AddBill and ModifyBill and receives the values from ShowBill;
        /// the same instance is reused across calls rather than recreated.
        /// </summary>
        public Model.ClsSc_ICMOBillQualityStatus_Tmp omodel = new Model.ClsSc_ICMOBillQualityStatus_Tmp();

        public ClsSc_ICMOBillQualityStatus_Tmp()
        {
            // This bill has no detail tables, so all four sub-table names stay empty.
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Sc_ICMOBillQualityStatus_Tmp";//表名
            MvarReportTitle = "生产质量状态临时表";//标题
            // Passed to CreateBillID and written into HBillType when a row is inserted.
            BillType = "3723";//单据类型
        }
        ~ClsSc_ICMOBillQualityStatus_Tmp()
        {
        }

        /// <summary>
        /// Doubles single quotes so that text stays inside its SQL literal; for example A'B becomes
        /// A''B, and null gives an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                
                // The update and the DeleteRelation call both run between BeginTran and Commit; an
                // exception from either goes to the catch, which rolls back.
                oCn.BeginTran();
                #region Main
                // Numeric fields are joined into the SQL unquoted, and only text fields pass
                // through SqlText; HMaker, HMakeDate and HBillType are not changed by an update.
                oCn.RunProc("UpDate Sc_ICMOBillQualityStatus_Tmp set  HReportEntryID=" + omodel.HReportEntryID + ",HSourceID=" + omodel.HSourceID + ",HReportType=" + omodel.HReportType + ",HBadReasonID=" + omodel.HBadReasonID + 
                    ",HWasterReasonID=" + omodel.HWasterReasonID + ",HBarCode='" + SqlText(omodel.HBarCode) + "',HAddr='" + SqlText(omodel.HAddr) + "',HSourceInterID=" + omodel.HSourceInterID + ",HSourceEntryID=" + omodel.HSourceEntryID + ",HSourceBillNo='" + SqlText(omodel.HSourceBillNo) + "',HSourceBillType='" + SqlText(omodel.HSourceBillType) + 
                    "',HSplitNO='" + SqlText(omodel.HSplitNO) + "',HRelationInterID=" + omodel.HRelationInterID + ",HRelationEntryID=" + omodel.HRelationEntryID + ",HRelationBillNo='" + SqlText(omodel.HRelationBillNo) + "' where HInterID=" + lngBillKey.ToString());




                #endregion
                // DeleteRelation receives sReturn by ref, but the success message set next
                // overwrites whatever it wrote there.
                DeleteRelation(ref sReturn,lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                throw (Err);
            }
        }
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new key is stored in omodel, so the caller can read it after AddBill
                // returns.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                #region Main
                // HMaker is set to the current user name and HMakeDate to the server date, written
                // as quoted text; BillType fills HBillType.
                oCn.RunProc("Insert Into Sc_ICMOBillQualityStatus_Tmp   (HInterID,HReportEntryID,HBillType,HSourceID,HReportType,HBadReasonID,HWasterReasonID,HBarCode,HAddr,HMaker,HMakeDate,HSourceInterID,HSourceEntryID,HSourceBillNo,HSplitNO,HSourceBillType,HRelationInterID,HRelationEntryID,HRelationBillNo)  values(" +
				omodel.HInterID + "," + omodel.HReportEntryID + ",'" + BillType + "'," + omodel.HSourceID + "," + omodel.HReportType + "," + omodel.HBadReasonID + "," + omodel.HWasterReasonID + ",'" + SqlText(omodel.HBarCode) + "','" + SqlText(omodel.HAddr) + "','" + SqlText(Pub_Class.ClsPub.CurUserName) + "','" + Pub_Class.ClsPub.GetServerDate() + "'," +
				omodel.HSourceInterID + "," + omodel.HSourceEntryID + ",'" + SqlText(omodel.HSourceBillNo) + "','" + SqlText(omodel.HSplitNO) + "','" + SqlText(omodel.HSourceBillType) + "'," + omodel.HRelationInterID + "," + omodel.HRelationEntryID + ",'" + SqlText(omodel.HRelationBillNo) + "') " );
		




                #endregion
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                throw (Err);
            }
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so it is joined into the SQL without quotes.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_ICMOBillQualityStatus_Tmp Where HInterID=" + lngBillKey.ToString(), "Sc_ICMOBillQualityStatus_Tmp");
                // A missing row gives false and a message rather than an exception.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Fields are assigned one by one onto the existing omodel, so any member not
                // listed here keeps its earlier value.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
				omodel.HReportEntryID=ClsPub.isLong(ds.Tables[0].Rows[0]["HReportEntryID"]);
				omodel.HBillType=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
				omodel.HSourceID=ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceID"]);
				omodel.HReportType=ClsPub.isLong(ds.Tables[0].Rows[0]["HReportType"]);
				omodel.HBadReasonID=ClsPub.isLong(ds.Tables[0].Rows[0]["HBadReasonID"]);
				omodel.HWasterReasonID=ClsPub.isLong(ds.Tables[0].Rows[0]["HWasterReasonID"]);
				omodel.HBarCode=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode"]);
				omodel.HAddr=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddr"]);
				omodel.HMaker=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaker"]);
				omodel.HMakeDate=ClsPub.isDate(ds.Tables[0].Rows[0]["HMakeDate"]);
				omodel.HSourceInterID=ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
				omodel.HSourceEntryID=ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
				omodel.HSourceBillNo=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
				omodel.HSourceBillType=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
				omodel.HSplitNO=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSplitNO"]);
				omodel.HRelationInterID=ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationInterID"]);
				omodel.HRelationEntryID=ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationEntryID"]);
				omodel.HRelationBillNo=ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRelationBillNo"]);
                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception Err)
            {
                sReturn = Err.Message;
                throw (Err);
            }
        }

 
    }
}
