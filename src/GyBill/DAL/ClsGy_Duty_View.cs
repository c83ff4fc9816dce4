/*
 * Reads job duty records from Gy_Duty into omodel for display and lookup. GetInfoByID and
 * GetInfoByNumber query the table and return false when no row matches. Otherwise they hand the
 * DataSet to GetInfo, which copies the first row's columns into a freshly created model. SQLName
 * holds the list query for active duties.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public  class ClsGy_Duty_View:DBUtility.ClsGy_Base_View
    {   
        #region private param
        public Model.ClsGy_Duty_Model omodel = new Model.ClsGy_Duty_Model();
        ClsCN oCn = new ClsCN();
        #endregion

        public ClsGy_Duty_View()
        {
            // Only this view sets ViewNameForWeb; ClsGy_ProdType_View leaves it unset.
            ViewNameForWeb = "h_v_Gy_Duty_ForWeb";
            MvarReportTitle = "职务设置";
            MvarItemKey = "Gy_Duty";
            // Lists only active duties (HStopflag=0) in HItemID order, with the number and name
            // columns given display aliases.
            SQLName = "Select HItemID,HNumber 职务代码,HName 职务 from Gy_Duty where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {  
            // Releases nothing itself; oCn stays as it is and only finalization is suppressed.
            GC.SuppressFinalize(this);
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is compared as a quoted string literal, so a missing id simply gives zero
                // rows and a false result.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0)
                { return false; }


                return GetInfo(Ds);
            }
            catch (Exception Err)
            {


                throw Err;
            }

        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0)
                { return false; }


                return GetInfo(Ds);
            }
            catch (Exception Err)
            {


                throw Err;
            }

        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {

                // A new model replaces omodel on every call, so code still holding the old
                // instance keeps the earlier values. Only row 0 is read, even if the query
                // returned several.
                omodel = new Model.ClsGy_Duty_Model();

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
                // HUserGroupID is read here in addition to the shared fields; a DataSet without
                // that column makes the row lookup throw.
                omodel.HUserGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUserGroupID"]);


                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

    }
}
