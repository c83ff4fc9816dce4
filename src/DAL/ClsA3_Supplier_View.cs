/*
 * Loads one supplier record from the h_v_A3_Supplier view into omodel, by internal ID or by
 * number. Both lookups return false when the query yields no rows, and otherwise pass the DataSet
 * to GetInfo, which rebuilds omodel from its first row.
 */
using System;
using System.Data;

using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{
    public class ClsA3_Supplier_View : ClsGy_Base_View        
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsA3_Supplier_Model omodel = new ClsA3_Supplier_Model();

        public ClsA3_Supplier_View()
        {
            MvarReportTitle = "供应商设置";
            MvarItemKey = "h_v_A3_Supplier";
            // Left empty, so this view supplies no list query.
            SQLName = "";
        }

        /// <summary>
        /// Releases nothing itself; it only tells the garbage collector to skip finalization for
        /// this instance.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }


        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet ds;
                // The long ID is written inside quotes, so 7 becomes Where HItemID='7'.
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
                // Single quotes are doubled, so A'1 is sent as 'A''1'. A null number is searched
                // as the empty string.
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
        /// Only row 0 of table 0 is read, and it must exist. Unlike the material view, no HModel
        /// column is read here. A new omodel is built on each call.
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new Model.ClsA3_Supplier_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                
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
