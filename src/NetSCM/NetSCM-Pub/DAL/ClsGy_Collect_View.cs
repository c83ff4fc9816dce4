/*
 * Loads one record from the Gy_Collect table by item id, number or name, and copies its columns
 * into the public omodel field. The constructor sets the report title, the table key that every
 * query builds on, and a list query over rows that are not stopped. Each GetInfoBy method runs its
 * query through the shared oCn helper and returns false when nothing matches. Otherwise it passes
 * the DataSet to GetInfo, which fills a fresh model from the first row.
 */
using System;
using System.Data;
using SQLHelper;

namespace DAL
{
    public class ClsGy_Collect_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Holds the last record that loaded. It is replaced only when GetInfo succeeds, so a false
        /// lookup leaves the previous record in place.
        /// </summary>
        public Model.ClsGy_Collect_Model omodel = new Model.ClsGy_Collect_Model();
 
        private ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_Collect_View ()
        {
            MvarReportTitle = "采集器设置";
            MvarItemKey = "Gy_Collect";
            // The list query keeps only rows with HStopflag=0, orders them by HItemID, and gives
            // HNumber and HName display captions.
            SQLName ="Select HItemID,HNumber 采集器代码,HName 采集器 from Gy_Collect where HStopflag=0 Order by HItemID ";
        }
        
        public void Dispose()
        {
            // Only suppresses finalization; nothing is released here.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet Ds;
                // sItemID is a long, so its text contains only digits and a sign and needs no
                // quote escaping. Status text from the helper is written to the shared
                // ClsPub.sExeReturnInfo by ref.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class .ClsPub .sExeReturnInfo);
                // No match returns false before GetInfo runs, so omodel is not touched.
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds;
                // A null number is treated as an empty string, and single quotes are doubled, so
                // A'1 becomes the literal 'A''1'.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public override bool GetInfoByName(string sName)
        {
            try
            {
                DataSet Ds;
                // Names go through the same escaping. If several rows share a name, GetInfo reads
                // only the first one returned.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + (sName ?? "").Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new instance is made so that no field of the previous record carries over.
                omodel = new Model.ClsGy_Collect_Model();
                // Only row 0 is read. An empty table would make Rows[0] throw, which is why the
                // GetInfoBy methods check the row count first.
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
                omodel.HBuildingID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HBuildingID"]);
                return true;
            }
            catch (Exception err)
            {
                throw err;
            }
        }
    }
}
