/*
 * Loads equipment records by querying the h_v_K3_EquipFile view rather than a table, and puts the
 * result in the public omodel field. Lookups by id or number return false on an empty result and
 * otherwise call GetInfo on the first row. The list query keeps rows with HStopflag 0 and orders
 * them by HNumber.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Model;
using Pub_Class;
using SQLHelper;
using DBUtility;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// 设备 查询类
    /// </summary>
    public class ClsK3_EquipFile_View : ClsGy_Base_View
    {
        #region 构造函数
        public ClsK3_EquipFile_Model omodel = new ClsK3_EquipFile_Model();
        public ClsK3_EquipFile_View()
        {
            //初始化属性
            MvarReportTitle = "设备设置";
            // Because the lookups use MvarItemKey, both of them read from this view.
            MvarItemKey = "h_v_K3_EquipFile";
            SQLName = "Select HItemID,HNumber 设备代码,HName 设备 from h_v_K3_EquipFile where HStopflag=0 Order by HNumber ";
        }
        ClsCN oCn = new ClsCN();

        public void Dispose()
        {
            // Only suppresses finalization; the ClsCN connection is not released.
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SafeSql(string sValue)
        {
            // Single quotes are doubled, e.g. a'b becomes a''b, so the value stays inside its
            // quoted literal; null stays null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region 取数方法
        /// <summary>
        /// 根据ID取设备明细
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // Errors from the call are reported through the shared ClsPub.sExeReturnInfo.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) { return false; }
                return GetInfo(DS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 根据编码取设备明细
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SafeSql(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No row returns false, and the existing omodel is left unchanged.
                if (DS.Tables[0].Rows.Count == 0) { return false; }
                return GetInfo(DS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 明细取数
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsK3_EquipFile_Model();
                // Convert.ToInt64 throws on DBNull, so a null HItemID fails the whole load.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // DBNull.ToString() returns an empty string, so a null text column becomes ""
                // after Trim.
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Only HStopflag goes through a ClsPub helper; the other fields use direct
                // conversion.
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                return true;
            }
            catch (Exception ex)
            { throw ex; }
        }
        #endregion



    }

}
