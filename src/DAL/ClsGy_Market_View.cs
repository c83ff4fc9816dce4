/*
 * Loads a single mall counter record from the Gy_Market table into omodel, and supplies the list
 * query of counters that are not stopped. GetInfoByID and GetInfoByNumber build a SELECT against
 * MvarItemKey and return false when it finds no rows. Otherwise they call GetInfo, which fills a
 * new model from the first row, including HOfficeID.
 */
using System;
using System.Data;

using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{

    /// <summary>
    /// ClsGy_Market_View
    /// </summary>
    public class ClsGy_Market_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the record from the last successful GetInfo. It is replaced only when a lookup
        /// finds a row.
        /// </summary>
        public ClsGy_Market_Model omodel = new ClsGy_Market_Model();
        private ClsCN oCn = new ClsCN();
        #region 构造、释放

        /// <summary>
        /// ClsGy_Market_View
        /// </summary>
        public ClsGy_Market_View()
        {
            MvarReportTitle = "商城专柜设置";
            MvarItemKey = "Gy_Market";
            // Shows only rows with HStopflag 0, sorted by HItemID, with code and name under
            // display captions.
            SQLName = "Select HItemID,HNumber 商城专柜代码,HName 商城专柜 from Gy_Market where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region 基本方法 GetInfoByID

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS = new DataSet();

                // The ID is placed in quotes in the WHERE clause.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // GetInfo assumes at least one row, so returning here on zero rows prevents an
                // index error.
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion

        #region 基本方法 GetInfoByNumber

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS = new DataSet();

                // A null number is searched as an empty string. Quotes inside the number are
                // doubled so the literal stays intact.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion

        #region 基本方法 GetInfo

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created first, so every field below comes from this row alone.
                omodel = new ClsGy_Market_Model();
                // Reads Rows[0] only; if the number is duplicated, the first row the database
                // returns is used.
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
                omodel.HOfficeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HOfficeID"]);
                return true;
            }
            catch (Exception ee) { throw ee; }
        }

        #endregion
    }
}
