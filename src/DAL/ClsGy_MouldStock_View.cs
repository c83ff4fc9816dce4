/*
 * Looks up one row of the Gy_MouldStock table, either by numeric HItemID or by its HNumber code,
 * and copies it into the public omodel field. Both lookups build a SELECT * statement and run it
 * through the instance's ClsCN wrapper. They return false when no row comes back and otherwise
 * pass the DataSet to GetInfo, which replaces omodel with a model filled from the first row. The
 * constructor sets the table key, the report title and SQLName, a list query of active rows with
 * aliased column headers. Callers should read omodel only after a lookup returns true.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using Pub_Class;
using Pub_Control;
namespace DAL
{
    public class ClsGy_MouldStock_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the row from the most recent successful lookup; GetInfo assigns a new object
        /// rather than updating this one.
        /// </summary>
        public Model.ClsGy_MouldStock_Model omodel = new Model.ClsGy_MouldStock_Model();
        public ClsGy_MouldStock_View()
        {
            MvarReportTitle = "仓库设置";
            MvarItemKey = "Gy_MouldStock";
            // The list shows only rows with HStopflag=0, while GetInfoByID and GetInfoByNumber
            // apply no such filter and also find stopped rows.
            SQLName = "Select HItemID,HNumber 模具仓位代码,HName 模具仓位名称 from Gy_MouldStock where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {

                // sItemID is a long, so the concatenated value contains only digits and an
                // optional sign and needs no quote escaping.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // On an empty result omodel is left unchanged, so it still holds whatever an
                // earlier lookup loaded.
                if (oDs.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDs);
            }
            catch (Exception ekk)
            {
                throw ekk;
            }

        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Single quotes in the code are doubled so they stay inside the literal; for
                // example a code of A'1 is sent as 'A''1'.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + Convert.ToString(sNumber).Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // If several rows share the same HNumber, GetInfo reads only the first row
                // returned.
                return GetInfo(oDs);
            }
            catch (Exception ekk)
            {

                throw ekk;
            }
        }
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model ensures that no field from an earlier lookup survives into this
                // result.
                omodel = new Model.ClsGy_MouldStock_Model();
                // Every column is read from row 0 by name; if the table lacks one of these
                // columns, the DataRow indexer throws and the exception propagates to the caller.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                return true;

            }
            catch (Exception ekk)
            {
                throw ekk;
            }
        }




    }
}
