/*
 * Creates, updates and loads 停工单 header records (bill type 3702) in the Sc_WorkStopBillMain table.
 * AddBill gets a new HInterID from ClsPub.CreateBillID and inserts one row built from omodel.
 * ModifyBill rewrites the row with the given key from omodel and then calls DeleteRelation, both
 * inside one transaction on oCn. ShowBill reads a row back into omodel. Free-text values pass
 * through SqlText before being placed inside quoted SQL literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using SQLHelper;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Bill object for the work-stop bill, using the oCn connection and bill-type fields it
    /// inherits from ClsXt_BaseBill.
    /// </summary>
    public class ClsSc_WorkStopBill : ClsXt_BaseBill
    {
        #region 公共变量的定义
        /// <summary>
        /// Header shared by all three operations. AddBill and ModifyBill read from it, ShowBill
        /// writes into it, and AddBill also stores the newly created HInterID here.
        /// </summary>
        public ClsSc_WorkStopBillMain omodel = new ClsSc_WorkStopBillMain();
        public List<ClsSc_WorkStopBillSub> DetailColl = new List<ClsSc_WorkStopBillSub>();
        #endregion

        #region 构造、析构函数
        /// <summary>
        /// Sets the main and first sub-table permission keys, the report title and BillType 3702.
        /// No HBillSubType is assigned here.
        /// </summary>
        public ClsSc_WorkStopBill()
        {
            MvarItemKeySub = "Sc_WorkStopBillSub";//按钮权限对应的单据子表
            MvarItemKeySub2 = "";        //按钮权限对应的单据子表2(第一个子表)
            MvarItemKeySub3 = "";        //按钮权限对应的单据子表3(第二个子表)
            MvarItemKeySub4 = "";        //按钮权限对应的单据子表4(第三个子表)

            MvarItemKey = "Sc_WorkStopBillMain";  //按钮权限对应的单据主表

            MvarReportTitle = "停工单";
            BillType = "3702";
        }
        ~ClsSc_WorkStopBill()
        {
            DetailColl = null;
        }
        #endregion

        /// <summary>
        /// Doubles every single quote so text can sit inside a quoted SQL literal; for example it's
        /// becomes it''s. A null input returns null, which string concatenation then turns into an
        /// empty literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region 修改单据
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>成功或失败</returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // Only the header row is updated, and HMaker, HMakeDate and HBillType are left as
            // stored. The audit values come from omodel.HUpDater and omodel.HUpDateDate, so the
            // caller must set them before calling.
            try
            {
                //启动事务 
                oCn.BeginTran();
                //修改主表信息
                oCn.RunProc("UpDate Sc_WorkStopBillMain set   " +
                    "HBillNo='" + SqlText(omodel.HBillNo) +
                    "',HDeptID=" + omodel.HDeptID.ToString() +
                    ",HGroupID=" + omodel.HGroupID.ToString() +
                    ",HSourceID=" + omodel.HSourceID.ToString() +
                    ",HBeginTime='" + omodel.HBeginTime +
                    "',HEndTime='" + omodel.HEndTime +
                    "',HStopReason='" + SqlText(omodel.HStopReason) +
                    "',HDate='" + omodel.HDate +
                    "',HYear='" + omodel.HYear.ToString() +
                    "',HPeriod='" + omodel.HPeriod.ToString() +
                    "',HRemark='" + SqlText(omodel.HRemark) +
                    "',HUpDater='" + SqlText(omodel.HUpDater) +
                    "',HUpDateDate='" + SqlText(omodel.HUpDateDate) +
                    "' where HInterID=" + lngBillKey.ToString())
;
                // Runs inside the same transaction as the update, so an exception here also rolls
                // back the header change. Any text it writes to sReturn is overwritten by the
                // success message once it returns without throwing.
                DeleteRelation(ref sReturn, lngBillKey);//该过程自动检查
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;

            }
            catch (Exception e)
            {
                // sReturn gets the message, the transaction is rolled back, and the exception is
                // rethrown, so the caller sees both.
                sReturn = e.Message;
                oCn.RollBack(); throw (e);
            }
        }
        #endregion


        #region 新增单据
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn">返回信息</param>
        /// <returns>成功或失败</returns>
        public override bool AddBill(ref string sReturn)
        {
            // HMaker comes from ClsPub.CurUserName and HMakeDate from the database's getdate(),
            // not from omodel. HDate is sent via ToShortDateString, so only the date part, in the
            // current culture's short format, is stored.
            try
            {
                // The key is created before BeginTran, outside the transaction, and kept in
                // omodel.HInterID. After a successful call the caller can read the new key from
                // omodel.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                //启动事务 
                oCn.BeginTran();
                //保存主表信息
                oCn.RunProc("Insert Into Sc_WorkStopBillMain   (HBillType,HInterID" +
                ",HBillNo" +
                ",HDate,HYear,HPeriod" +
                ",HMaker,HMakeDate,HRemark" + 
                ",HDeptID,HGroupID,HSourceID,HBeginTime,HEndTime,HStopReason)  values(" +
                "'" + BillType +
                 "'," + omodel.HInterID.ToString() +
                ",'" + SqlText(omodel.HBillNo) + "'" +
                ",'" + omodel.HDate.ToShortDateString() +
                "'," + omodel.HYear.ToString() +
                "," + omodel.HPeriod.ToString() +
                ",'" + SqlText(ClsPub.CurUserName) +
                "',getdate(),'" + SqlText(omodel.HRemark) +
                "'," + omodel.HDeptID.ToString() +
                "," + omodel.HGroupID.ToString() +
                "," + omodel.HSourceID.ToString() +
                ",'" + omodel.HBeginTime +
                "','" + omodel.HEndTime +
                "','" + SqlText(omodel.HStopReason) +
                "') ")
;
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;

            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack(); throw (e);
            }
        }
        #endregion

        #region 显示单据信息
        /// <summary>
        /// 显示单据信息
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>成功或失败</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // A missing row returns false with a not-found message and leaves omodel unchanged.
            // HBeginTime and HEndTime are read back as dates through ClsPub.isDate, while audit
            // columns come back as trimmed text.
            try
            {
                //获取当前单据所有信息
                DataSet ds = oCn.RunProcReturn("Select * from Sc_WorkStopBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_WorkStopBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Text columns read through ToString().Trim() become empty strings when the column
                // holds DBNull.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceID"]);
                omodel.HStopReason = ds.Tables[0].Rows[0]["HStopReason"].ToString().Trim();
                omodel.HBeginTime = ClsPub.isDate(ds.Tables[0].Rows[0]["HBeginTime"]);
                omodel.HEndTime = ClsPub.isDate(ds.Tables[0].Rows[0]["HEndTime"]);
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is set before rethrowing, so a catching caller can still read it
                // from its ref argument.
                sReturn = e.Message;
                throw (e);
            }
        }
        #endregion

    }
}
