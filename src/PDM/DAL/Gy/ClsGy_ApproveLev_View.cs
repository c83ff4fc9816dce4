/*
 * Looks up rows of the Gy_ApproveLev table and loads the match into one model object. The
 * constructor sets the table key and the list query, which shows only rows with HStopflag=0 in
 * HItemID order. GetInfoByID and GetInfoByNumber each select every column of the table named by
 * MvarItemKey. They return false when nothing matches, and otherwise pass the DataSet to GetInfo.
 * GetInfo replaces omodel with a new instance filled from the first row, so callers read the
 * result from omodel after a true return.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;

namespace DAL
{
    public class ClsGy_ApproveLev_View : ClsGy_Base_View
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_ApproveLev_Model omodel = new Model.ClsGy_ApproveLev_Model();
        public ClsGy_ApproveLev_View()
        {
            MvarReportTitle = "满意度";
            MvarItemKey = "Gy_ApproveLev";
            // Stopped rows are left out of this list only; the ID and number lookups below do not
            // filter on HStopflag, so a stopped record can still be loaded through them.
            SQLName = "Select HItemID,HNumber 满意度代码,HName 满意度 from Gy_ApproveLev where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // sItemID is a long, so the text built into the literal holds only digits and an
                // optional minus sign.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (System.Exception er)
            {
                throw er;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is searched as an empty string, and single quotes are doubled so
                // that a number like A'1 becomes the literal 'A''1'.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (System.Exception er)
            {
                throw er;
            }
        }
        public override bool GetInfo(DataSet Ds)  //获得Model
        {
            try
            {
                // A fresh model keeps fields from an earlier lookup from carrying over. Only row 0
                // is read, so if several rows share a number, the first one returned wins.
                omodel = new Model.ClsGy_ApproveLev_Model();
                ((ClsGy_Base_Model)omodel).HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                ((ClsGy_Base_Model)omodel).HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                ((ClsGy_Base_Model)omodel).HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                ((ClsGy_Base_Model)omodel).HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                ((ClsGy_Base_Model)omodel).HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                ((ClsGy_Base_Model)omodel).HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                ((ClsGy_Base_Model)omodel).HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                ((ClsGy_Base_Model)omodel).HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                ((ClsGy_Base_Model)omodel).HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                ((ClsGy_Base_Model)omodel).HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // Every column named here must exist in the selected table; otherwise the DataRow
                // indexer throws and the exception is rethrown to the caller.
                omodel.HEnglishName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
                return true;
            }
            catch (System.Exception er)
            {
                throw er;
            }

        }
    }
}
