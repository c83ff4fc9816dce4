/*
 * Saves and reloads a process transfer bill, bill type 3770, whose header is stored in
 * Sc_ProcessMoveBillMain and whose detail lines are stored in Sc_ProcessMoveBillSub. AddBill takes
 * a new HInterID from ClsPub.CreateBillID and then inserts the header built from omodel inside a
 * transaction. ModifyBill, in one transaction, rewrites the header row for the given key and then
 * calls DeleteRelation and base.DeleteBillSub for that key. ShowBill reads the header row back
 * into omodel and queries the detail table. Bill numbers, batch, remark and user name are escaped
 * with SqlText before being placed in the SQL, and any failure puts the exception message in
 * sReturn and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 工序移转单
    /// </summary>
    public class ClsSc_ProcessMoveBill:ClsXt_BaseBill  //工序移转单
    {
       /// <summary>
       /// Header values for the current bill: ShowBill fills it, and AddBill and ModifyBill read
       /// from it to build their SQL.
       /// </summary>
       public ClsSc_ProcessMoveBillMain omodel = new ClsSc_ProcessMoveBillMain();
       /// <summary>
       /// Detail lines of the current bill; ShowBill clears it before reading the detail table.
       /// </summary>
       public List<ClsSc_ProcessMoveBillSub> DetailColl = new List<ClsSc_ProcessMoveBillSub>();

        public ClsSc_ProcessMoveBill() //构造函数
        {
            // The detail table name is used by the base class; the second to fourth sub-tables are
            // left empty.
            MvarItemKeySub = "Sc_ProcessMoveBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcessMoveBillMain";
            MvarReportTitle = "工序移转单";
            // BillType is passed to ClsPub.CreateBillID in AddBill and is also written to
            // HBillType when a new bill is inserted.
            BillType = "3770";
        }
        ~ClsSc_ProcessMoveBill()  //析构
        {
          // The finalizer only drops the reference to the detail list.
          this.DetailColl = null;  
        }

        /// <summary>
        /// SQL 字符串转义
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles every single quote so that the value stays inside one SQL string literal:
            // A'B becomes A''B, and null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey,ref string  sReturn)
        {
            try
            {
                // The transaction opens before the update so that the header update, the relation
                // delete and the detail delete are committed or rolled back together.
                oCn.BeginTran();
                // HUpDater is set to the current user and HUpDateDate to the server time from
                // getdate(). HMaker and HMakeDate are not in the SET list, so the creator data
                // stays as it was. The date is written with ToShortDateString and therefore
                // follows the current culture's short date format.
                oCn.RunProc("UpDate Sc_ProcessMoveBillMain set " +
                    "   HYear=" + this.omodel.HYear.ToString() +
                    ",HPeriod=" + this.omodel.HPeriod.ToString() +
                    ",HInterID=" + this.omodel.HInterID.ToString() +
                    ",HDate='" + this.omodel.HDate.ToShortDateString() + "'" +
                    ",HBillNo='" + SqlText(this.omodel.HBillNo) + "'" +
                    ",HBillStatus=" + this.omodel.HBillStatus.ToString() +
                    ",HCheckItemNowID=" + this.omodel.HCheckItemNowID.ToString() +
                    ",HCheckItemNextID=" + this.omodel.HCheckItemNextID.ToString() +
                    ",HCheckFlowID=" + this.omodel.HCheckFlowID.ToString() +
                    ",HICMOInterID=" + this.omodel.HICMOInterID.ToString() +
                    ",HICMOBillNo='" + SqlText(this.omodel.HICMOBillNo) + "'" +
                    ",HMaterID=" + this.omodel.HMaterID.ToString() +
                    ",HUnitID=" + this.omodel.HUnitID.ToString() +
                    ",HBatchNo='" + SqlText(this.omodel.HBatchNo) + "'" +
                    ",HOutProcPlanBillNo='" + SqlText(this.omodel.HOutProcPlanBillNo) + "'" +
                    ",HOutProcPlanInterID=" + this.omodel.HOutProcPlanInterID.ToString() +
                    ",HOutProcPlanEntryID=" + this.omodel.HOutProcPlanEntryID.ToString() +
                    ",HInProcPlanBillNo='" + SqlText(this.omodel.HInProcPlanBillNo) + "'" +
                    ",HInProcPlanInterID=" + this.omodel.HInProcPlanInterID.ToString() +
                    ",HInProcPlanEntryID=" + this.omodel.HInProcPlanEntryID.ToString() +
                    ",HOutCenterID=" + this.omodel.HOutCenterID.ToString() +
                    ",HInCenterID=" + this.omodel.HInCenterID.ToString() +
                    ",HOutSourceID=" + this.omodel.HOutSourceID.ToString() +
                    ",HInSourceID=" + this.omodel.HInSourceID.ToString() +
                    ",HQty=" + this.omodel.HQty.ToString() +
                    ",HOutEmpID=" + this.omodel.HOutEmpID.ToString() +
                    ",HInEmpID=" + this.omodel.HInEmpID.ToString() +
                    ",HSeOrderBillNo='" + SqlText(this.omodel.HSeOrderBillNo) + "'" +
                    ",HSeOrderInterID=" + this.omodel.HSeOrderInterID.ToString() +
                    ",HSeOrderEntryID=" + this.omodel.HSeOrderEntryID.ToString() +
                    ",HRemark='" + SqlText(this.omodel.HRemark) + "'" +
                    ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'" +
                    ",HUpDateDate=getdate() where HInterID=" + lngBillKey);                
                // The relation data and then the detail rows for this key are removed in the same
                // transaction. Per its comment, DeleteBillSub deletes the bill's detail rows, so
                // after this call the bill has none until they are written again.
                DeleteRelation(ref sReturn, lngBillKey);
                base.DeleteBillSub(lngBillKey); //删除单据明细
                // omodel is pointed at the key of the row that was just updated, so later steps on
                // this object use that key.
                omodel.HInterID=lngBillKey;
                sReturn = "修改单据成功！";
                // The commit runs only when the update and both deletes have all completed without
                // throwing.
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // The rollback undoes whatever part of the update and deletes already ran, and the
                // exception then goes to the caller with its message in sReturn.
                oCn.RollBack();
                throw e;
            }
        }
       

        /// <summary>
        /// 新增单据
        /// </summary>
        /// <returns></returns>
        public override bool AddBill(ref string  sReturn)
        {
            try
            {
                // The new ID is obtained before BeginTran, so this call runs outside the
                // transaction that the insert uses.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // The column list and the value list must stay in the same order. HBillType comes
                // from the class's BillType field rather than from omodel, HMaker is the current
                // user, and HMakeDate is the server time from getdate(). Only the header row is
                // inserted here.
                oCn.RunProc("Insert Into Sc_ProcessMoveBillMain   (HYear,HPeriod,HBillType,HBillSubType,HInterID,HDate,HBillNo,HBillStatus,HCheckItemNowID,HCheckItemNextID,HCheckFlowID,HICMOInterID,HICMOBillNo,HMaterID,HUnitID,HBatchNo,HOutProcPlanBillNo,HOutProcPlanInterID,HOutProcPlanEntryID,HInProcPlanBillNo,HInProcPlanInterID,HInProcPlanEntryID,HOutCenterID,HInCenterID,HOutSourceID,HInSourceID,HQty,HOutEmpID,HInEmpID,HSeOrderBillNo,HSeOrderInterID,HSeOrderEntryID,HRemark,HMaker,HMakeDate)  values(" +
                    this.omodel.HYear.ToString() + "," +
                    this.omodel.HPeriod.ToString() + ",'" + SqlText(this.BillType) + "','"+ SqlText(this.omodel.HBillSubType) +"'," +
                    this.omodel.HInterID.ToString() + ",'" + this.omodel.HDate.ToShortDateString() + "','" +
                    SqlText(this.omodel.HBillNo) + "'," +
                    this.omodel.HBillStatus.ToString() + "," +
                    this.omodel.HCheckItemNowID.ToString() + "," +
                    this.omodel.HCheckItemNextID.ToString() + "," +
                    this.omodel.HCheckFlowID.ToString() + "," +
                    this.omodel.HICMOInterID.ToString() + ",'" +
                    SqlText(this.omodel.HICMOBillNo) + "'," +
                    this.omodel.HMaterID.ToString() + "," +
                    this.omodel.HUnitID.ToString() + ",'" +
                    SqlText(this.omodel.HBatchNo) + "','" +
                    SqlText(this.omodel.HOutProcPlanBillNo) + "'," +
                    this.omodel.HOutProcPlanInterID.ToString() + "," +
                    this.omodel.HOutProcPlanEntryID.ToString() + ",'" +
                    SqlText(this.omodel.HInProcPlanBillNo) + "'," +
                    this.omodel.HInProcPlanInterID.ToString() + "," +
                    this.omodel.HInProcPlanEntryID.ToString() + "," +
                    this.omodel.HOutCenterID.ToString() + "," +
                    this.omodel.HInCenterID.ToString() + "," +
                    this.omodel.HOutSourceID.ToString() + "," +
                    this.omodel.HInSourceID.ToString() + "," +
                    this.omodel.HQty.ToString() + "," +
                    this.omodel.HOutEmpID.ToString() + "," +
                    this.omodel.HInEmpID.ToString() + ",'" +
                    SqlText(this.omodel.HSeOrderBillNo) + "'," +
                    this.omodel.HSeOrderInterID.ToString() + "," +
                    this.omodel.HSeOrderEntryID.ToString() + ",'" +
                    SqlText(this.omodel.HRemark) + "','" +
                    SqlText(ClsPub.CurUserName) + "',getdate()) ");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
      
    
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                DataSet ds;
                // lngBillKey is a long, so it goes into the query unquoted as plain digits.
                ds = oCn.RunProcReturn("Select * from Sc_ProcessMoveBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessMoveBillMain");
                // When no header row exists, the method returns false with a message and leaves
                // omodel as it was.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }                
                // Each column goes through a ClsPub conversion helper matched to the model field's
                // type; the audit columns such as HBackDate and HMakeDate are read as strings.
                this.omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                this.omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                this.omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HICMOBillNo"]);
                this.omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                this.omodel.HBatchNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBatchNo"]);
                this.omodel.HOutProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HOutProcPlanBillNo"]);
                this.omodel.HOutProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HOutProcPlanInterID"]);
                this.omodel.HOutProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HOutProcPlanEntryID"]);
                this.omodel.HInProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInProcPlanBillNo"]);
                this.omodel.HInProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInProcPlanInterID"]);
                this.omodel.HInProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInProcPlanEntryID"]);
                this.omodel.HOutCenterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HOutCenterID"]);
                this.omodel.HInCenterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInCenterID"]);
                this.omodel.HOutSourceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HOutSourceID"]);
                this.omodel.HInSourceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInSourceID"]);
                // The quantity is read through the double helper, so fractional quantities are
                // kept.
                this.omodel.HQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                this.omodel.HOutEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HOutEmpID"]);
                this.omodel.HInEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInEmpID"]);
                this.omodel.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSeOrderBillNo"]);
                this.omodel.HSeOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSeOrderInterID"]);
                this.omodel.HSeOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSeOrderEntryID"]);
                this.omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
                this.omodel.HBacker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBacker"]);
                this.omodel.HBackDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBackDate"]);
                this.omodel.HChecker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HChecker"]);
                this.omodel.HCheckDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckDate"]);
                this.omodel.HMaker = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaker"]);
                this.omodel.HMakeDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMakeDate"]);
                this.omodel.HUpDater = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDater"]);
                this.omodel.HUpDateDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDateDate"]);
                this.omodel.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseMan"]);
                this.omodel.HCloseDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseDate"]);
                // HCloseType is read as a bool, unlike the other close columns, which are read as
                // strings.
                this.omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteMan"]);
                this.omodel.HDeleteDate = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteDate"]);
                // 明细
                ds = oCn.RunProcReturn("Select * from Sc_ProcessMoveBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_ProcessMoveBillSub");
                // The list is cleared so that detail lines from a bill shown earlier do not
                // remain.
                this.DetailColl.Clear(); 
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // No rollback is needed here because ShowBill only reads and never opens a
                // transaction.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
