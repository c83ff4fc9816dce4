/*
 * Loads one supplier record from the view h_v_Gy_Supplier_UserList into omodel, looked up either
 * by internal id (hcusid) or by supplier code (hcusnumber). The constructor fills the inherited
 * fields that name the view and hold the list and picker queries. Both lookups run a filtered
 * select, return false when no row comes back, and otherwise hand the DataSet to GetInfo, which
 * builds a fresh model from the first row. A caller must run a lookup that returns true before
 * reading omodel.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 供应商扩属性      
    /// </summary>
    public class ClsGy_Supplier_Extend_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the supplier from the last successful GetInfo call; each call replaces it with a
        /// new instance.
        /// </summary>
        public ClsGy_Supplier_Extend_Model omodel = new ClsGy_Supplier_Extend_Model();
        private ClsCNK3 oCn = new ClsCNK3();
        public ClsGy_Supplier_Extend_View()
        {
            MvarReportTitle = "供应商扩展设置";
            MvarItemKey = "h_v_Gy_Supplier_UserList";
            // The picker query lists only rows with HStopflag=0, aliases hcusid as HItemID and
            // sorts by supplier code.
            SQLName = "Select hcusid HItemID,hcusnumber 供应商代码,hcusname 供应商 from h_v_Gy_Supplier_UserList where HStopflag=0 Order by hcusnumber ";
            // Unfiltered select over every column of the view named in MvarItemKey.
            SQLList = "Select * from " + MvarItemKey + " ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is placed inside quotes in the filter; no match gives false rather than
                // an exception.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where hcusid='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(DS);
                }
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
                // A null code is treated as empty, and single quotes are doubled, so a code of A'1
                // is sent as 'A''1'.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where hcusnumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(DS);
                }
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
                // A new model is built so no field from an earlier lookup survives into this one.
                omodel = new ClsGy_Supplier_Extend_Model();
                // Only row 0 is read, and any further matching rows are ignored; a DBNull hcusid
                // makes Convert.ToInt64 throw, and the exception reaches the caller.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["hcusid"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["hcusnumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["hcusname"].ToString().Trim();
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                // The user id comes from the FuserID column, passed through ClsPub.isStrNull
                // rather than trimmed like the other strings.
                omodel.HUserID = ClsPub.isStrNull(DS.Tables[0].Rows[0]["FuserID"]);
                omodel.HPassWord = DS.Tables[0].Rows[0]["hpassword"].ToString().Trim();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
