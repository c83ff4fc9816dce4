/*
 * Looks up cost objects through the h_v_K3_cbCostObj view into omodel, reading ID, number, name
 * and stop flag. The list query is held in separate SQLName, SQLWhere and SQLOrder parts instead
 * of one string. GetInfoByID and GetInfoByNumber return false on an empty result. Otherwise
 * GetInfo fills a new model from the first row.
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
    /// ClsK3_cbCostObj_View
    /// </summary>
    public class ClsK3_cbCostObj_View : ClsGy_Base_View
    {
        public ClsK3_cbCostObj_Model omodel = new ClsK3_cbCostObj_Model();
        private ClsCN oCn = new ClsCN();
        #region 构造、释放

        /// <summary>
        /// ClsK3_cbCostObj_View
        /// </summary>
        public ClsK3_cbCostObj_View()
        {
            MvarReportTitle = "成本对象设置";
            MvarItemKey = "h_v_K3_cbCostObj";
            // Has no WHERE or ORDER BY of its own. The stop filter and the sort by HNumber are
            // kept in the two fields below.
            SQLName = "Select HItemID,HNumber 成本对象代码,HName 成本对象 from " + this.MvarItemKey + "  ";
            SQLWhere = " where HStopflag=0 ";
            SQLOrder = " Order by HNumber ";
            // Selects all columns of the view with no filter, so stopped cost objects are
            // included.
            SQLList = "Select * from " + MvarItemKey + " ";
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

                // The ID is quoted in the WHERE clause, and stopped rows are not excluded.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // GetInfo reads Rows[0], so returning false on zero rows is what prevents an index
                // error.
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

                // A null number becomes empty, and each single quote is doubled so the value stays
                // inside the literal.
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

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsK3_cbCostObj_Model();

                // Convert.ToInt64 throws on a DBNull ID, and the catch rethrows it. The text
                // fields become empty strings when null and are trimmed.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Unlike the IF views, this also loads the stop flag, so a caller can tell when a
                // lookup has returned a stopped cost object.
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);

                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion
    }
}
