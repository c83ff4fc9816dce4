/*
 * Loads one customer record from the Gy_Customer table into the public omodel field, found either
 * by internal ID or by customer number. The constructor sets the table key, the report title, a
 * web view name and a lookup query that shows up to 30 customers with their contact columns.
 * GetInfoByID and GetInfoByNumber query the table named by MvarItemKey. They return false when no
 * row matches, which leaves omodel as it was, and otherwise pass the DataSet to GetInfo. GetInfo
 * replaces omodel with a new model filled from the first row. SqlEscape doubles single quotes in
 * text values before they are spliced into SQL.
 */
using System;
using System.Data;
using Model;
using SQLHelper;
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
namespace DAL
{
    /// <summary>
    /// ClsGy_Customer_View 模型。  
    /// </summary>
    public class ClsGy_Customer_View : ClsGy_Base_View
    {
        /// <summary>
        /// ClsGy_Customer_model
        /// </summary>
        public ClsGy_Customer_Model omodel = new ClsGy_Customer_Model();
        /// <summary>
        /// ClsGy_Customer_View
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// ClsGy_Customer_View
        /// </summary>        
        public ClsGy_Customer_View()
        {
            // ViewNameForWeb names a different object from MvarItemKey, and the two lookups below
            // query MvarItemKey, the table, rather than this view.
            ViewNameForWeb = "h_v_Gy_Customer_ForWeb";
            MvarReportTitle = "客户设置";
            MvarItemKey = "Gy_Customer";
            // The query has no WHERE clause, so stopped customers are listed too, and "top 30"
            // caps the list at 30 rows. The Chinese column aliases serve as display headers.
            SQLName = "Select top 30 HItemID,HNumber 客户代码,HName 客户,HLinkMan 联系人," +
            "HLinkPhone 联系电话,HMobilePhone 手机 from Gy_Customer ";
        }
        /// <summary>
        /// Dispose
        /// </summary>        
        public void Dispose() { GC.SuppressFinalize(this); }
        /// <summary>
        /// 获取记录集
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // sItemID is a long, so it can't carry quote characters and is concatenated
                // without escaping. MvarItemKey is the table name set in the constructor.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Tables[0] holds the single result set. When it has no rows the method returns
                // false before GetInfo runs, so omodel keeps its previous contents.
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        /// <summary>
        /// 获取记录集
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number goes through SqlEscape, so O'Neil becomes O''Neil inside the literal.
                // A null number concatenates as nothing, which makes the query look for
                // HNumber=''.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlEscape(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        /// <summary>
        /// 给Model赋值
        /// </summary>
        /// <param name="Ds">数据集</param>
        public override Boolean GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created first so that no field from a previously loaded customer
                // can survive into this one.
                omodel = new ClsGy_Customer_Model();
                // Only Rows[0] is read, so if several rows matched, the rest are ignored. Each
                // column goes through a ClsPub helper chosen by field type: isLong for IDs and
                // integers, isStrNull for text, isBool for flags and isSingle for rates and
                // quantities.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HShortName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortName"]);
                omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                omodel.HLinkMan = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkMan"]);
                omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HMobilePhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMobilePhone"]);
                omodel.HFax = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HFax"]);
                omodel.HPostalCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPostalCode"]);
                omodel.HEmail = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEmail"]);
                omodel.HBank = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBank"]);
                omodel.HBankAccount = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankAccount"]);
                omodel.HTaxNum = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HTaxNum"]);
                // The tax rate is held as a single-precision float.
                omodel.HTaxRate = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HTaxRate"]);
                omodel.HCountry = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCountry"]);
                omodel.HCorMan = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCorMan"]);
                omodel.HEnglishName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
                omodel.HEnglishAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishAddress"]);
                omodel.HCurID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HSSID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HAreaID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HAreaID"]);
                omodel.HCusStatus = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCusStatus"]);
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);

                // The credit date fields are read as long integers, not as DateTime values.
                omodel.HCreditDate = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCreditDate"]);
                omodel.HCreditRatingDate = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCreditRatingDate"]);
                omodel.HMaxCreditRatingDate = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaxCreditRatingDate"]);
                omodel.HMonthUseQty = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HMonthUseQty"]);
                omodel.HForecastCreditRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HForecastCreditRating"]);
                omodel.HCreditLevelID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCreditLevelID"]);
                omodel.HCountAccrualRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HCountAccrualRating"]);
                omodel.HSubsidyAccrualRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HSubsidyAccrualRating"]);
                omodel.HCreditRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HCreditRating"]);
                omodel.HMaxCreditRating = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HMaxCreditRating"]);
                omodel.HCusTypeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCusTypeID"]);

                // The method reaches true only after every column has been read. A column missing
                // from the result makes the DataRow indexer throw, and that exception propagates
                // to the caller.
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Doubles every single quote so the text stays inside its SQL literal, for example a'b
        /// becomes a''b. A null value is returned unchanged.
        /// </summary>
        private static string SqlEscape(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
    }
}
