/*
 * Stores and loads other-receivable bills as a YS_ReceiveOtherBillMain header plus
 * YS_ReceiveOtherBillSub entries that share HInterID. Callers fill omodel and DetailColl before
 * AddBill or ModifyBill. AddBill takes a new HInterID from ClsPub.CreateBillID and inserts the
 * header, then each entry; ModifyBill updates the header, calls the base DeleteRelation and
 * DeleteBillSub, then re-inserts each entry. Both writers run inside one oCn transaction that
 * commits at the end, or rolls back and rethrows on any exception. ShowBill runs the other way,
 * reading the header into omodel and rebuilding DetailColl.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// 其他应收单单据
    /// </summary>
    public class ClsYS_ReceiveOtherBill : ClsXt_BaseBill   //其他应收单，继承单据基类
    {
        /// <summary>
        /// Header model shared by all three bill methods: the writers read it, ShowBill fills it,
        /// and AddBill replaces its HInterID with the newly created ID.
        /// </summary>
        public ClsYS_ReceiveOtherBillMain omodel = new ClsYS_ReceiveOtherBillMain();
        /// <summary>
        /// Entries written by AddBill and ModifyBill with one INSERT each and refilled by ShowBill;
        /// an empty list writes a bill with no entries.
        /// </summary>
        public List<ClsYS_ReceiveOtherBillSub> DetailColl = new List<ClsYS_ReceiveOtherBillSub>();//分录
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsYS_ReceiveOtherBill()//构造函数
        {
            // The main and sub keys name this bill's tables; the other sub keys are left empty.
            MvarItemKeySub = "YS_ReceiveOtherBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "YS_ReceiveOtherBillMain";
            MvarReportTitle = "其他应收单";
            // BillType feeds CreateBillID and, together with HBillSubType, the HBillType and
            // HBillSubType columns that AddBill inserts; both hold the same code here.
            BillType = "2002";
            HBillSubType = "2002";
        }
        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsYS_ReceiveOtherBill()
        {
            DetailColl = null;
        }
        #endregion //构造函数
        /// <summary>
        /// Quote-doubling for values placed inside quoted SQL literals: a'b becomes a''b, and null
        /// becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #region 函数-修改单据
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Everything from the header update to the last entry insert runs in this
                // transaction, so a failure at any step rolls all of them back in the catch.
                this.oCn.BeginTran(); //开始事务
                #region 单据主表_更新
                // HMaker, HBillType and HInterID are not in the SET list, so they keep their
                // stored values; HUpDater takes the current user, HUpDateDate the server's
                // getdate(), and HAccDate is written with ToShortDateString, which drops its time
                // part.
                this.oCn.RunProc("UpDate YS_ReceiveOtherBillMain set " +
                    "  HBillNo='" + SqlText(omodel.HBillNo) +
                    "',HDate='" + omodel.HDate +
                    "',HYear='" + omodel.HYear.ToString() +
                    "',HPeriod='" + omodel.HPeriod.ToString() +
                    "',HRemark='" + SqlText(omodel.HRemark) +
                    "',HUpDater='" + SqlText(ClsPub.CurUserName) +
                    "',HUpDateDate=getdate(),HAccDate='" + omodel.HAccDate.ToShortDateString() +
                    "',HCusID=" + omodel.HCusID.ToString() +
                    ",HCurID=" + omodel.HCurID.ToString() +
                    ",HExRate=" + omodel.HExRate.ToString() +
                    ",HDeptID=" + omodel.HDeptID.ToString() +
                    ",HEmpID=" + omodel.HEmpID.ToString() +
                    ",HSumMoney=" + omodel.HSumMoney.ToString() +
          
                    ",HExplanation='" + SqlText(omodel.HExplanation) +
                    "',HInnerBillNo='" + SqlText(omodel.HInnerBillNo) +
                    "' where HInterID=" + lngBillKey.ToString());
                #endregion
                #region 删除上游关系表数据并更新上游是否关闭
                // DeleteRelation and DeleteBillSub come from the base class and run after the
                // header update and before the entry inserts, inside the same transaction.
                DeleteRelation(ref sReturn, lngBillKey);
                #endregion
                #region 删除原单据数据（分录）
                this.DeleteBillSub(lngBillKey);
                #endregion
                #region 重新添加新单据数据
                // Setting HInterID from lngBillKey makes every inserted entry point at the bill
                // being modified, whatever ID omodel held before.
                omodel.HInterID = lngBillKey;
                foreach (ClsYS_ReceiveOtherBillSub obody in DetailColl)
                {
                    // Each entry keeps its own HEntryID from DetailColl, and nothing here
                    // renumbers or checks for duplicates; HCloseType and HEntryCloseDate are
                    // written as their ToString text inside quotes.
                    this.oCn.RunProc("Insert into YS_ReceiveOtherBillSub (HInterID,HEntryID,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationQty,HRelationMoney,HCloseMan,HCloseType,HEntryCloseDate,HRemark) values(" + omodel.HInterID.ToString() + "," + obody.HEntryID.ToString() + "," + obody.HSourceInterID.ToString() + "," + obody.HSourceEntryID.ToString() + ",'" + SqlText(obody.HSourceBillType) + "','" + SqlText(obody.HSourceBillNo) + "'," + obody.HRelationQty.ToString() + "," + obody.HRelationMoney.ToString() + ",'" + SqlText(obody.HCloseMan) + "','" + obody.HCloseType.ToString() + "','" + obody.HEntryCloseDate.ToString() + "','" + SqlText(obody.HRemark) + "')");
                }
                #endregion 
                sReturn = "修改单据成功！";
                // sReturn is set before Commit, so if Commit throws, the catch overwrites it with
                // the error text.
                this.oCn.Commit();//
                return true;
            }
            catch (Exception er)
            {
                // The error text is saved, the transaction rolled back and the exception rethrown,
                // so the method never returns false.
                sReturn = er.Message;
                this.oCn.RollBack();//回滚
                throw er;
            }
        }
        #endregion //函数-修改单据
        #region 函数-添加单据
        /// <summary>
        /// 添加单据
        /// </summary>
        /// <param name="sReturn"></param>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                //取InterID
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);                
                // The new HInterID was created on the previous line, ahead of BeginTran, and its
                // status text goes to ClsPub.sExeReturnInfo rather than sReturn.
                this.oCn.BeginTran(); //开始事务
                #region 单据主表_添加
                // HMaker is the current user and HMakeDate the server's getdate(); HBillType and
                // HBillSubType come from the constructor values, not from omodel, and HAccDate is
                // cut to its short date.
                this.oCn.RunProc("Insert Into YS_ReceiveOtherBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HAccDate,HCusID,HCurID,HExRate,HDeptID,HEmpID,HSumMoney,HExplanation,HInnerBillNo)  values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() +",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','"+SqlText(ClsPub.CurUserName)+"',getdate(),'" + omodel.HAccDate.ToShortDateString()  +"'," + omodel.HCusID.ToString()   +","+omodel.HCurID.ToString()  +","+omodel.HExRate.ToString()   +", "+omodel.HDeptID.ToString()   +","+omodel.HEmpID.ToString()   +","+omodel.HSumMoney.ToString() +",'" + SqlText(omodel.HExplanation) +"','" + SqlText(omodel.HInnerBillNo) + "') " );
                #endregion
                // Entries reuse the omodel.HInterID just created, so header and entries share the
                // key; the statement is the same one ModifyBill uses.
                foreach (ClsYS_ReceiveOtherBillSub obody in DetailColl)
                {
                    this.oCn.RunProc("Insert into YS_ReceiveOtherBillSub (HInterID,HEntryID,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationQty,HRelationMoney,HCloseMan,HCloseType,HEntryCloseDate,HRemark) values(" + omodel.HInterID.ToString() + "," + obody.HEntryID.ToString() + "," + obody.HSourceInterID.ToString() + "," + obody.HSourceEntryID.ToString() + ",'" + SqlText(obody.HSourceBillType) + "','" + SqlText(obody.HSourceBillNo) + "'," + obody.HRelationQty.ToString() + "," + obody.HRelationMoney.ToString() + ",'" + SqlText(obody.HCloseMan) + "','" + obody.HCloseType.ToString() + "','" + obody.HEntryCloseDate.ToString() + "','" + SqlText(obody.HRemark) + "')");
                }
                sReturn = "新增单据成功！";
                this.oCn.Commit();//
                return true;
            }
            catch (Exception er)
            {
                // Same failure handling as ModifyBill: message into sReturn, rollback, then
                // rethrow.
                sReturn = er.Message;
                this.oCn.RollBack();//回滚
                throw er;
            }
        }
        #endregion //函数-添加单据
        #region 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                #region 取表头信息
                // The header is looked up by HInterID; a missing row returns false with the
                // message and leaves omodel and DetailColl unchanged.
                DataSet ods = this.oCn.RunProcReturn("Select * from YS_ReceiveOtherBillMain Where HInterID=" + lngBillKey.ToString(), "YS_ReceiveOtherBillMain");
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;//
                }
                //绑定数据
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                // Unlike the routing header, values here go to the ClsPub converters as raw column
                // values; only the first matching row is read.
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // Status and approval-flow fields are read here, although neither writer in this
                // class sets them.
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                // HAccDate comes back through isDate into the same field that the writers format
                // with ToShortDateString.
                omodel.HAccDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HAccDate"]);
                
                omodel.HCusID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"]);
                omodel.HCurID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(ods.Tables[0].Rows[0]["HExRate"]);
                omodel.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSumMoney = ClsPub.isDoule(ods.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                #endregion
                #region 取分录信息
                // This entry query has no ORDER BY, so DetailColl follows the row order the
                // database returns rather than HEntryID.
                DataSet Sub = this.oCn.RunProcReturn("Select * from YS_ReceiveOtherBillSub Where HInterID=" + lngBillKey.ToString(), "YS_ReceiveOtherBillSub");
                
                // Cleared first so a second ShowBill replaces, rather than appends to, the entries
                // of a previous bill.
                DetailColl.Clear();
                for (int i = 0; i < Sub.Tables[0].Rows.Count; i++)
                {
                    ClsYS_ReceiveOtherBillSub oDetail = new ClsYS_ReceiveOtherBillSub();
                    // Each row maps the same twelve columns that the INSERT statements write, so a
                    // shown bill carries every entry field the writers store.
                    oDetail.HInterID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = Sub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = Sub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = ClsPub.isDoule(Sub.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = ClsPub.isDoule(Sub.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = ClsPub.isStrNull(Sub.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = ClsPub.isBool(Sub.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = ClsPub.isDate (Sub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark =Sub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    DetailColl.Add(oDetail);
                }
                #endregion
                // Reached only after the header and all entry rows have been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // The message goes out through sReturn before the rethrow; this read opens no
                // transaction, so there is nothing to roll back.
                sReturn = er.Message;
                throw er;
            }

        }
        #endregion//显示单据
    }
}
