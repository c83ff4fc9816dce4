/*
 * Keeps one work-log bill header in omodel and moves it to and from the Crm_WorkNoteBillMain
 * table. AddBill gets a new HInterID and inserts the header. ModifyBill rewrites the editable
 * header columns of an existing row, then calls DeleteRelation. ShowBill loads a row back into
 * omodel. AddBill and ModifyBill run inside a transaction on the inherited oCn and set sReturn. On
 * an exception, each of the three methods stores the message in sReturn and rethrows it, and the
 * two writers also roll back first. Callers therefore see a failed write as an exception, never as
 * a false result.
 */
using System;
using System.Collections.Generic;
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
    public class ClsCrm_WorkNoteBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Detail lines of the bill; the detail table name set in MvarItemKeySub below belongs to
        /// these rows.
        /// </summary>
        public List<Model.ClsCrm_WorkNoteBillSub> DetailColl = new List<Model.ClsCrm_WorkNoteBillSub>();							//单据体 
        /// <summary>
        /// Header model shared by the three methods: AddBill and ModifyBill take their column
        /// values from it, and ShowBill overwrites its fields with the loaded row.
        /// </summary>
        public Model.ClsCrm_WorkNoteBillMain omodel = new Model.ClsCrm_WorkNoteBillMain();
        /// <summary>
        /// Sets the main and detail table names, the display view, the report title (work log) and
        /// the bill type; AddBill stores BillType in HBillType and passes it to
        /// ClsPub.CreateBillID.
        /// </summary>
        public ClsCrm_WorkNoteBill()
        {
            MvarItemKeySub = "Crm_WorkNoteBillSub";							                    //多明细时，这里要设置属表名称
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_WorkNoteBillMain";						//表名称(主)
            MvarItemKeySubForWeb = "";	//前台显示用的中文显示视图
            MvarItemKeyForWeb = "h_v_Crm_WorkNoteBillMain";			//前台显示用的中文显示视图
            MvarReportTitle = "工作日志";							//单据名称
            BillType = "4008";
        }
        ~ClsCrm_WorkNoteBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so the value fits inside a quoted SQL literal, and turns null
        /// into an empty string; for example it's becomes it''s.
        /// </summary>
        private static string SafeSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //修改单据-可以是其他子类的修改
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // Updates the row whose HInterID is lngBillKey from omodel, stamping HUpDater with the
            // current user and HUpDateDate with the server time. HBillNo, HMaker, HMakeDate,
            // HExplanation, HInnerBillNo and the source IDs are not in the SET list, so they keep
            // their inserted values. HDate goes through ToShortDateString, which drops the time
            // and follows the current culture's short date pattern. Numeric fields are spliced in
            // without quotes.
            try
            {
                ((ClsSqlHelper)this.oCn).BeginTran();
                ((ClsSqlHelper)this.oCn).RunProc("UpDate Crm_WorkNoteBillMain set " 
                         + "   HDate = '" + omodel.HDate.ToShortDateString()
                         + "',HConText = '" + SafeSql(omodel.HConText) 
                         + "',HCusID = " + omodel.HCusID 
                         + ",HCusNumber = '" + SafeSql(omodel.HCusNumber) 
                         + "',HLinkManID = " + omodel.HLinkManID 
                         + ",HWorkType ='" + SafeSql(omodel.HWorkType) 
                         + "',HWorkStatus ='" + SafeSql(omodel.HWorkStatus) 
                         + "',HAddr = '" + SafeSql(omodel.HAddr) 
                         + "',HFareMoney = " + omodel.HFareMoney 
                         + ",HBeginTime = '" + SafeSql(omodel.HBeginTime) 
                         + "',HEndTime = '" + SafeSql(omodel.HEndTime) 
                         + "',HProblem = '" + SafeSql(omodel.HProblem) 
                         + "',HResolvent = '" + SafeSql(omodel.HResolvent) 
                         + "',HNote = '" + SafeSql(omodel.HNote) 
                         + "',HYear=" + omodel.HYear 
                         + ",HPeriod=" + omodel.HPeriod 
                         + ",HRemark='" + SafeSql(omodel.HRemark) + "',HUpDater='" + SafeSql(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID=" + lngBillKey);
                // Runs after the update and before Commit, so an exception thrown here lands in
                // the catch and rolls the update back as well.
                this.DeleteRelation(ref sReturn, lngBillKey);
                // Assigned after DeleteRelation, so any text DeleteRelation left in sReturn is
                // replaced by the success message.
                sReturn = "修改单据成功！";
                ((ClsSqlHelper)this.oCn).Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                ((ClsSqlHelper)this.oCn).RollBack();
                // The rollback comes before the rethrow; sReturn still carries the error text for
                // a caller that catches the exception.
                throw err;
            }
        }


        //保存单据-可以是子类的保存
        public override bool AddBill(ref string sReturn)
        {
            // The new HInterID comes from ClsPub.CreateBillID and is written to omodel before the
            // transaction opens, so omodel holds it even if the insert then fails. HSourceInterID
            // and HSourceEntryID are inserted as quoted text.
            try
            {
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);

                // A blank maker defaults to the current user name; HMakeDate itself is always set
                // from the server's getdate(), never from the model.
                if (omodel.HMaker.Trim() == "")
                {
                    omodel.HMaker = ClsPub.CurUserName;
                }

                ((ClsSqlHelper)this.oCn).BeginTran();
                ((ClsSqlHelper)this.oCn).RunProc("Insert Into Crm_WorkNoteBillMain "
                           + "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod"
                           + ",HMaker,HMakeDate,HConText,HCusID,HCusNumber,HLinkManID,HWorkType,HWorkStatus,HAddr,HFareMoney,HBeginTime,HEndTime,HProblem,HResolvent,HNote,HExplanation,HInnerBillNo,HRemark,HSourceInterID,HSourceEntryID " +
                           ")  values('" + this.BillType + "'," + omodel.HInterID + ",'" + SafeSql(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear + "," + omodel.HPeriod
                           + ",'" + SafeSql(omodel.HMaker) + "',getdate(),'" + SafeSql(omodel.HConText) + "'," + omodel.HCusID + ",'" + SafeSql(omodel.HCusNumber) + "'," + omodel.HLinkManID + ",'" + SafeSql(omodel.HWorkType) + "','" + SafeSql(omodel.HWorkStatus) + "','" + SafeSql(omodel.HAddr) + "'," + omodel.HFareMoney + ",'" + SafeSql(omodel.HBeginTime) + "','" + SafeSql(omodel.HEndTime) + "','" + SafeSql(omodel.HProblem) + "','" + SafeSql(omodel.HResolvent) + "','" + SafeSql(omodel.HNote) + "','" + SafeSql(omodel.HExplanation) + "','" + SafeSql(omodel.HInnerBillNo) + "','" + SafeSql(omodel.HRemark) + "','"
                           + SafeSql(omodel.HSourceInterID) + "','" + SafeSql(omodel.HSourceEntryID)
                           + "') ");
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)this.oCn).Commit();
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                ((ClsSqlHelper)this.oCn).RollBack();
                throw err;
            }
        }
        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Reads the header by HInterID without opening a transaction and copies it into
            // omodel. Returns false with the "bill not found" message when no row matches,
            // otherwise true.
            try
            {
                DataSet dataSet = ((ClsSqlHelper)this.oCn).RunProcReturn("Select * from Crm_WorkNoteBillMain Where HInterID=" + lngBillKey, "Crm_WorkNoteBillMain");
                if (dataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first row is read; the ClsPub helpers convert each column to the
                // model's type.
                omodel.HInterID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(dataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HRemark"]);
                omodel.HConText = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HConText"]);
                omodel.HCusID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HLinkManID = ClsPub.isLong(dataSet.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HWorkType = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HWorkType"]);
                omodel.HWorkStatus = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HWorkStatus"]);
                omodel.HAddr = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HAddr"]);
                omodel.HFareMoney = ClsPub.isDoule(dataSet.Tables[0].Rows[0]["HFareMoney"]);
                // These two are strings on the model but are read through isDate, so they come
                // back as the DateTime's default ToString text, not in the form they were saved
                // with.
                omodel.HBeginTime = ClsPub.isDate(dataSet.Tables[0].Rows[0]["HBeginTime"]).ToString();
                omodel.HEndTime = ClsPub.isDate(dataSet.Tables[0].Rows[0]["HEndTime"]).ToString();
                omodel.HProblem = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HProblem"]);
                omodel.HResolvent = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HResolvent"]);
                omodel.HNote = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HNote"]);
                omodel.HSourceInterID = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HSourceInterID"]);
                // HExplanation and HInnerBillNo, which AddBill writes, are not read back, so
                // omodel keeps whatever values it already held for them.
                omodel.HSourceEntryID = ClsPub.isStrNull(dataSet.Tables[0].Rows[0]["HSourceEntryID"]);

                // Audit columns are copied as plain text; a DBNull becomes an empty string through
                // ToString, so an unset checker or close date shows as "".
                omodel.HMaker = dataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                throw err;
            }
        }
    }
}
