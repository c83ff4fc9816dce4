/*
 * Loads one Gy_LineCenter row at a time into the public omodel, looked up by HItemID, HNumber or
 * HName. Each lookup runs a select on the table in MvarItemKey and returns false when no row
 * matches. Otherwise it passes the DataSet to GetInfo, which swaps in a new model built from the
 * first row. SQLName is the list query of active rows used by the base view.
 */
using System;
namespace DAL
{
    public class ClsGy_LineCenter_View : DBUtility.ClsGy_Base_View
    {
        public Model.ClsGy_LineCenter_Model omodel = new Model.ClsGy_LineCenter_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_LineCenter_View()
            : base()
        {
            MvarReportTitle = "产线中心设置";
            MvarItemKey = "Gy_LineCenter";
            // Stopped rows (HStopflag<>0) are left out of the list, which is ordered by HItemID.
            SQLName = "Select HItemID,HNumber 产线中心代码,HName 产线中心 from Gy_LineCenter where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Doubles single quotes so that a code or name like A'B is sent as 'A''B'. A null argument
        /// becomes the empty literal ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            //'通过ID得到数据
            try
            {
                System.Data.DataSet Ds;
                // When no row matches, the method returns false and omodel keeps its previous
                // contents.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return (GetInfo(Ds));
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            //'通过代码得到数据
            try
            {
                System.Data.DataSet Ds;
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return (GetInfo(Ds));
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        /// <summary>
        /// The sNumber argument is matched exactly against HName, not HNumber. If names repeat,
        /// only the first returned row is loaded.
        /// </summary>
        public override bool GetInfoByName(string sNumber)
        {
            //'通过名称得到数据
            try
            {
                System.Data.DataSet Ds;
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + SqlText(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return (GetInfo(Ds));
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        /// <summary>
        /// Callers must pass a DataSet whose first table has a row. Rows[0] on an empty table
        /// throws, and the exception is rethrown. Every column is read from row 0 only.
        /// </summary>
        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                //'将得到的数据放入实体类当中
                omodel = new Model.ClsGy_LineCenter_Model();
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
            catch (Exception ee)
            {
                throw ee;
            }
        }

    }

}
