/*
 * Reads measurement unit groups from the h_v_K3_UnitGroup view by ID or by number and fills omodel
 * from the first matching row. GetInfoByID and GetInfoByNumber return false when no row matches
 * and otherwise delegate to GetInfo. SQLName lists the active groups ordered by number.
 */
using System;
using Pub_Class;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// 计量单位组表
    /// </summary>
    public class ClsK3_UnitGroup_View : ClsGy_Base_View
    {
        public ClsK3_UnitGroup_Model omodel = new ClsK3_UnitGroup_Model();

        private ClsCN oCn = new ClsCN();

        public ClsK3_UnitGroup_View()
        {
            MvarReportTitle = "计量单位组设置";
            MvarItemKey = "h_v_K3_UnitGroup";
            SQLName = "Select HItemID,HNumber 计量单位组代码,HName 计量单位组 from h_v_K3_UnitGroup where HStopflag=0 Order by HNumber ";
        }

        public void Dispose()
        {
            // Only suppresses finalization of this object; nothing else is released.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Escapes single quotes and treats null as empty text, so A'B becomes A''B.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return (sValue == null ? "" : sValue).Replace("'", "''");
        }

        /// <summary>
        /// 按ID获取基本信息
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No match leaves the previously loaded omodel in place.
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // Starts from a fresh model so fields from an earlier group are not carried over.
                omodel = new ClsK3_UnitGroup_Model();

                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                // HStopflag goes through isBool, while HItemID and HUnitID use Convert.ToInt64,
                // which throws on a DBNull value, so a row with an empty unit ID fails here and
                // the exception is rethrown.
                omodel.HStopflag = Pub_Class.ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                omodel.HhgNumber = DS.Tables[0].Rows[0]["HhgNumber"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HUnitID = Convert.ToInt64(DS.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitName = DS.Tables[0].Rows[0]["HUnitName"].ToString().Trim();

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
