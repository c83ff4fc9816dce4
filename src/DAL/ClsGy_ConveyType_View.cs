/*
 * Describes the Gy_ConveyType lookup. The constructor supplies the table key, a title and SQL
 * fragments for listing rows with HStopflag=0. GetInfoByID and GetInfoByNumber each fetch one row
 * and pass the DataSet to GetInfo, which copies its first row into omodel.
 */
using System;
using SQLHelper;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;


namespace DAL
{
    public class ClsGy_ConveyType_View : ClsGy_Base_View 
    {
        /// <summary>
        /// GetInfo replaces this object on each load, so references taken earlier keep the old
        /// values.
        /// </summary>
        public Model.ClsGy_ConveyType_Model omodel = new ClsGy_ConveyType_Model();
        public ClsGy_ConveyType_View()
        {
            MvarReportTitle = "运输方式设置";
            MvarItemKey = "Gy_ConveyType";
            SQLName = "Select HItemID,HNumber 运输方式代码,HName 运输方式 from Gy_ConveyType where HStopflag=0 Order by HItemID ";
            // The ...ForDown select, where and order pieces are separate strings. Joined in that
            // order, they select the first 30 rows with HStopflag=0 ordered by HNumber.
            SQLNameForDown = " Select top 30 HItemID,HNumber 运输方式代码,HName 运输方式 from Gy_ConveyType ";
            SQLOrderForDown = "  Order by HNumber ";
            SQLWhereForDown = "  where HStopflag=0  ";
        }
        /// <summary>
        /// Only skips finalization of this instance; nothing is released here.
        /// </summary>
        public void Dispose()
       {
            GC.SuppressFinalize(this);
        }
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// Returns false when no row matches, otherwise GetInfo's result. sItemID is a long, so the
        /// quoted literal holds digits only.
        /// </summary>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {

                DataSet oDs = oCn.RunProcReturn(" Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(oDs);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Null becomes an empty string and single quotes are doubled, so O'B is sent as 'O''B'
        /// inside the literal.
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                DataSet oDs = oCn.RunProcReturn(" Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(oDs);
            }
            catch (Exception e)
            {
                throw (e);
            }
        }

        /// <summary>
        /// Reads only row 0 of table 0, so callers check the row count first. A column missing from
        /// the DataSet makes the DataRow indexer throw.
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsGy_ConveyType_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull (Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
        
    }
}
