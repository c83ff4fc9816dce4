/*
 * Loads one dormitory record from table Gy_Dorm into the public omodel field by HItemID or
 * HNumber. The constructor supplies the report title, the table key used to build each query, and
 * SQLName, which lists rows with HStopflag=0 ordered by HItemID. GetInfoByID and GetInfoByNumber
 * select matching rows through oCn and return false when there are none. Otherwise GetInfo maps
 * the first row, including the HQty count, into a newly created model.
 */
using System;
using System.Data;

namespace DAL
{
    public class ClsGy_Dorm_View : DBUtility.ClsGy_Base_View
    {
        public Model.ClsGy_Dorm_Model omodel = new Model.ClsGy_Dorm_Model();
        /// <summary>
        /// Per-instance query helper. Its calls report into the shared static
        /// Pub_Class.ClsPub.sExeReturnInfo.
        /// </summary>
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_Dorm_View()
        {
            this.MvarReportTitle = "宿舍设置";
            this.MvarItemKey = "Gy_Dorm";
            this.SQLName = "Select HItemID,HNumber 宿舍代码,HName 宿舍 from Gy_Dorm where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// This only calls GC.SuppressFinalize. No resource is freed.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #region 成员方法
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The long ID is concatenated inside quotes: ID 15 gives HItemID='15'. An empty
                // result returns false before GetInfo touches Rows[0].
                DataSet iDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (iDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(iDs);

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
                // SqlStr escapes quotes in the number first. With several matching rows, only the
                // first is used by GetInfo.
                DataSet iDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (iDs.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(iDs);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model per call means a caller's earlier reference is left holding the
                // old record.
                omodel = new Model.ClsGy_Dorm_Model();
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // HQty is read with the same isLong helper used for the ID, level and parent
                // columns.
                omodel.HQty = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HQty"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Every ' becomes '', so 3'A is sent as '3''A'. Null is passed through as null.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #endregion

    }
}
