/*
 * Reads single company records from Gy_Company into omodel, including contact, bank and
 * registration fields. GetInfoByID and GetInfoByNumber each run one query and return false on no
 * rows. Otherwise they pass the DataSet to GetInfo, which builds a fresh model from the first row.
 * SQLName lists active companies for selection, ordered by HItemID.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Data.Sql;

namespace DAL
{
    public class ClsGy_Company_View : ClsGy_Base_View
    {
        public ClsGy_Company_Model omodel = new ClsGy_Company_Model();
        /// <summary>
        /// Private connection object used by both lookups.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsGy_Company_View()
        {
            MvarReportTitle = "企业设置";
            MvarItemKey = "Gy_Company";
            // Only HStopflag=0 rows appear in this list, while the two lookups also find stopped
            // companies.
            SQLName = "Select HItemID,HNumber 企业代码,HName 企业 from Gy_Company where HStopflag=0 Order by HItemID ";
        }
        private static string SafeSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        /// <summary>
        /// Only suppresses finalization; no resource is released.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // Returns false without touching omodel when no row matches, so the previous
                // record's values stay in place.
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                // The number passes through SafeSql, so a value such as A'1 is sent as A''1 and
                // matched literally.
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SafeSql(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// 根据表明数据集Ds填充对象属性
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
               
                // Replaced rather than cleared, so fields missing from the row below keep the
                // model's defaults.
                omodel = new ClsGy_Company_Model();

                // Each named column must exist, because DataRow's string indexer throws
                // ArgumentException for an unknown name. The catch rethrows it, so a table lacking
                // any one of these columns makes every lookup fail.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);//--编号
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);//--公司编号
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);//--公司名称
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);//--公司短名称
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);//--上级公司ID
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);//--层次
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);//--最末
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);//--已停用
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);//--备注
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);//---帮助码
                // HMakeTime is read as a string through isStrNull, not converted to a date.
                omodel.HMakeTime = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);//--制作时间
                omodel.HShortName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortName"]);//--简称   
                omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);//--地址
                omodel.HLinkMan =  ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkMan"]);//--联系人
                omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);//--联系电话
                omodel.HMobilePhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMobilePhone"]);//--移动电话
                omodel.HFax = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HFax"]);//--传真
                omodel.HPostalCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPostalCode"]);//--邮政编码
                omodel.HEmail = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEmail"]);//--电子邮件
                omodel.HBank = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBank"]);//--开户银行
                omodel.HBankAccount = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankAccount"]);//--银行账号
                omodel.HTaxNum = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HTaxNum"]);//--纳税登记号
                omodel.HBusinessLicence = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBusinessLicence"]);//--营业执照号
                omodel.HOrganizationCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HOrganizationCode"]);//--机构代码
                omodel.HSocialCreditCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSocialCreditCode"]);//--统一社会信用代码
                

                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
    }
}
