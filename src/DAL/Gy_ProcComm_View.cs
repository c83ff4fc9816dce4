/*
 * Reads records of the Gy_ProcComm table into omodel, looked up by ID or by code. GetInfoByID and
 * GetInfoByNumber run a query and return false when no row matches. Otherwise they pass the
 * DataSet to GetInfo, which builds a fresh model from the first row. SQLName supplies the list
 * query for active rows.
 */
using System;
using Pub_Class;
using Model;
using System.Data;

namespace DAL
{
    public class ClsGy_ProcComm_View : DBUtility.ClsGy_Base_View
    {
        public ClsGy_ProcComm_Model omodel = new ClsGy_ProcComm_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_ProcComm_View()
        {
            MvarReportTitle ="委外工序设置";
            MvarItemKey = "Gy_ProcComm";
            // Lists only rows with HStopflag=0, ordered by HItemID, with HNumber and HName renamed
            // to Chinese captions.
            SQLName = "Select HItemID,HNumber 委外工序代码,HName 委外工序 from Gy_ProcComm where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Only suppresses finalization; the connection is left as it is.
        /// </summary>
        public void Dispose()
        { GC.SuppressFinalize(this); }

        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region--GetInfoByID 按ID查询
        public override bool GetInfoByID(Int64 sItemID)
        {

            try
            {
                DataSet oDs;
                // The ID is written inside quotes in the WHERE clause. When no row comes back,
                // false is returned and omodel keeps its previous contents.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion ---GetInfoByID


        #region --GetInfoByNumber--按编码查询
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet oDs;
                // Matches the code exactly after quote escaping, with no HStopflag filter, so
                // stopped records are found too.
                oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion   --GetInfoByNumber

        #region --  GetInfo --读取基础资料信息
        /// <summary>
        /// Expects at least one row in the first table and reads only Rows[0]; the by-ID and
        /// by-code methods check the count before calling it.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model on each call, so values from an earlier read never carry over into
                // this one.
                omodel = new ClsGy_ProcComm_Model();
                //读取当记表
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
                // HSNo is read as well, so a result without that column makes the DataRow indexer
                // throw.
                omodel.HSNo=ClsPub.isLong(Ds.Tables[0].Rows[0]["HSNo"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion   --GetInfo
    }
}
