/*
 * Loads maintenance items from Gy_Maintain into omodel, and supplies the title and list query used
 * by the base view. Lookups by HItemID and by HNumber both run Select * on the table, return false
 * for an empty result, and otherwise pass the DataSet to GetInfo. GetInfo rebuilds omodel from the
 * first row using the ClsPub conversion helpers. Exceptions from the query or the conversions
 * propagate to the caller.
 */
using System;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;
using System.Data;


namespace DAL
{
    public class ClsGy_Maintain_View : DBUtility.ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_Maintain_Model omodel = new Model.ClsGy_Maintain_Model();
        public ClsGy_Maintain_View()
        {
            MvarReportTitle = "保养项目设置";
            MvarItemKey = "Gy_Maintain";
            // The picker lists only items with HStopflag=0 and orders them by HItemID rather than
            // by code.
            SQLName = "Select HItemID,HNumber 保养项目代码,HName 保养项目 from Gy_Maintain where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// 类实例的释放方法
        /// </summary>
        public void Dispose()
        {
            // Suppresses finalization only; the oCn field is not touched.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Escapes quotes for the HNumber literal in GetInfoByNumber, so an input of A'1
            // becomes A''1.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 按内部标识找有用信息并填充某单据类的全部信息到对象。
        /// </summary>
        /// <param name="sItemID">内码</param>
        /// <returns>返回是否处理正确</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is compared inside quotes, for example HItemID='25'.
                DataSet odataset = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey,
                    ref ClsPub.sExeReturnInfo);
                if (odataset.Tables[0].Rows.Count == 0) return false;
                return this.GetInfo(odataset);
            }
            catch (Exception err)
            {
                throw (err);
            }
        }

        /// <summary>
        /// 按保养项目代码找有用信息并填充某单据类的全部信息到对象。
        /// </summary>
        /// <param name="sNumber">保养项目代码</param>
        /// <returns>返回是否处理正确</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // There is no HStopflag condition here, so a frozen item is still returned by its
                // code.
                System.Data.DataSet odataset = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey,
                    ref ClsPub.sExeReturnInfo);
                if (odataset.Tables[0].Rows.Count == 0) return false;
                return GetInfo(odataset);
            }
            catch (Exception err)
            {
                throw (err);
            }
        }

        /// <summary>
        /// 填充某单据类的全部信息到对象。
        /// </summary>
        /// <param name="Ds">已查询得到的表集。</param>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A new model replaces the old one before copying. If a conversion fails, omodel
                // holds a new model filled only up to the failing field, not the previous record.
                this.omodel = new Model.ClsGy_Maintain_Model();
                this.omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);//明细自动编号
                this.omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);     //代码
                this.omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);       //名称
                this.omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);       //快捷码
                this.omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);       //父明细自动编号
                this.omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);     //级次
                this.omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);  //末级标志
                this.omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);   //冻结标志
                this.omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);       //摘要
                this.omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);       //助记符
                return true;
            }
            catch (Exception err)
            {
                throw (err);
            }

        }
    }
}
