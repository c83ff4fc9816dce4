/*
 * Loads one material record from the h_v_A3_Material view into omodel, looked up by internal ID or
 * by number, and supplies a list query of active materials. Both lookups run one query, return
 * false when no row comes back, and otherwise pass the DataSet to GetInfo, which rebuilds omodel
 * from the first row.
 */
using System;
using System.Data;

using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{
    public class ClsA3_Material_View : ClsGy_Base_View        
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// GetInfo replaces this with a new instance on every successful load, so a reference taken
        /// before a lookup still points at the old values.
        /// </summary>
        public Model.ClsA3_Material_Model omodel = new ClsA3_Material_Model();

        public ClsA3_Material_View()
        {
            MvarReportTitle = "物料设置";
            MvarItemKey = "h_v_A3_Material";
            // The list query shows only rows with HStopflag=0, sorted by HNumber, and gives the
            // number, name and model columns display aliases.
            SQLName = "Select HItemID,HNumber 物料代码,HName 物料,HModel 规格型号 from h_v_A3_Material where HStopflag=0 Order by HNumber ";
        }

        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }


        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet ds;
                // sItemID is a long written inside quotes, so ID 42 becomes Where HItemID='42'.
                // The view name comes from MvarItemKey.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(ds);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet ds;
                // Single quotes are doubled before embedding, so a number A'1 is sent as 'A''1'. A
                // null number searches for the empty string.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(ds);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads only row 0 of table 0, which must exist. Convert.ToInt64 throws if HItemID is
        /// DBNull, and the text columns are trimmed.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new Model.ClsA3_Material_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HModel = DS.Tables[0].Rows[0]["HModel"].ToString().Trim();  
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
