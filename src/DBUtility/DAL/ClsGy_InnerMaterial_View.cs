/*
 * Looks up one filling-material record in Gy_InnerMaterial by internal ID or by code and copies
 * its first row into the public omodel. Both lookups return false when no row matches; otherwise
 * they hand the DataSet to GetInfo, which replaces omodel with a fresh model, so callers should
 * read omodel only after a true result. SQLName holds the list query used for selection, which
 * covers only rows with HStopflag=0, ordered by HItemID.
 */
using Model;
using DBUtility;
using SQLHelper;
using System;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsGy_InnerMaterial_View : ClsGy_Base_View
    {
        //填充材质模型
        public ClsGy_InnerMaterial_Model omodel = new ClsGy_InnerMaterial_Model();
        ClsCN oCn = new ClsCN();

        public ClsGy_InnerMaterial_View()
        {
            MvarReportTitle = "填充材质";
            MvarItemKey = "Gy_InnerMaterial";
            SQLName = "Select HItemID,HNumber 填充材质代码,HName 填充材质名称 from Gy_InnerMaterial where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// Only suppresses finalization; it releases nothing itself.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }

        //根据内部标识返回填充材质视图
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The ID is embedded in the query as a quoted literal, and query errors are
                // rethrown unchanged.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;

                return this.GetInfo(DS);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        //根据编码返回填充材质视图
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The code is quote-escaped, and a null code searches for an empty HNumber.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'",
                    MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;

                return GetInfo(DS);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        //根据视图返回模型
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                //初始化模型
                omodel = new ClsGy_InnerMaterial_Model();
                //内部标识
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                //编码
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                //名称
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                //简写
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                //父号
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                //级次
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                //末级标识
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                //停用标志
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                //备注
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                //助记码
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
    }
}
