/*
 * Loads one warehouse record into the public omodel field from h_v_K3_Warehouse, which the list
 * queries read as if it were a table. The constructor sets the report title, the source name,
 * SQLName (active rows ordered by HNumber rather than by ID), and SQLList, which selects all
 * columns from the same source. Lookups by HItemID or HNumber query through oCn and return false
 * when nothing matches. Otherwise GetInfo copies the first row, mostly through direct conversions
 * and trimming instead of the shared helpers.
 */
using System;
using System.Data;

namespace DAL
{
    public class ClsK3_Warehouse_View : DBUtility.ClsGy_Base_View
    {
        public Model.ClsK3_Warehouse_Model omodel = new Model.ClsK3_Warehouse_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsK3_Warehouse_View()
        {
            this.MvarReportTitle = "仓库设置";
            this.MvarItemKey = "h_v_K3_Warehouse";
            this.SQLName = "Select HItemID,HNumber 仓库代码,HName 仓库 from h_v_K3_Warehouse where HStopflag=0 Order by HNumber ";
            // Built from MvarItemKey, so this assignment must stay after the line that sets the
            // key.
            this.SQLList = "Select * from " + MvarItemKey + " ";
        }

        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #region 成员方法
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // For ID 3 the query reads Where HItemID='3'. The row check keeps GetInfo from
                // reading Rows[0] of an empty table.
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
                // The number is escaped by SqlStr. Only the first of several matching rows is
                // used.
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

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new Model.ClsK3_Warehouse_Model();
                // Convert.ToInt64 throws on a DBNull value, so a row with a null HItemID fails
                // here and the exception is rethrown.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // ToString on DBNull yields an empty string, so null text columns become "". Trim
                // removes padding, for example "W01  " becomes "W01".
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                 omodel.HStopflag = Pub_Class.ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HProcID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HProcID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HhgNumber = DS.Tables[0].Rows[0]["HhgNumber"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Doubles single quotes, so W'1 is sent as 'W''1'. A null input is returned as null.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #endregion

    }
}
