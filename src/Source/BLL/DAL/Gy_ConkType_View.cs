/*
 * Loads fault category records from the Gy_ConkType table into a single model object. The
 * constructor fixes the table key and a list query over non-stopped rows. GetInfoByID and
 * GetInfoByNumber each run a lookup and return false when nothing comes back. Otherwise they hand
 * the result set to GetInfo, which copies the first row into omodel.
 */
using System;
using System.Data;
using Model;
using DBUtility;//Please add references
namespace DAL
{
    /// <summary>
    /// 故障类别设置
    /// </summary>
    public class ClsGy_ConkType_View : ClsGy_Base_View
	{
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Replaced with a fresh instance on every GetInfo call, so references taken earlier keep
        /// the old values.
        /// </summary>
        public ClsGy_ConkType_Model omodel = new ClsGy_ConkType_Model();

        public ClsGy_ConkType_View()
        {
            MvarReportTitle = "故障类别设置";
            MvarItemKey = "Gy_ConkType";
            // Lists only rows with HStopflag=0, with Chinese column captions, ordered by HItemID.
            SQLName = "Select HItemID,HNumber 故障类别代码,HName 故障类别 from Gy_ConkType where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; no fields are released here.
            GC.SuppressFinalize(this);

        }
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                DataSet MyData = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (MyData.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                return GetInfo(MyData);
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
                // Single quotes are doubled so the number stays inside the SQL literal; a null
                // number concatenates as empty and searches for HNumber=''.
                DataSet MyData = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (MyData.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                return GetInfo(MyData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Only the first row is read, so callers must make sure the table has rows; if
                // several rows match, the rest are ignored.
                omodel = new ClsGy_ConkType_Model();

                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
