/*
 * Reads single records of the Gy_OutMaterial lookup table into omodel, by internal id or by
 * number, while SQLName holds the list query for records that are not stopped. GetInfoByID and
 * GetInfoByNumber each run a query and return false when it finds no row. Otherwise they hand the
 * result to GetInfo, which builds a fresh model from the first row. Exceptions reach the caller
 * unchanged.
 */
using System;
using System.Data;
using System.Linq;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;
namespace DAL
{
    public class ClsGy_OutMaterial_View : ClsGy_Base_View
    {
        public ClsGy_OutMaterial_Model omodel = new ClsGy_OutMaterial_Model();
        /// <summary>
        /// Connection owned by this view; GetInfoByID and GetInfoByNumber query through it.
        /// </summary>
        ClsCN oCn = new ClsCN();

        /// <summary>
        /// 构造函数’初始化数据
        /// </summary>
        public ClsGy_OutMaterial_View()
        {
            this.MvarReportTitle = "包面材质";
            this.MvarItemKey = "Gy_OutMaterial";
            // The list query returns only rows with HStopflag=0, ordered by HItemID, and shows
            // HItemID plus number and name under display column aliases.
            SQLName = "Select HItemID,HNumber 包面材质代码,HName 包面材质名称 from Gy_OutMaterial where HStopflag=0 Order by HItemID ";
        }



        /// <summary>
        /// Declared with new, so it hides the base Dispose and is not reached through a
        /// ClsGy_Base_View reference; it only suppresses finalization.
        /// </summary>
        public new void Dispose()
        {
            GC.SuppressFinalize(this);

        }

        /// <summary>
        /// 通过内码获取数据
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID )
        {
            try
            {
                DataSet Ds;
                Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID.ToString() + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count <= 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// 通过代码获取数据
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds;
                // Single quotes in the number are doubled before it goes into the literal; a null
                // number yields an empty literal and so matches rows whose HNumber is ''.
                Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count <= 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception er)
            {
                throw er;
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model replaces the old one, so no field from an earlier lookup survives;
                // only row 0 is read, so when several rows match, the first wins.
                omodel = new ClsGy_OutMaterial_Model();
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
            catch (Exception er)
            {
                throw er;
            }
        }
    }

}
