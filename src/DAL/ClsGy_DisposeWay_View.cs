/*
 * Reads entries of the Gy_DisposeWay table into the public omodel for lookups by id or by number.
 * Both lookups query the table, return false when nothing matches, and otherwise hand the DataSet
 * to GetInfo. GetInfo copies the first row into a new model. SQLName holds the list query, which
 * returns active rows with display-header column aliases.
 */
using System;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using SQLHelper;
using System.Data;
using System.Data.SqlClient;
using Model;

namespace DAL
{
    public class ClsGy_DisposeWay_View : ClsGy_Base_View
    {
        public ClsGy_DisposeWay_Model omodel = new ClsGy_DisposeWay_Model();
        ClsCN oCn = new ClsCN();

        public ClsGy_DisposeWay_View()
        {
            MvarReportTitle = "处理方案";
            MvarItemKey = "Gy_DisposeWay";
            // Only rows with HStopflag=0 are listed, ordered by id; the Chinese aliases serve as
            // column headers.
            SQLName = "Select HItemID,HNumber 处理方案代码,HName 处理方案 from Gy_DisposeWay where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Doubles single quotes for a quoted SQL literal; null becomes the empty string.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// Only suppresses finalization; no resources are released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is written as a quoted literal, which SQL Server converts when comparing
                // it with HItemID.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey,ref  ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                return this.GetInfo(oDs);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Unlike SQLName, this lookup has no HStopflag filter, so stopped entries are
                // found too.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;
                return this.GetInfo(oDs);
            }
            catch(System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads only row 0, so if several rows match, the first one returned wins; omodel is
        /// replaced with a new object, so callers holding the old reference keep the old values.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_DisposeWay_Model();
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
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
