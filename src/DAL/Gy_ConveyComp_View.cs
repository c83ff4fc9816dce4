/*
 * Reads transport company (运输公司) settings from Gy_ConveyComp. SQLName gives the list query for the
 * base view. GetInfoByID and GetInfoByNumber fetch the matching rows and hand them to GetInfo,
 * which copies the first row into a fresh omodel. Callers read the result from omodel after a true
 * return.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
	public class ClsGy_ConveyComp_View:ClsGy_Base_View
	{
		private  SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_ConveyComp_Model omodel = new ClsGy_ConveyComp_Model();
		public ClsGy_ConveyComp_View()
		{
			MvarReportTitle="运输公司设置";
			MvarItemKey="Gy_ConveyComp";
			// The list shows only active rows (HStopflag=0), ordered by HItemID. Its columns carry
			// Chinese display aliases, with HItemID left unaliased.
			SQLName="Select HItemID,HNumber 运输公司代码,HName 运输公司 from Gy_ConveyComp where HStopflag=0 Order by HItemID ";

        }


        #region IDisposable 成员

        /// <summary>
        /// 显示业务类释放有关内存
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization; no resources are released here.
            GC.SuppressFinalize(this);
        }

        #endregion

        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The numeric ID is compared as a quoted literal in the WHERE clause.
                DataSet rsTmp = oCn.RunProcReturn("Select * from " + MvarItemKey + "" +
                    " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                // When no row matches, the method returns false and omodel keeps the values from
                // any earlier lookup.
                if (rsTmp.Tables[0].Rows.Count == 0) return false;
                return GetInfo(rsTmp);
            }
            catch (Exception er)
            {
                throw (er);
            }
        }


        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet rsTmp = oCn.RunProcReturn("Select * from " + MvarItemKey + "" +
                    " Where HNumber='" + EscapeQuote(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (rsTmp.Tables[0].Rows.Count == 0) return false;
                return GetInfo(rsTmp);
            }
            catch (Exception er)
            {
                throw (er);
            }
        }



        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created so no field from a previous lookup carries over. Only the
                // first row of the first table is read.
                omodel = new ClsGy_ConveyComp_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                // The flag columns are converted with isBool, and the IDs and the level with
                // isLong.
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception er)
            {
                throw (er);
            }
        }

        /// <summary>
        /// Doubles single quotes so the number stays inside its quoted SQL literal; a null value
        /// gives an empty string.
        /// </summary>
        private static string EscapeQuote(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }


	}
}
