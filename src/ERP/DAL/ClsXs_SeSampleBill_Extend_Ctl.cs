/*
 * Stores, loads and routes rows of the Xs_SeSampleBill_Extend table, handing approval steps to
 * stored procedures. AddBill inserts a row from the public omodel and asks
 * h_p_GetNextChecker_SeSample for the next checker, both in one transaction. ShowBill reads a row
 * back into omodel. CheckBill records an approval and asks the same procedure again, and CloseBill
 * marks a row as returned, which hides it from ShowBill. Every method uses the one oCn object,
 * builds its SQL by concatenation and passes string values through SqlText.
 */
using System;
using System.Data;
using SQLHelper;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
namespace DAL
{
    public class ClsXs_SeSampleBill_Extend_Ctl:ClsXt_BaseBill
    {
        /// <summary>
        /// Shared by every method, so BeginTran, Commit and RollBack in AddBill and DeleteBill act
        /// on this same object.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Callers fill this before AddBill and read it after ShowBill, which overwrites the fields
        /// it loads.
        /// </summary>
        public ClsXs_SeSampleBill_Extend_Model omodel = new ClsXs_SeSampleBill_Extend_Model();
        public ClsXs_SeSampleBill_Extend_Ctl()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Xs_SeSampleBill_Extend";

            MvarReportTitle = "需求评审会签表";

