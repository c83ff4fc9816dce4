/*
 * Records the review of a sales order in the K3_SeOrderBill_CheckExtend table, one row per order
 * keyed by HInterID. AddBill inserts the row from the public omodel and, in the same transaction,
 * runs h_p_GetNextChecker_Order to build the review flow, committing only when that procedure
 * returns 99. CheckBill stamps the current user, the server date and a note into one of five
 * review stages. CloseBill stamps HBacker and HBackDate, ShowBill loads the row back into omodel,
 * and DeleteBill removes a row. All statements run on the instance's own oCn, and each text value
 * written into SQL first passes through SqlText.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using System.Collections;//添加引用

namespace DAL
{ 
    /// <summary>
    /// 销售申请评审
    /// </summary>
    public class ClsK3_SeOrderBill_CheckExtend_Ctl : ClsXt_BaseBill
    {

        /// <summary>
        /// Connection object owned by this instance; AddBill's BeginTran, Commit and RollBack all
        /// act on it, so the insert and the flow procedure share one transaction.
        /// </summary>
        ClsCN oCn = new ClsCN();
        /// <summary>
        /// Holds the values AddBill writes and the values ShowBill loads; callers fill it before
        /// calling AddBill.
        /// </summary>
        public ClsK3_SeOrderBill_CheckExtend_Model omodel = new ClsK3_SeOrderBill_CheckExtend_Model();
        public ClsK3_SeOrderBill_CheckExtend_Ctl()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // Only the main table key is set, because the class reads and writes just this one
            // table; the sub keys, BillType and HBillSubType stay empty.
            MvarItemKey = "K3_SeOrderBill_CheckExtend";
            MvarReportTitle = "销售订单评审";
            BillType = "";
            HBillSubType = "";
        }

        //转义SQL文本中的单引号
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so that a value stays inside its quoted SQL literal; for
            // example, it's becomes it''s. A null value becomes an empty string, so the column
            // gets '' rather than NULL.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey"></param>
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
                // The transaction starts before the insert so that a failed or rejected review
                // flow can roll the new row back.
                oCn.BeginTran();

                // HInterID, HCusID and HStatus are written unquoted as numbers, and the text
                // fields are quoted after SqlText. Only the data-stage reviewer columns are filled
                // here; CheckBill fills the other four stages later.
                oCn.RunProc("Insert Into K3_SeOrderBill_CheckExtend   (" + "HBillNo,HInterID,HCusID,HCusNumber,HDataChecker,HDataCheckDate,HDataCheckNote,HStatus" + ")  values('" + SqlText(omodel.HBillNo) + "'," + omodel.HInterID.ToString() + "," + omodel.HCusID.ToString() + ",'" + SqlText(omodel.HCusNumber) + "','" + SqlText(omodel.HDataChecker) + "','" + SqlText(omodel.HDataCheckDate) + "','" + SqlText(omodel.HDataCheckNote) + "'," + omodel.HStatus.ToString() + ") ");

                //调用审核流生成审核项目
                DataSet ods = oCn.RunProcReturn("exec h_p_GetNextChecker_Order " + omodel.HInterID.ToString(), "Gy_Czygl");  

                // The procedure is run with the new HInterID and must return at least one row; an
                // empty result counts as failure and undoes the insert.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "创建审核流失败！";
                    oCn.RollBack();
                    return false;
                }
                else
                {
                    // A first column of 99 means success and commits the transaction. Any other
                    // code, such as 0, rolls back and passes the procedure's second column to the
                    // caller as the message.
                    if (ClsPub.isLong(ods.Tables[0].Rows[0][0]) == 99)
                    {
                        sReturn = "新增单据成功！";
                        oCn.Commit();

                        return true;
                    }
                    else
                    {
                        sReturn = ClsPub.isStrNull(ods.Tables[0].Rows[0][1]);
                        oCn.RollBack();
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from the insert or the procedure also rolls back before being
                // rethrown, with its message already in sReturn.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet odataset = oCn.RunProcReturn("Select * from K3_SeOrderBill_CheckExtend Where HInterID=" + lngBillKey.ToString(), "K3_SeOrderBill_CheckExtend");
                if (odataset.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // HItemID is the key DeleteBill matches on, while this query, CheckBill and
                // CloseBill all match on HInterID.
                omodel.HItemID = ClsPub.isLong(odataset.Tables[0].Rows[0]["HItemID"]);
                omodel.HInterID = ClsPub.isLong(odataset.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HBillNo"]);
                omodel.HCusID = ClsPub.isLong(odataset.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HBacker = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HBacker"]);
                // HBackDate keeps the converted date value, while the five review-stage dates
                // below become short date text through ToShortDateString, whose format follows the
                // current culture.
                omodel.HBackDate = ClsPub.isDate(odataset.Tables[0].Rows[0]["HBackDate"]);
                omodel.HDataChecker = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HDataChecker"]);
                omodel.HDataCheckDate = ClsPub.isDate(odataset.Tables[0].Rows[0]["HDataCheckDate"]).ToShortDateString();
                omodel.HDataCheckNote = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HDataCheckNote"]);
                omodel.HOverRateChecker = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HOverRateChecker"]);
                omodel.HOverRateCheckDate = ClsPub.isDate(odataset.Tables[0].Rows[0]["HOverRateCheckDate"]).ToShortDateString();
                omodel.HOverRateCheckNote = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HOverRateCheckNote"]);
                omodel.HProdAbilityChecker = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HProdAbilityChecker"]);
                omodel.HProdAbilityCheckDate = ClsPub.isDate(odataset.Tables[0].Rows[0]["HProdAbilityCheckDate"]).ToShortDateString();
                omodel.HProdAbilityCheckNote = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HProdAbilityCheckNote"]);
                omodel.HCostChecker = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HCostChecker"]);
                omodel.HCostCheckDate = ClsPub.isDate(odataset.Tables[0].Rows[0]["HCostCheckDate"]).ToShortDateString();
                omodel.HCostCheckNote = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HCostCheckNote"]);
                omodel.HAccAgeChecker = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HAccAgeChecker"]);
                omodel.HAccAgeCheckDate = ClsPub.isDate(odataset.Tables[0].Rows[0]["HAccAgeCheckDate"]).ToShortDateString();
                omodel.HAccAgeCheckNote = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HAccAgeCheckNote"]);
                omodel.HStatus = ClsPub.isLong(odataset.Tables[0].Rows[0]["HStatus"]);

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                
                throw (ex);
            }
        }

        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        public override bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // The row is chosen by HItemID, so a caller that holds only an HInterID must first
                // load the row through ShowBill to get its HItemID.
                oCn.RunProc("Delete From K3_SeOrderBill_CheckExtend  where HItemID=" + lngBillKey.ToString());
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

        //审核单据
        public bool CheckBill(long lngBillKey, long sStatus, string sNote, ref string sReturn)
        {
            try
            {
                string sUserName = ClsPub.CurUserName;
                string sCheckDate = ClsPub.GetServerDate(-1);
                if (sStatus == 1)
                { 
                    oCn.RunProc(" Update K3_SeOrderBill_CheckExtend set HDataChecker='" + SqlText(sUserName) + "',HDataCheckDate='" + SqlText(sCheckDate) + "',HDataCheckNote='" + SqlText(sNote) + "'  Where HInterID=" + lngBillKey.ToString());
                }
                else if (sStatus == 2)
                {
                    oCn.RunProc(" Update K3_SeOrderBill_CheckExtend set HOverRateChecker='" + SqlText(sUserName) + "',HOverRateCheckDate='" + SqlText(sCheckDate) + "',HOverRateCheckNote='" + SqlText(sNote) + "'  Where HInterID=" + lngBillKey.ToString());
                }
                else if (sStatus == 3)
                {
                    // Example: sStatus 3 with note "ok" sets HProdAbilityChecker to the user name,
                    // HProdAbilityCheckDate to the server date text and HProdAbilityCheckNote to
                    // ok on the row with that HInterID.
                    oCn.RunProc(" Update K3_SeOrderBill_CheckExtend set HProdAbilityChecker='" + SqlText(sUserName) + "',HProdAbilityCheckDate='" + SqlText(sCheckDate) + "',HProdAbilityCheckNote='" + SqlText(sNote) + "'  Where HInterID=" + lngBillKey.ToString());
                }
                else if (sStatus == 4)
                {
                    oCn.RunProc(" Update K3_SeOrderBill_CheckExtend set HCostChecker='" + SqlText(sUserName) + "',HCostCheckDate='" + SqlText(sCheckDate) + "',HCostCheckNote='" + SqlText(sNote) + "'  Where HInterID=" + lngBillKey.ToString());
                }
                else if (sStatus == 5)
                {
                    oCn.RunProc(" Update K3_SeOrderBill_CheckExtend set HAccAgeChecker='" + SqlText(sUserName) + "',HAccAgeCheckDate='" + SqlText(sCheckDate) + "',HAccAgeCheckNote='" + SqlText(sNote) + "'  Where HInterID=" + lngBillKey.ToString());
                }
                sReturn = "审核成功！";
                return true; 
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                
                throw (ex);
            }
        }

        //关闭单据
        public bool CloseBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                string sUserName = ClsPub.CurUserName;
                string sBackDate = ClsPub.GetServerDate(-1);
                
                oCn.RunProc(" Update K3_SeOrderBill_CheckExtend set HBacker='" + SqlText(sUserName) + "',HBackDate='" + SqlText(sBackDate) + "' Where HInterID=" + lngBillKey.ToString());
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
