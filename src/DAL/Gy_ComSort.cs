/*
 * Loads one Gy_ComSort row at a time into the public omodel field for a list-and-lookup view. The
 * constructor sets the table key, the title and a list query. GetInfoByID and GetInfoByNumber
 * query the table named by MvarItemKey and return false when no row matches; otherwise they pass
 * the DataSet to GetInfo, which copies the first row into a new model. Callers read the record
 * from omodel after a true return, and any exception is rethrown to them.
 */
using System;
using DBUtility;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsGy_ComSort_View : ClsGy_Base_View 
    {
        /// <summary>
        /// Replaced, not updated, by each successful GetInfo call, so a lookup that returns false
        /// leaves the previous record here unchanged.
        /// </summary>
        public Model.ClsGy_ComSort_Model omodel =new Model.ClsGy_ComSort_Model();
        private SQLHelper.ClsCN oCn=new ClsCN();
        public ClsGy_ComSort_View()
        {
            MvarReportTitle = "公司类别设置";
		    MvarItemKey="Gy_ComSort";
            // The list shows only rows with HStopflag=0, ordered by HItemID, with the code and
            // name columns given aliases.
            SQLName = "Select HItemID,HNumber 公司类别代码,HName 公司类别 from Gy_ComSort where HStopflag=0 Order by HItemID ";
        }
	    public   void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {

                DataSet Ds = oCn.RunProcReturn("Select * from " +  MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
            
                // Single quotes are doubled so a code like it's is matched as written. A null
                // sNumber concatenates as an empty string and so matches HNumber=''.
                DataSet Ds = oCn.RunProcReturn("Select * from " +  MvarItemKey + " Where HNumber='" + (sNumber == null ? sNumber : sNumber.Replace("'", "''")) + "'", MvarItemKey,ref ClsPub.sExeReturnInfo);
            
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Only Rows[0] is read, so this must be called with a non-empty first table, as
                // both lookup methods ensure.
                omodel = new Model.ClsGy_ComSort_Model();
                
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
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }

        }

    }
}
