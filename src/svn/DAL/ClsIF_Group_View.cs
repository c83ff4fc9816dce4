/*
 * Looks up a work group in the h_v_IF_Group view by ID or number and loads the first matching row
 * into omodel. Both lookups return false on an empty result and otherwise delegate to GetInfo.
 * GetInfo fills only HItemID, HNumber and HName on a new ClsGy_Group_Model. SQLName lists rows
 * with HStopflag=0 ordered by HItemID.
 */
using System;
using SQLHelper;
using DBUtility;

namespace DAL
{
   public class ClsIF_Group_View : ClsGy_Base_View
    {
       /// <summary>
       /// Holds the last successfully loaded group. A false return from a lookup does not touch it.
       /// </summary>
       public Model.ClsGy_Group_Model omodel = new Model.ClsGy_Group_Model();

        private ClsCN oCn = new ClsCN();

       public  ClsIF_Group_View()
        {
            MvarReportTitle = "班组设置";
            MvarItemKey = "h_v_IF_Group";
            //默认的查询sql
            SQLName = "Select HItemID,HNumber 班组代码,HName 班组 from h_v_IF_Group where HStopflag=0 Order by HItemID ";
        }
        #region IDisposable 成员
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is compared as a quoted literal, for example HItemID='12'.
                System.Data.DataSet dS=oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'",MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);

                if (dS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return this.GetInfo(dS);
          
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
                // A null number is treated as empty and embedded quotes are doubled.
                System.Data.DataSet dS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);

                if (dS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return this.GetInfo(dS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(System.Data.DataSet DS)
        {
            try
            {
                omodel=new Model.ClsGy_Group_Model();
                // Convert.ToInt64 throws on a DBNull ID, which the catch rethrows.
                // ToString().Trim() turns a DBNull number or name into an empty string.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName= DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                return true;
            }
            catch (Exception ex)
            {
                 throw ex;
            }
        }
        
    }

}
