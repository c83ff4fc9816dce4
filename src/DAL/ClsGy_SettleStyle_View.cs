/*
 * Loads one row of Gy_SettleStyle into omodel. GetInfoByID and GetInfoByNumber each run a single
 * select by ID or by escaped number and return false on an empty result. Otherwise they pass the
 * DataSet to GetInfo, which builds a new model from the first row. GetInfo reads every column
 * through the ClsPub helpers isLong, isStrNull and isBool instead of direct casts. SQLName lists
 * non-stopped rows ordered by HItemID, and exceptions are rethrown.
 */
using System;
using System.Linq;
using System.Data;

namespace DAL
{
	/// <summary>
	/// 结算方式设置
	/// </summary>
	public class ClsGy_SettleStyle_View:DBUtility.ClsGy_Base_View
	{
		public ClsGy_SettleStyle_View()
		{
			ViewNameForWeb = "h_v_Gy_SettleStyle_ForWeb";
			MvarReportTitle = "结算方式设置";
			MvarItemKey = "Gy_SettleStyle";

            SQLName = "Select HItemID,HNumber 结算方式代码,HName 结算方式 " +
                " from Gy_SettleStyle where HStopflag=0 Order by HItemID ";
		}
		public Model.ClsGy_SettleStyle_Model omodel=new Model.ClsGy_SettleStyle_Model();
		SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
        #region IDisposable 成员

        /// <summary>
        /// Releases nothing; it only tells the garbage collector to skip finalization.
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

        public override bool GetInfoByID (long sItemID)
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

        public override bool GetInfoByNumber (string sNumber)
        {
            try
            {
                // When several rows share the number, only the first is read.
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

        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                // A new model is built on each call, so no value from an earlier load carries
                // over.
                omodel = new Model.ClsGy_SettleStyle_Model();
				omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber = Pub_Class.ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName = Pub_Class.ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber = Pub_Class.ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark = Pub_Class.ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HRemark"]);
			    omodel.HHelpCode = Pub_Class.ClsPub.isStrNull( Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

	}
}
