/*
 * Looks up measurement units through the h_v_IF_Unit view and fills omodel with ID, number and
 * name only. Each lookup returns false when its SELECT finds no rows. Otherwise GetInfo reads the
 * first row into a new model.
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
    /// ClsIF_Unit_View
    /// </summary>
    public class ClsIF_Unit_View : ClsGy_Base_View
    {
        public ClsGy_Unit_Model omodel = new ClsGy_Unit_Model();
        private ClsCN oCn = new ClsCN();
        #region 构造、释放

        /// <summary>
        /// ClsIF_Unit_View
        /// </summary>
        public ClsIF_Unit_View()
        {
            MvarReportTitle = "计量单位设置";
            // MvarItemKey names the view, and the lookups and the list query both use it.
            MvarItemKey = "h_v_IF_Unit";
            // Concatenated after MvarItemKey is assigned, so the list shows units from the view
            // with HStopflag 0, ordered by HItemID.
            SQLName = "Select HItemID,HNumber 计量单位代码,HName 计量单位 from " + MvarItemKey + " where HStopflag=0 Order by HItemID ";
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

                // The ID is compared as a quoted literal. The row check below keeps GetInfo from
                // indexing an empty table.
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

                // A null number becomes empty, and quotes are doubled so the value cannot end the
                // literal early.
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
                // Other fields of this model keep the defaults of a new instance because GetInfo
                // sets only three fields.
                omodel = new ClsGy_Unit_Model();

                // A DBNull ID makes Convert.ToInt64 throw, and the error is rethrown. The text
                // columns become empty strings when null and are trimmed.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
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
