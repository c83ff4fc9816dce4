/*
 * Looks up stock place groups through the h_v_IF_StockPlaceGroup view, not a base table, and fills
 * omodel with ID, number and name only. GetInfoByID and GetInfoByNumber return false on an empty
 * result. Otherwise they pass the DataSet to GetInfo, which reads the first row.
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
    /// ClsIF_StockPlaceGroup_View
    /// </summary>
    public class ClsIF_StockPlaceGroup_View : ClsGy_Base_View
    {
        public ClsGy_StockPlaceGroup_Model omodel = new ClsGy_StockPlaceGroup_Model();
        private ClsCN oCn = new ClsCN();
        #region 构造、释放

        /// <summary>
        /// ClsIF_StockPlaceGroup_View
        /// </summary>
        public ClsIF_StockPlaceGroup_View()
        {
            MvarReportTitle = "仓位组设置";
            // The view name becomes MvarItemKey, so both lookups and the list query read from the
            // view.
            MvarItemKey = "h_v_IF_StockPlaceGroup";
            // Built after MvarItemKey is set, so the list reads rows of the view with HStopflag 0,
            // ordered by HItemID.
            SQLName = "Select HItemID,HNumber 仓位组代码,HName 仓位组 from " + MvarItemKey + " where HStopflag=0 Order by HItemID ";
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

                // The ID is quoted in the WHERE clause. GetInfo needs a row, which the count check
                // below guarantees.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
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

                // A null number is treated as empty, and single quotes are doubled before the
                // value is placed in the literal.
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
                omodel = new ClsGy_StockPlaceGroup_Model();

                // Convert.ToInt64 throws if HItemID is DBNull, and the catch rethrows that error.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // DBNull.ToString() gives an empty string, and Trim removes any padding the view
                // returns.
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();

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
