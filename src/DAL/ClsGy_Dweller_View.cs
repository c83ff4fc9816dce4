/*
 * Loads one resident record from the Gy_Dweller table into the public omodel field, found either
 * by internal ID or by number. Both lookup methods build a SELECT against the table named by
 * MvarItemKey. They return false when no row matches, and otherwise hand the DataSet to GetInfo,
 * which copies the first row's columns into a fresh model. The constructor sets the title and
 * table key, plus a SQLName list query that shows only rows with HStopflag=0, ordered by HItemID.
 * MvarItemKey must already be set when a lookup runs, since it names both the table and the
 * DataSet table.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_Dweller_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the last record read. GetInfo replaces it with a new instance on each load, so a
        /// lookup that finds no row leaves the previous record in place.
        /// </summary>
        public Model.ClsGy_Dweller_Model omodel = new ClsGy_Dweller_Model();
        /// <summary>
        /// Connection helper that both lookups use to run their SELECT text and get back a DataSet.
        /// </summary>
        private ClsCN oCn = new ClsCN();

        public ClsGy_Dweller_View()
        {
            MvarReportTitle = "居民设置";
            MvarItemKey = "Gy_Dweller";
            // List query: only rows that are not stopped (HStopflag=0), with the aliases serving
            // as display column headers.
            this.SQLName = "Select HItemID,HNumber 居民代码,HName 居民 from Gy_Dweller where HStopflag=0 Order by HItemID ";
        }

        #region IDisposable 成员
        /// <summary>
        /// GC回收
        /// </summary>
        public void Dispose()
        {
            // Only suppresses finalization; the class releases nothing else here.
            GC.SuppressFinalize(this);
        }
        #endregion
        /// <summary>
        /// 根据 "系统唯一标识"得到内码
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // sItemID is a long, so the text holds only digits and an optional minus sign,
                // e.g. 42 gives Where HItemID='42'. Execution info from the helper goes into the
                // shared ClsPub.sExeReturnInfo.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(ds);
            }
            catch (Exception e)
            { throw e; }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Single quotes are doubled, so a number such as O'B becomes 'O''B' in the
                // literal. A null number is sent as an empty string and matches only rows whose
                // HNumber is empty.
                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(ds);
            }
            catch (Exception e)
            { throw e; }
        }

        /// <summary>
        /// Expects at least one row in the first table; with none, Rows[0] throws and the exception
        /// propagates. Only the first row is read, so any further matching rows are ignored.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created first, so no field from an earlier record carries over.
                // If a column is missing, the exception leaves omodel half-filled.
                omodel = new ClsGy_Dweller_Model();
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
                omodel.HMakeTime = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);
                omodel.HSex = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSex"]);
                omodel.HIDCard = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HIDCard"]);
                omodel.HBirthDay = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBirthDay"]);
                omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HMobilePhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMobilePhone"]);
                omodel.HEmail = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEmail"]);
                omodel.HBank = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBank"]);
                omodel.HBankAccount = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankAccount"]);
                omodel.HContactDate = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HContactDate"]);
                omodel.HMarr = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMarr"]);
                omodel.HHomeAdd = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHomeAdd"]);
                omodel.HNowAdd = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNowAdd"]);
                omodel.HKnowLev = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HKnowLev"]);
                omodel.HBlightyType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBlightyType"]);
                omodel.HGovStatus = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HGovStatus"]);
                omodel.HNation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNation"]);
                omodel.HBlighty = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBlighty"]);
                omodel.HMadeDate = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMadeDate"]);
                return true;
            }
            catch (Exception e)
            { throw e; }
        }
    }
}
