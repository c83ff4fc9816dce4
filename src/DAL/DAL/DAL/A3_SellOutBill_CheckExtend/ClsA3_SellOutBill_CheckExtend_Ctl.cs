/*
 * Stores and drives a shipment review sign-off record in table A3_SellOutBill_CheckExtend, keyed
 * by bill number for most operations. The public omodel is the shared state: AddBill reads its
 * fields to build the insert, and ShowBill overwrites them from the stored row. After an insert
 * and after each check, the procedure h_p_GetNextChecker_SellOut is run for the bill, and its
 * first result row decides success. CloseBill stamps HBacker on the row, which hides it from
 * ShowBill afterwards. AddBill and DeleteBill begin and end a transaction on the shared oCn
 * connection, while CheckBill and CloseBill call no BeginTran.
 */
using System;
using Model;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using SQLHelper;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// 开发補助單-销售发货 报表控制层
    /// </summary>
    public class ClsA3_SellOutBill_CheckExtend_Ctl : ClsXt_BaseBill
    {
        /// <summary>
        /// One connection object is shared by every method, so a transaction begun in AddBill or
        /// DeleteBill lives on it until that method commits or rolls back.
        /// </summary>
        private ClsCN oCn=new ClsCN();
        //创建报表实体
        public ClsA3_SellOutBill_CheckExtend_Model omodel = new ClsA3_SellOutBill_CheckExtend_Model();

        /// <summary>
        /// 发货评审会签表
        /// </summary>
        public ClsA3_SellOutBill_CheckExtend_Ctl()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The item key matches the table name used in every SQL statement below.
            MvarItemKey = "A3_SellOutBill_CheckExtend";
            MvarReportTitle = "发货评审会签表";

            BillType = "";
            HBillSubType = "";
        }

        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string rather than throwing.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            return true;
        }

        /// <summary>
        /// 新增单据
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            
            try
            {
                oCn.BeginTran();
                // String fields are quoted through SqlText, while HReceiveMoney and HStatus are
                // concatenated unquoted as numbers; HRequesterDate is already a string on the
                // model and goes in as text.
                oCn.RunProc("Insert Into A3_SellOutBill_CheckExtend " +
                    "  (HBillNo,HCusNumber,HReceiveStatus,HReceiveType,HReceiveMoney,HRequester,HRequesterDate,HRequesterNote,HStatus)"+
                    " values('" + SqlText(omodel.HBillNo) + "','"+ SqlText(omodel.HCusNumber) + "','" + SqlText(omodel.HReceiveStatus) + "','" + SqlText(omodel.HReceiveType) + "',"+ omodel.HReceiveMoney + ",'"+ SqlText(omodel.HRequester) + "','"+ SqlText(omodel.HRequesterDate) + "','" + SqlText(omodel.HRequesterNote) + "'," + omodel.HStatus +") ");

                // Runs inside the same open transaction, after the insert, so the procedure works
                // on the bill that was just written.
                DataSet ds = oCn.RunProcReturn("exec h_p_GetNextChecker_SellOut '" + SqlText(omodel.HBillNo) + "'", "Gy_Czygl");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // An empty result undoes the insert, so no row is left for a bill whose review
                    // flow was not created.
                    sReturn = "创建审核流失败！";
                    oCn.RollBack();
                    return false;
                }
                else
                {
                    // Any first-column value other than 99 counts as failure; the second column
                    // then becomes the message and the insert is rolled back.
                    if (Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0][0]) != 99)
                    {
                        sReturn = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0][1]);
                        oCn.RollBack();
                        return false;
                    }
                }
                sReturn = "新增单据成功！";
                // Commit happens only after the procedure result has been accepted.
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                // The message is set and the transaction rolled back before rethrowing, so the
                // caller gets both the exception and sReturn.
                throw ex;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据号</param>
        /// <param name="sReturn">返回信息</param>
        public bool ShowBill(string lngBillKey, ref string sReturn)
        {
            try
            {
                // Only rows whose HBacker is null or empty match, so a bill already returned
                // through CloseBill reports not found here.
                DataSet ds =oCn.RunProcReturn("Select * from A3_SellOutBill_CheckExtend Where HBillNo='" + SqlText(lngBillKey) + "' and isnull(HBacker,'')=''", "A3_SellOutBill_CheckExtend");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    omodel.HItemID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HItemID"]);
                    omodel.HBillNo = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                    omodel.HCusNumber = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCusNumber"]);
                    omodel.HBacker = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBacker"]);
                    omodel.HBackDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HBackDate"]);
                    omodel.HReceiveMoney = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[0]["HReceiveMoney"]);
                    omodel.HReceiveType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HReceiveType"]);
                    omodel.HReceiveStatus = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HReceiveStatus"]);
                    omodel.HRequester = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRequester"]);
                    // The requester, account manager and last manager dates are stored on the
                    // model as short date strings in the current culture format, while HBackDate
                    // stays a date.
                    omodel.HRequesterDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HRequesterDate"]).ToShortDateString();
                    omodel.HRequesterNote = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRequesterNote"]);
                    omodel.HAccManager = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAccManager"]);
                    omodel.HAccManagerDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HAccManagerDate"]).ToShortDateString();
                    omodel.HAccManagerNote = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAccManagerNote"]);
                    omodel.HLstManager = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLstManager"]);
                    omodel.HLstManagerDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HLstManagerDate"]).ToShortDateString();
                    omodel.HLstManagerNote = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLstManagerNote"]);
                    omodel.HStatus = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HStatus"]);
                    sReturn = "显示单据成功！";
                }

                // Reached only on the found path; the not-found branch has already returned false.
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }

        }

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey">单据Key</param>
        /// <param name="sReturn">返回信息</param>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                 oCn.BeginTran();
                 // Unlike the other methods, deletion is keyed by the numeric HItemID, the value
                 // ShowBill loads into omodel.HItemID, not by bill number.
                 oCn.RunProc("Delete From A3_SellOutBill_CheckExtend  where HItemID="+ lngBillKey.ToString());
                
                 sReturn = "删除单据成功！";
                 oCn.Commit();
                 return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;

            }
        }

        /// <summary>
        /// 发货评审审核
        /// </summary>
        /// <param name="lngBillKey">单据号</param>
        /// <param name="sDate">审核日期</param>
        /// <param name="sHCheckItem">审核项目</param>
        /// <param name="sNote">审核意见</param>
        /// <param name="sReturn">返回信息</param>
        public bool CheckBill(string lngBillKey, DateTime sDate, string sHCheckItem, string sNote, ref string sReturn)
        {
            try
            {
                DataSet dtResult;
                // The operator recorded by the check procedure is the current logged-in user, not
                // a parameter.
                string HOperator = Pub_Class.ClsPub.CurUserName;
             
                // The date goes in as ToShortDateString text, so its format follows the current
                // culture.
                DataSet ds = oCn.RunProcReturn("exec h_p_A3_SellOutBillExtend_Check '" + SqlText(lngBillKey) + "','" + sDate.ToShortDateString() + "','" + SqlText(sHCheckItem) + "','" + SqlText(sNote) + "','" + SqlText(HOperator) + "'", "Gy_Czygl");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "审核失败！";
                    return false;
                }
                else
                {
                    // The check procedure's first cell becomes the message and is kept as the
                    // final sReturn when the next-checker step succeeds.
                    sReturn = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0][0]);
                }

                // After each check the next checker is looked up again, using the same procedure
                // that AddBill runs.
                dtResult = oCn.RunProcReturn("exec h_p_GetNextChecker_SellOut '" + SqlText(lngBillKey) + "'", "Gy_Czygl");
                if (dtResult.Tables[0].Rows.Count == 0 || dtResult == null)
                {
                    sReturn = "创建审核流失败！";
                    return false;
                }
                // Same 99 rule as AddBill, but with no transaction open there is nothing to roll
                // back, and the check's effects stay in place.
                if (Pub_Class.ClsPub.isLong(dtResult.Tables[0].Rows[0][0]) != 99)
                {
                    sReturn = Pub_Class.ClsPub.isStrNull(dtResult.Tables[0].Rows[0][1]);
                    return false;
                }


           
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }


        /// <summary>
        /// 退回发货单
        /// </summary>
        /// <param name="lngBillKey">单据号</param>
        /// <param name="sReturn">返回信息</param>
        public bool CloseBill(string lngBillKey, ref string sReturn)
        {
            try
            {

                string HBacker = Pub_Class.ClsPub.CurUserName;
                string HBackerDate = Pub_Class.ClsPub.GetServerDate(-1);
                // Marks every row with this bill number as returned; the row is kept, and only
                // ShowBill's HBacker filter hides it.
                oCn.RunProc(" Update A3_SellOutBill_CheckExtend set HBacker='" + SqlText(HBacker) + "',HBackDate='" + SqlText(HBackerDate) + "' Where HBillNo='" + SqlText(lngBillKey) + "'");

                // A log entry naming the bill is written after the update succeeds.
                Pub_Class.ClsPub.Add_Log("", "退回发货单：" + lngBillKey, Pub_Class.ClsPub.CurUserName);
                // Success is signalled by an empty message rather than a confirmation text.
                sReturn = "";
                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
