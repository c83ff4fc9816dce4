/*
 * Reads one customer-source record from the Gy_CusFrom table by HItemID or by HNumber and fills
 * omodel through GetInfo, returning false when no row matches. SQLName lists entries with
 * HStopflag 0, ordered by HItemID rather than by code. Besides code and name, the record carries
 * parent, level and end-flag fields.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;


namespace DAL
{
    /// <summary>
    /// 单据界面数据初始化 ClsGy_CusFrom_View
    /// </summary>
    public class ClsGy_CusFrom_View:ClsGy_Base_View
    {
        public Model.ClsGy_CusFrom_Model omodel = new Model.ClsGy_CusFrom_Model();
        /// <summary>
        /// The connection shared by both lookup methods.
        /// </summary>
        ClsCN oCn = new ClsCN();

        #region 方法
        /// <summary>
        /// 初始化基础数据档案
        /// </summary>
        public ClsGy_CusFrom_View()
        {
            MvarReportTitle = "客户来源";
            MvarItemKey = "Gy_CusFrom";
            SQLName = @"Select HItemID,HNumber 客户代码,HName 客户 from Gy_CusFrom where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only tells the runtime to skip finalization; it closes nothing.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 按ID读取数据
        /// </summary>
        /// <param name="sItemID">项目编码</param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The long ID is quoted in the SQL text; for example, 7 becomes HItemID='7'.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'",MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;

                return GetInfo(DS);
            }
            catch (System.Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// 按编码读书数据
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                // A null code searches for the empty string, and a single quote in the code is
                // doubled so it stays inside the literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'",MvarItemKey, ref ClsPub.sExeReturnInfo);
                // When no row is found the method returns false, and omodel keeps its previous
                // contents.
                if (DS.Tables[0].Rows.Count == 0) return false;

                return GetInfo(DS);
            }
            catch (System.Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// 赋数据值
        /// </summary>
        /// <param name="DS">数据集</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // The model is replaced on every call and then filled from row 0 only; any further
                // matching rows are ignored.
                omodel = new ClsGy_CusFrom_Model();
                // Every column goes through a ClsPub converter rather than a direct ToString or
                // Convert call.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                // HParentID, HLevel and HEndFlag are copied as stored, with no check that the
                // parent exists.
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (System.Exception err)
            {
                throw err;
            }
        }

        #endregion
    }
}
