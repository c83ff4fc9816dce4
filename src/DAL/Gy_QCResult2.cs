/*
 * Reads quality-handling opinion records from Gy_QCResult2 into the omodel field. SQLName supplies
 * a list query of non-stopped rows with aliased headings, ordered by HItemID. GetInfoByID and
 * GetInfoByNumber each fetch matching rows, return false when there are none, and otherwise pass
 * the DataSet to GetInfo, which fills a fresh model from the first row.
 */
namespace DAL
{
    using DBUtility;
    using Model;
    using Pub_Class;
    using SQLHelper;
    using System;
    using System.Data;

    public class ClsGy_QCResult2_View : ClsGy_Base_View
    {
        public Model.ClsGy_QCResult2_Model omodel = new Model.ClsGy_QCResult2_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_QCResult2_View()
        {
            base.MvarReportTitle = "品质处理意见";
            base.MvarItemKey = "Gy_QCResult2";
            // The list query includes only HStopflag=0 rows, but the lookups by id and number
            // below do not filter on HStopflag.
            base.SQLName = "Select HItemID,HNumber 品质处理代码,HName 品质处理意见 from Gy_QCResult2 where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Doubles single quotes so the number can be placed in a quoted SQL literal. Null passes
        /// through unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Only suppresses finalization for this instance; it releases nothing itself.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Builds a new model on each call so no values linger from an earlier lookup, and reads
        /// only row 0 of table 0. An empty table makes the row access throw, and the exception is
        /// rethrown.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                this.omodel = new Model.ClsGy_QCResult2_Model();
                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                this.omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                this.omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                this.omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                this.omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                this.omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                this.omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is compared against a quoted literal, so the database receives the number
                // as text.
                DataSet set = this.oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HItemID='" + 
                    sItemID + "'", base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (set.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return this.GetInfo(set);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet set = this.oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HNumber='" + 
                    SqlText(sNumber) + "'", base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (set.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // If several rows share the number, only the first returned row is loaded.
                return this.GetInfo(set);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
