/*
 * Loads one row of Gy_Group into omodel. GetInfoByID and GetInfoByNumber each run a single select
 * and return false when it finds no rows. Otherwise they pass the DataSet to GetInfo, which copies
 * the first row's columns into a new model and returns true. SQLName holds a list query of
 * non-stopped groups ordered by HItemID, with display aliases for the code and name columns. Any
 * exception is rethrown to the caller.
 */
using System;
using System.Linq;
using System.Data;

namespace DAL
{
	/// <summary>
	/// 班组设置
	/// </summary>
	public class ClsGy_Group_View : DBUtility.ClsGy_Base_View
	{
		public ClsGy_Group_View()
		{
            MvarReportTitle = "班组设置";
			MvarItemKey = "Gy_Group";
            SQLName = "Select HItemID,HNumber 班组代码,HName 班组 " +
                " from Gy_Group where HStopflag=0 Order by HItemID ";
		}
		public Model.ClsGy_Group_Model omodel=new Model.ClsGy_Group_Model();
		SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
        #region IDisposable 成员

        /// <summary>
        /// Releases nothing; it only tells the garbage collector to skip finalization for this
        /// object.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion

        private static string SqlText(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // sItemID is a long, so it goes into the query without escaping.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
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
                // If several rows share this number, GetInfo reads only the first one.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(System.Data.DataSet DS)
        {
            try
            {
                // A new model is built on each call, so no value from an earlier load carries
                // over.
                omodel = new Model.ClsGy_Group_Model();
                // Convert.ToInt64 throws on DBNull, so HItemID, HParentID, HLevel, HEmpQty,
                // HDeptID and HProcID must be non-null in the row.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // ToString turns a DBNull text column into an empty string before trimming.
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();

                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);

                // These direct Boolean casts need non-null bit values. A DBNull here throws
                // InvalidCastException.
                omodel.HEndFlag = (Boolean)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (Boolean)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HEmpQty = Convert.ToInt64(DS.Tables[0].Rows[0]["HEmpQty"]);
                omodel.HDeptID = Convert.ToInt64(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HProcID = Convert.ToInt64(DS.Tables[0].Rows[0]["HProcID"]);
                omodel.HDeptNumber = DS.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

	}
}
