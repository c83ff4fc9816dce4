/*
 * Loads one material-category record from the h_v_K3_MaterType view into omodel, looked up either
 * by internal ID or by code. Both lookups query through oCn and pass any returned DataSet to
 * GetInfo, which copies the first row into a new model. The list query set in the constructor has
 * no stop-flag filter and sorts by code.
 */
using System;
using System.Data;
using System.Linq;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;


namespace DAL
{
    public class ClsK3_MaterType_View : ClsGy_Base_View
    {
        /// <summary>
        /// Rebuilt by each successful GetInfo. Only HItemID, HNumber and HName get filled.
        /// </summary>
        public ClsK3_MaterType_Model omodel = new ClsK3_MaterType_Model();
        ClsCN oCn = new ClsCN();
        public ClsK3_MaterType_View()
        {
            MvarReportTitle = "物料分类设置";
            MvarItemKey = "h_v_K3_MaterType";
            // Unlike the currency list, this one applies no HStopflag condition, so every row in
            // the view is listed.
            SQLName = "Select HItemID,HNumber 物料分类代码,HName 物料分类名称 from h_v_K3_MaterType  Order by HNumber ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            DataSet DS;
            try
            {
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        public override bool GetInfoByNumber(String sNumber)
        {
            DataSet DS;
            try
            {
                // A null code is sent as an empty string, and single quotes are doubled to keep
                // the literal intact.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A new model, so nothing carries over from a previous lookup. Only row 0 of the
                // result is used.
                omodel = new ClsK3_MaterType_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
