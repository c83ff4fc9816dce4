/*
 * Reads personal messages from OA_EmpMessageBillMain and records that the current user has read
 * them. ShowBill loads one message into omodel and then calls isRead, which runs
 * h_p_OA_EmpMessageBill_Read with the bill key and the user name. GetICMOSortInfoByID replaces
 * omodel.HDescription with multi-line text built from one row of h_v_Sc_ICMOSortBillList.
 * ModifyBill makes no change and always reports false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
using SQLHelper;
namespace DAL
{
    public class ClsOA_EmpMessageBill : DBUtility.ClsXt_BaseBill
    {
        public ClsOA_EmpMessageBillMain omodel = new ClsOA_EmpMessageBillMain();
        public List<ClsOA_EmpMessageBillSub> DetailColl = new List<ClsOA_EmpMessageBillSub>();
        public ClsOA_EmpMessageBill()
        {
            this.MvarItemKeySub = "OA_EmpMessageBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "OA_EmpMessageBillMain";
            this.MvarReportTitle = "个人消息";
            this.BillType = "4510";
        }
        ~ClsOA_EmpMessageBill()
        {
            this.DetailColl = null;
        }
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // ModifyBill returns false without touching the database or sReturn, so sReturn keeps
            // whatever the caller passed in.
            return  false;
        }
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DsTemp = new DataSet();
                DsTemp = this.oCn.RunProcReturn("Select * from OA_EmpMessageBillMain Where HInterID=" + lngBillKey.ToString(), "OA_EmpMessageBillMain");
                if (DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // HInterID, HYear and HPeriod go through ToString before isLong, while the
                // relation keys below pass the raw column value.
                this.omodel.HInterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HInterID"].ToString());
                this.omodel.HBillNo = DsTemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // Convert.ToDateTime throws on an empty or unparsable string, for example when
                // HDate is null. The catch below then turns that into a false result.
                this.omodel.HDate = System.Convert.ToDateTime(DsTemp.Tables[0].Rows[0]["HDate"].ToString().Trim());
                this.omodel.HYear = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HYear"].ToString());
                this.omodel.HPeriod = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HPeriod"].ToString());
                this.omodel.HRemark = DsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HDescription = DsTemp.Tables[0].Rows[0]["HDescription"].ToString().Trim();
                this.omodel.HSendMan = DsTemp.Tables[0].Rows[0]["HSendMan"].ToString().Trim();
                this.omodel.HReceiveMan = DsTemp.Tables[0].Rows[0]["HReceiveMan"].ToString().Trim();
                this.omodel.HRelationInterID= ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HRelationInterID"]);
                this.omodel.HRelationEntryID= ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HRelationEntryID"]);
                this.omodel.HRelationBillNo= ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HRelationBillNo"]);
                this.omodel.HRelationBillType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HRelationBillType"]);
                this.omodel.HMaker = DsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = DsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = DsTemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = DsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCheckDate = DsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = DsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = DsTemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = DsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = DsTemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = DsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // The message is marked as read only after every field has been copied. If the
                // procedure fails, the catch returns false even though omodel is already filled.
                isRead(lngBillKey);
                
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Unlike GetICMOSortInfoByID and isRead, this method does not rethrow: the message
                // goes to sReturn and false is returned.
                return false;
            }
        }
        public bool GetICMOSortInfoByID(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DsTemp = new DataSet();
                // Rows are matched on the view's HMainID column, not on a message key, and only
                // the first matching row is used.
                DsTemp = this.oCn.RunProcReturn("Select * from h_v_Sc_ICMOSortBillList Where HMainID=" + lngBillKey.ToString(), "h_v_Sc_ICMOSortBillList");
                if (DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only HDescription changes. It gets four lines joined by CRLF, each a label
                // followed by the view column of the same name, with the date cut to the current
                // culture's short form.
                this.omodel.HDescription = "计划日期："+ClsPub.isDate(DsTemp.Tables[0].Rows[0]["日期"]).ToShortDateString()+
                    "\r\n生产任务单号："+DsTemp.Tables[0].Rows[0]["生产任务单号"].ToString().Trim()+
                    "\r\n备料状态："+DsTemp.Tables[0].Rows[0]["备料状态"].ToString().Trim()+
                    "\r\n执行确认："+DsTemp.Tables[0].Rows[0]["执行确认"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }

        #region 1.4 查看询后修改单据状态：

        /// <summary>
        /// 标记当前用户已读该消息
        /// </summary>
        /// <returns></returns>
        public void isRead(long lngBillkey)
        {
            try
            {
                // Single quotes in the user name are doubled so the name stays inside the quoted
                // procedure argument, and a null user becomes an empty string.
                string sUserName = ClsPub.CurUserName == null ? "" : ClsPub.CurUserName.Replace("'", "''");
                // The returned DataSet is not used; gy_czygl is only the name given to its result
                // table.
                DataSet _DsTemp = this.oCn.RunProcReturn("exec h_p_OA_EmpMessageBill_Read " + lngBillkey.ToString() + ",'"+sUserName+"'", "gy_czygl");
                
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion
    }
}
