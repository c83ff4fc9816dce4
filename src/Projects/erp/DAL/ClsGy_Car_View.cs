/*
 * Loads one car record from Gy_Car into omodel, looked up either by HItemID or by HNumber, through
 * its own ClsCN connection. Both lookups return false when no row matches and otherwise hand the
 * DataSet to GetInfo, which builds a fresh model from the first row. SQLName holds a list query of
 * cars that are not stopped, ordered by HItemID.
 */
using DBUtility;
using Model;
using Pub_Class;
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 车辆设置
    /// </summary>
    public class ClsGy_Car_View : ClsGy_Base_View
    {
        public ClsGy_Car_Model omodel = new ClsGy_Car_Model();
        /// <summary>
        /// Each view object creates its own connection object rather than sharing one.
        /// </summary>
        ClsCN oCn = new ClsCN();

        public ClsGy_Car_View()
        {
            MvarReportTitle = "车辆设置";
            MvarItemKey = "Gy_Car";
            // Lists only rows where HStopflag is 0, with Chinese column captions for code and
            // name.
            SQLName = "Select HItemID,HNumber 车辆代码,HName 车辆 from Gy_Car where HStopflag=0 Order by HItemID ";
        }


        /// <summary>
        /// Only suppresses finalization; no connection or other resource is released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }


        public override Boolean GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The numeric ID is placed inside quotes, so the database compares it as a
                // literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override Boolean GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is searched as an empty string, and single quotes are doubled.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A new model replaces the old one, so no values carry over from an earlier
                // record. Convert.ToInt64 and the Boolean casts throw on a database NULL, and the
                // catch rethrows the exception.
                omodel = new ClsGy_Car_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);//自动编号
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();//代码
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();//名称
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();//助记符
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();//快捷方式
                omodel.HFactoryID = Convert.ToInt64(DS.Tables[0].Rows[0]["HFactoryID"]);//发动机厂家
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);//上级编号
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);//层次
                omodel.HEndFlag = (Boolean)DS.Tables[0].Rows[0]["HEndFlag"];//明细标志
                omodel.HStopflag = (Boolean)DS.Tables[0].Rows[0]["HStopflag"];//禁用标志
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();//备注
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }

}
