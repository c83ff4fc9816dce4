/*
 * Loads a single tax item from the Gy_ItemTax table into omodel, and supplies the list query of
 * items that are not stopped. A record can be looked up by ID, by number or by name. Each lookup
 * runs a SELECT, returns false when it finds no rows, and otherwise lets GetInfo fill a new model
 * from the first row. Unlike GetInfoByNumber, GetInfoByName matches HName, so it depends on names
 * being distinct.
 */
using System;
using System.Data;

using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{

    /// <summary>
    /// ClsGy_ItemTax_View
    /// </summary>
    public class ClsGy_ItemTax_View : ClsGy_Base_View
    {
        /// <summary>
        /// Holds the record from the last successful load. A lookup that returns false keeps the
        /// earlier record.
        /// </summary>
        public ClsGy_ItemTax_Model omodel = new ClsGy_ItemTax_Model();
        private ClsCN oCn = new ClsCN();
        #region 构造、释放

        /// <summary>
        /// ClsGy_ItemTax_View
        /// </summary>
        public ClsGy_ItemTax_View()
        {
            MvarReportTitle = "税目资料设置";
            MvarItemKey = "Gy_ItemTax";
            // Lists codes and names of rows with HStopflag 0 under display captions, ordered by
            // HItemID.
            SQLName = "Select HItemID,HNumber 税目资料代码,HName 税目资料 from Gy_ItemTax where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region 基本方法 GetInfoByID

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS = new DataSet();

                // The ID is compared as a quoted literal. GetInfo indexes Rows[0], so the row
                // check below is what turns a missing ID into false rather than an exception.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion

        #region 基本方法 GetInfoByNumber

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS = new DataSet();

                // A null number becomes an empty string. Doubling single quotes keeps a value such
                // as A'1 inside the literal as A''1.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion

        #region 基本方法 GetInfoByName

        public override bool GetInfoByName(string sName)
        {
            try
            {
                DataSet DS = new DataSet();

                // The name lookup does not filter on HStopflag, so a stopped item with this name
                // can still be returned.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + (sName ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion

        #region 基本方法 GetInfo

        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model is created on each call, so fields from the previous record cannot
                // remain.
                omodel = new ClsGy_ItemTax_Model();
                // Only the first row is read. This model has no HOfficeID, unlike the agent and
                // market views, so that column is not read.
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
                return true;
            }
            catch (Exception ee) { throw ee; }
        }

        #endregion
    }
}
