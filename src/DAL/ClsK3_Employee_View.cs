/*
 * Reads employee records for lookups and lists. Single-record lookups by ID or number select every
 * column of h_v_K3_Employee and pass the result to GetInfo, which fills the public omodel from the
 * first row. GetInfoByGroup fills oEmpList with the active employees of one group. It returns
 * false on no rows or on any error, while the other methods rethrow exceptions. The listing query
 * in SQLName reads h_v_K3_Emp, while SQLList and the lookups use MvarItemKey.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using Pub_Class;
using Model;
using SQLHelper;

namespace DAL
{
    public class ClsK3_Employee_View : DBUtility.ClsGy_Base_View
    {
        public ClsK3_Employee_Model omodel = new ClsK3_Employee_Model();
        /// <summary>
        /// This list is null until GetInfoByGroup runs. Each call of that method replaces it with a
        /// new list, which stays empty when the method returns false.
        /// </summary>
        public List<ClsK3_Employee_Model> oEmpList;
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsK3_Employee_View()
        {
            this.MvarReportTitle = "职员设置";
            this.MvarItemKey = "h_v_K3_Employee";
            // Picker listing: active employees ordered by number, showing ID, number and name
            // under display aliases.
            this.SQLName = "Select HItemID,HNumber 职员代码,HName 职员 from h_v_K3_Emp where HStopflag=0 Order by HNumber ";
            // Unfiltered select over the same view the lookups use. It ends with a space so that a
            // clause can be appended.
            this.SQLList = "Select * from " + this.MvarItemKey + " ";
        }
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
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public bool GetInfoByGroup(long sGroupID)
        {
            oEmpList = new List<ClsK3_Employee_Model>();
            oEmpList.Clear();
            try
            {
                // Only active rows of group sGroupID are returned, sorted by number. This overload
                // of RunProcReturn takes no ref status argument, and the result table is named
                // Gy_Employee.
                DataSet Ds = oCn.RunProcReturn("Select * from  " + this.MvarItemKey + " Where HStopFlag=0 and HGroupID='" + sGroupID + "' order by HNumber", "Gy_Employee");
                if (Ds.Tables[0].Rows.Count == 0) return false;

                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    // Each row gets its own model object, so the list holds distinct entries.
                    // After the loop, omodel refers to the last employee added. Only ID, number,
                    // name, rate, post and type are filled here.
                    omodel = new ClsK3_Employee_Model();
                    omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HItemID"]);
                    omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HNumber"]);
                    omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HName"]);
                    omodel.HEmpRate = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HEmpRate"]);
                    omodel.HPostID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HPostID"]);
                    omodel.HEmpType = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HEmpType"].ToString());

                    oEmpList.Add(omodel);
                }
                Ds.Dispose(); Ds = null;
                return true;
            }
            catch (Exception)
            {
                // Any failure, including a missing column, is reported as false instead of being
                // rethrown. oEmpList may then hold the employees added before the failure.
                return false;
            }
        }
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsK3_Employee_Model();
                // HItemID is converted with Convert.ToInt64, which throws on DBNull, while the
                // other fields use the ClsPub helpers. A row with a null ID therefore fails the
                // whole read.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HLevel = ClsPub.isInt(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEmpRate = ClsPub.isSingle(DS.Tables[0].Rows[0]["HEmpRate"]);
                omodel.HBasePay = ClsPub.isSingle(DS.Tables[0].Rows[0]["HBasePay"]);
                omodel.HExamRate = ClsPub.isSingle(DS.Tables[0].Rows[0]["HExamRate"]);
                omodel.HInsurance = ClsPub.isSingle(DS.Tables[0].Rows[0]["HInsurance"]);
                omodel.HMedicare = ClsPub.isSingle(DS.Tables[0].Rows[0]["HMedicare"]);
                omodel.HOtherDeduct3 = ClsPub.isSingle(DS.Tables[0].Rows[0]["HOtherDeduct3"]);
                omodel.HDrydock = ClsPub.isSingle(DS.Tables[0].Rows[0]["HDrydock"]);
                omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HNoBrushFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HNoBrushFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HShiftFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HShiftFlag"]);
                omodel.HRemark = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                omodel.HOverType = ClsPub.isBool(DS.Tables[0].Rows[0]["HOverType"]);
                omodel.HStopwagesFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopwagesFlag"]);
                omodel.HBirthDay = ClsPub.isDate(DS.Tables[0].Rows[0]["HBirthDay"]);
                omodel.HInsuranceDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HInsuranceDate"]);
                omodel.HContractBDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HContractBDate"]);
                omodel.HContractEDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HContractEDate"]);
                omodel.HJobCardEDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HJobCardEDate"]);
                omodel.HCheckCardEDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HCheckCardEDate"]);
                omodel.HHealthCardEDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HHealthCardEDate"]);
                // Some columns are turned to text before conversion. For a DBNull value, ToString
                // gives an empty string, so those helpers receive "" rather than DBNull.
                omodel.HDormID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDormID"].ToString());
                omodel.HContractYear = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HContractYear"].ToString());
                omodel.HInsuranceStatus = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HInsuranceStatus"].ToString());
                omodel.HSignStatus = ClsPub.isBool(DS.Tables[0].Rows[0]["HSignStatus"].ToString());
                omodel.HEmpType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HEmpType"]);
                omodel.HPayType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HPayType"]);
                omodel.HWorkType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HWorkType"]);
                omodel.HDimissionReason = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HDimissionReason"]);
                omodel.HMarr = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HMarr"]);
                omodel.HNowAdd = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNowAdd"]);
                omodel.HHomeAdd = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HHomeAdd"]);
                omodel.HOldCompany = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HOldCompany"]);
                omodel.HInsuranceNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HInsuranceNo"]);
                omodel.HJobCardNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HJobCardNo"]);
                omodel.HArchivesNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HArchivesNo"]);
                omodel.HInComDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HInComDate"]);
                omodel.HDimissionDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDimissionDate"]);
                omodel.HLinkPhone = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HLinkPhone"]);
                omodel.HSex = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HSex"]);
                omodel.HIDCard = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HIDCard"]);
                omodel.HBirthDay = ClsPub.isDate(DS.Tables[0].Rows[0]["HBirthDay"]);
                omodel.HPostID = ClsPub.isLong(DS.Tables[0].Rows[0]["HPostID"].ToString());
                omodel.HMobilePhone = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HMobilePhone"]);
                omodel.HFax = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HFax"]);
                omodel.HPostalCode = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HPostalCode"]);
                omodel.HBank = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBank"]);
                omodel.HBankAccount = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBankAccount"]);
                omodel.HGroupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HGroupID"].ToString());
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"].ToString());
                omodel.HCTPrjID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCTPrjID"].ToString());
                omodel.HWorkTypeID = ClsPub.isLong(DS.Tables[0].Rows[0]["HWorkTypeID"].ToString());
                // This disposes the caller's DataSet, so it must not be used after GetInfo
                // returns. Setting DS to null only clears the local parameter.
                DS.Dispose(); DS = null;

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