            BillType = "";
            HBillSubType = "";

        }
        /// <summary>
        /// Doubles single quotes so a value stays inside its quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; a null field is written as an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            return true;

        }
        public override bool AddBill(ref string sReturn)
        {
            try
            {

                // The insert and the approval-flow call share this transaction, so a failed flow
                // also removes the new row.
                oCn.BeginTran();

                //插入订单主表

                oCn.RunProc("Insert Into Xs_SeSampleBill_Extend   (HBillNo,HCusNumber,HSelType,HReceiveStatus,HRequester,HRequesterDate,HRequesterNote,HStatus)  values('" + SqlText(omodel.HBillNo) + "','" + SqlText(omodel.HCusNumber) + "','" + SqlText(omodel.HSelType) + "','" + SqlText(omodel.HReceiveStatus) + "','" + SqlText(omodel.HRequester) + "','" + SqlText(omodel.HRequesterDate) + "','" + SqlText(omodel.HRequesterNote) + "'," + omodel.HStatus + ") ");


                //创建审核流
                DataSet output = oCn.RunProcReturn("exec h_p_GetNextChecker_SeSample '" + SqlText(omodel.HBillNo) + "'", "Gy_Czygl");
                // No row back from the procedure counts as failure and undoes the insert.
                if (output.Tables[0].Rows.Count == 0)
                {
                    sReturn = "创建审核流失败！";
                    oCn.RollBack();

                    return false;
                }
                else
                {
                    // Column 0 of the first row is a result code and only 99 counts as success;
                    // for a row such as (1, text), the text in column 1 becomes sReturn and the
                    // insert is rolled back.
                    if (ClsPub.isLong(output.Tables[0].Rows[0][0]) != 99)
                    {
                        sReturn = ClsPub.isStrNull(output.Tables[0].Rows[0][1]);
                        oCn.RollBack();
                        return false;
                    }
                }

                sReturn = "新增单据成功！";
                oCn.Commit();

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                // The exception is rethrown after rollback, so callers get both the message in
                // sReturn and the exception.
                throw (ex);
            }

        }
        public bool ShowBill(string lngBillKey, ref string sReturn)
        {
            try
            {
                // Rows with a non-empty HBacker are skipped, so a bill returned by CloseBill
                // reports as not found; only the first matching row is loaded.
                DataSet out1 = oCn.RunProcReturn("Select * from Xs_SeSampleBill_Extend Where HBillNo='" + SqlText(lngBillKey) + "' and isnull(HBacker,'')=''", "Xs_SeSampleBill_Extend");
                if (out1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HItemID = ClsPub.isLong(out1.Tables[0].Rows[0]["HItemID"]);
                omodel.HBillNo = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HBillNo"]);
                omodel.HCusNumber = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HCusNumber"]);

                omodel.HBacker = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = ClsPub.isDate(out1.Tables[0].Rows[0]["HBackDate"]);
                omodel.HSelType = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HSelType"]);
                omodel.HReceiveMoney = ClsPub.isDoule(out1.Tables[0].Rows[0]["HReceiveMoney"]);
                omodel.HReceiveStatus = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HReceiveStatus"]);

               omodel.HRequester = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HRequester"]);
                // Approval dates become short date strings in the current culture, while HBackDate
                // above keeps its date value.
                omodel.HRequesterDate = ClsPub.isDate(out1.Tables[0].Rows[0]["HRequesterDate"]).ToShortDateString();
                omodel.HRequesterNote = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HRequesterNote"]);
                omodel.HManager= ClsPub.isStrNull(out1.Tables[0].Rows[0]["HManager"]);
                omodel.HManagerDate = ClsPub.isDate(out1.Tables[0].Rows[0]["HManagerDate"]).ToShortDateString();
                omodel.HManagerNote = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HManagerNote"]);

                omodel.HAccManager= ClsPub.isStrNull(out1.Tables[0].Rows[0]["HAccManager"]);
                omodel.HAccManagerDate = ClsPub.isDate(out1.Tables[0].Rows[0]["HAccManagerDate"]).ToShortDateString();
                omodel.HAccManagerNote = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HAccManagerNote"]);
                omodel.HLstManager = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HLstManager"]);
                omodel.HLstManagerDate = ClsPub.isDate(out1.Tables[0].Rows[0]["HLstManagerDate"]).ToShortDateString();

                omodel.HLstManagerNote = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HLstManagerNote"]);
                omodel.HProdMan = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HProdMan"]);
                omodel.HProdManDate = ClsPub.isDate(out1.Tables[0].Rows[0]["HProdManDate"]).ToShortDateString();
                omodel.HProdManNote = ClsPub.isStrNull(out1.Tables[0].Rows[0]["HProdManNote"]);
                omodel.HStatus = ClsPub.isLong(out1.Tables[0].Rows[0]["HStatus"]);
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                throw (ex);

            }
        }
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();


                // Deletes by the numeric HItemID, not by HBillNo as the other methods do, so the
                // key needs no quoting.
                oCn.RunProc("Delete From Xs_SeSampleBill_Extend  where HItemID=" + lngBillKey.ToString());
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw (ex);

            }
        }
        /// <summary>
        /// No transaction is opened here, so the check procedure's work stands even if the
        /// next-checker lookup that follows fails.
        /// </summary>
        public bool CheckBill(string lngBillKey, double sMoney, string sHCheckItem, string sNote, ref string sReturn)
        {
            try
            {
                string CheckMan = ClsPub.CurUserName;

                DataSet output;
                output = oCn.RunProcReturn("exec h_p_Xs_SeSampleBill_Extend_Check '" + SqlText(lngBillKey) + "'," + sMoney.ToString() + ",'" + SqlText(sHCheckItem) + "','" + SqlText(sNote) + "','" + SqlText(CheckMan) + "'", "Gy_Czygl");
                if (output.Tables[0].Rows.Count == 0)
                {
                    sReturn = "审核失败！";
                    return false;
                }
                // The check procedure's first cell becomes sReturn and stays the message on
                // success; the lookup below replaces it only on failure.
                sReturn = ClsPub.isStrNull(output.Tables[0].Rows[0][0]);


                //审核流
                DataSet output2;
                output2 = oCn.RunProcReturn("exec h_p_GetNextChecker_SeSample '" + SqlText(lngBillKey) + "'", "Gy_Czygl");
                if (output2.Tables[0].Rows.Count == 0 || output2 == null)
                {
                    sReturn = "创建审核流失败！";
                    return false;
                }
                else
                {
                    // Same 99 rule as in AddBill, but nothing is rolled back here.
                    if (ClsPub.isLong(output2.Tables[0].Rows[0][0]) != 99)
                    {
                        sReturn = ClsPub.isStrNull(output2.Tables[0].Rows[0][1]);
                        return false;
                    }
                }



                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw (ex);

            }
        }
        public bool CloseBill(string lngBillKey, ref string sReturn)
        {
            try
            {
                string BackMan = ClsPub.CurUserName;
                string BackDate = ClsPub.GetServerDate(-1);


                //标记为退回
                oCn.RunProc(" Update Xs_SeSampleBill_Extend set HBacker='" + SqlText(BackMan) + "',HBackDate='" + SqlText(BackDate) + "' Where HBillNo='" + SqlText(lngBillKey) + "'");

                // A log entry names the returned bill, and sReturn is cleared to signal success.
                ClsPub.Add_Log("", "退回产品需求单:" + lngBillKey, ClsPub.CurUserName);
                sReturn = "";

                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw (ex);

            }
        }

    }
}
