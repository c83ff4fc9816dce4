/*
 * Creates, updates and reads single bills that are stored in Cg_SupStatusChangeBillMain and keyed
 * by HInterID. All three operations work through the shared omodel header. AddBill gets a new
 * HInterID from ClsPub.CreateBillID and inserts the header inside a transaction on oCn. ModifyBill
 * updates the header for a given key and then calls DeleteRelation before committing. ShowBill
 * copies the stored row back into omodel. None of the methods shown fill DetailColl. Every text
 * value placed in SQL first goes through SqlStr.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using Pub_Class;
using Model;
using System.Data;

namespace DAL
{
    public class ClsCg_SupStatusChangeBill : DBUtility.ClsXt_BaseBill
    {
        #region 本类需要定义属性
        /// <summary>
        /// Header model shared by AddBill, ModifyBill and ShowBill. Callers set its fields before
        /// adding or modifying, and ShowBill writes into it.
        /// </summary>
        public ClsCg_SupStatusChangeBillMain omodel = new ClsCg_SupStatusChangeBillMain();
        /// <summary>
        /// Allocated here and nulled by the finalizer, but no method in this class adds entries to
        /// it.
        /// </summary>
        public List<ClsCg_SupStatusChangeBillSub> DetailColl = new List<ClsCg_SupStatusChangeBillSub>();
        #endregion
        #region 架构函数
        /// <summary>
        /// Only the sub-table key, the main-table key, the report title and BillType "1112" are
        /// set. The web-view keys and HBillSubType are left at their base-class values.
        /// </summary>
        public ClsCg_SupStatusChangeBill()
        {
            //作为子查询提供字段，可指定多个
            MvarItemKeySub = "Cg_SupStatusChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            //作为主查询提供字段，有且只能指定一个
            MvarItemKey = "Cg_SupStatusChangeBillMain";
            MvarReportTitle = "客户信用额度申请单";
            BillType = "1112";
        }
        ~ClsCg_SupStatusChangeBill()
        {            
            DetailColl = null;
        }
        #endregion

        #region 本类基础函数

        //修改单据
        public override bool ModifyBill( Int64 lngBillKey,ref string sReturn)
        {
            //从单据头得到单据主键，在修改单据之前需要先调r显示单据方法            
            try
            {
                //开始事务
                oCn.BeginTran();

                #region 修改单据头
                // Rewrites every editable header column in one statement. The row is chosen by the
                // lngBillKey parameter, not by omodel.HInterID. HUpDater and HUpDateDate are
                // copied from omodel, so the caller has to set them. HDate is concatenated using
                // its default string conversion.
                oCn.RunProc("UpDate Cg_SupStatusChangeBillMain set "
                      + "   HBillNo='" + SqlStr(omodel.HBillNo) + 
                      "',HDeptID=" + omodel.HDeptID.ToString() +
                       ",HEmpID=" + omodel.HEmpID.ToString() +
                       ",HSupID=" + omodel.HSupID.ToString() +
                       ",HDate='" + omodel.HDate + 
                      "',HChangeStatus='" + SqlStr(omodel.HChangeStatus) +
                        //申请原因
                      "',HReason='" + SqlStr(omodel.HReason) + 
     
                      //财务审批以及审批意见
                      "',HFinanceCheck='" + SqlStr(omodel.HFinanceCheck) +
                      "',HFinanceCheckStatus='" + SqlStr(omodel.HFinanceCheckStatus) +

                      //总经理审批以及审批意见
                      "',HGeneralManager='" + SqlStr(omodel.HGeneralManager) +
                      "',HGeneralManagerStatus='" + SqlStr(omodel.HGeneralManagerStatus) +
                      "',HUpDater='"+SqlStr(omodel.HUpDater)+ 
                      "',HUpDateDate='"+SqlStr(omodel.HUpDateDate)+ 
                      "' where HInterID=" + lngBillKey.ToString());




                #endregion

                #region 修改单据体
                //删除单据体
                DeleteRelation(ref sReturn, lngBillKey);        
                #endregion
    
                // The commit follows both the header update and the DeleteRelation call, so an
                // exception in either one leads to RollBack instead.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // sReturn gets the error text, the transaction is rolled back and the exception is
                // rethrown, so the caller receives both the text and the exception.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        //增加单据
        public override bool AddBill(ref string sReturn)
        {
            // The new key is written into omodel.HInterID before the transaction begins. After a
            // successful add, omodel therefore carries the key that ShowBill or ModifyBill can
            // use.
            try
            {
                //增加单据头数据
                omodel.HInterID = ClsPub.CreateBillID(BillType , ref ClsPub.sExeReturnInfo);
                //开始事务
                oCn.BeginTran();

                #region 新增单据头
                // The 17 listed columns line up with 17 values in the same order. HMaker comes
                // from ClsPub.CurUserName, not from omodel, and HMakeDate comes from the server's
                // getdate(). HDate is written with ToShortDateString, so only the date part is
                // stored.
                oCn.RunProc("Insert Into Cg_SupStatusChangeBillMain " +
                    "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HEmpID,HDeptID,HSupID,HReason,HFinanceCheck"+
                    ",HFinanceCheckStatus,HGeneralManager,HGeneralManagerStatus,HChangeStatus) " +
                    " values('"+BillType+"'," +
                       omodel.HInterID +
                      ",'" + SqlStr(omodel.HBillNo) +
                      "','" + omodel.HDate.ToShortDateString() +
                      "'," + omodel.HYear.ToString() +
                      "," + omodel.HPeriod.ToString() +
                      ",'" + SqlStr(ClsPub.CurUserName) +
                       "',getdate()" +
                        //制单日期
                      "," + omodel.HEmpID.ToString() +
                       "," + omodel.HDeptID.ToString() +
                       "," + omodel.HSupID.ToString() +
                        //申请原因
                      ",'" + SqlStr(omodel.HReason) +
     
                      //财务审批以及审批意见
                      "','" + SqlStr(omodel.HFinanceCheck) +
                      "','" + SqlStr(omodel.HFinanceCheckStatus) +

                      //总经理审批以及审批意见
                      "','" + SqlStr(omodel.HGeneralManager) +
                      "','" + SqlStr(omodel.HGeneralManagerStatus) +
                      "','" + SqlStr(omodel.HChangeStatus) +
                      "') ");
                #endregion
    
                // The message is set before Commit, so if Commit throws, the catch block replaces
                // it with the error text.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Same error path as ModifyBill: record the message, roll back, rethrow.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        //显示单据
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            //得到单据集
            try
            {
                // Loads the header by numeric key. For example, key 42 produces "... Where
                // HInterID=42".
                DataSet BillSet = oCn.RunProcReturn("Select * from Cg_SupStatusChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_SupStatusChangeBillMain");
                // When no row matches, this returns false without touching omodel.
                if (BillSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                //显示单据头
                omodel.HInterID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HInterID"]);
                // Text columns go through ToString().Trim(), so DBNull arrives as an empty string.
                // Ids, year and period go through isLong, and HDate goes through isDate.
                omodel.HBillNo = BillSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(BillSet.Tables[0].Rows[0]["HDate"]);

                omodel.HYear = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HPeriod"]);

                omodel.HEmpID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSupID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HDeptID = ClsPub.isLong(BillSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HChangeStatus = BillSet.Tables[0].Rows[0]["HChangeStatus"].ToString().Trim();

                //申请原因
                omodel.HReason = BillSet.Tables[0].Rows[0]["HReason"].ToString().Trim();

                //财务审批以及审批意见
                omodel.HFinanceCheck = BillSet.Tables[0].Rows[0]["HFinanceCheck"].ToString().Trim();
                omodel.HFinanceCheckStatus = BillSet.Tables[0].Rows[0]["HFinanceCheckStatus"].ToString().Trim();

                //总经理审批以及审批意见
                omodel.HGeneralManager = BillSet.Tables[0].Rows[0]["HGeneralManager"].ToString().Trim();
                omodel.HGeneralManagerStatus = BillSet.Tables[0].Rows[0]["HGeneralManagerStatus"].ToString().Trim();

                // Audit columns such as maker, checker, closer and deleter are kept as trimmed
                // strings, including their dates.
                omodel.HMaker = BillSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = BillSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = BillSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = BillSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = BillSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = BillSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = BillSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = BillSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = BillSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = BillSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = BillSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = BillSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Only header fields are loaded, and DetailColl is left unchanged.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }

        #endregion

        #region 本类特殊函数
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b. null becomes "".
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #endregion

    }
}
