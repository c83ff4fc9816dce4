/*
 * Loads one contract ledger bill: the header row from HR_ContractBookBillMain goes into omodel,
 * and every matching row of HR_ContractBookBillSub goes into DetailColl. The constructor sets the
 * inherited view, table, title and type fields. ShowBill reads both tables by HInterID, first the
 * header and then the lines. The header carries the common audit and status columns plus HEmpID,
 * and the lines carry contract number, party, type, dates and message flags as strings.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 合同台账--表头类
    /// </summary>
    public class ClsHR_ContractBookBill : ClsXt_BaseBill
    {//一个单据一个类
        #region "构造函数"
        /// <summary>
        /// Sets the inherited configuration fields. Only one line table is named, and the other
        /// three line-table names are empty.
        /// </summary>
        public ClsHR_ContractBookBill()
        {
            MvarItemKeyForWeb = "h_v_HR_ContractBookBillMain_ForWeb";//WEB表头视图名称
            MvarItemKeySubForWeb = "h_v_HR_ContractBookBillSub_ForWeb";//WEB表身视图名称
            MvarItemKeySub = "HR_ContractBookBillSub";//保存用的 表身表名
            MvarItemKeySub2 = "";//保存用的 表身表名2
            MvarItemKeySub3 = "";//保存用的 表身表名3
            MvarItemKeySub4 = "";//保存用的 表身表名4
            // This is the same table name that ShowBill writes out literally in its header query.
            MvarItemKey = "HR_ContractBookBillMain";//保存用的 表头表名
            MvarReportTitle = "合同记录";//单据名称
            // BillType and HBillSubType share the same code string.
            BillType = "2323";
            HBillSubType = "2323";
        }
        #endregion
        #region "析构函数"
        /// <summary>
        /// Releases the line list reference when the object is finalized. The header model is left
        /// as it is.
        /// </summary>
        ~ClsHR_ContractBookBill()
        {
            //为了加速内存回收，下面的语句可加可不加
            DetailColl = null;//集合类要明确清空一下
        }
        #endregion
        #region"定义实体类"
        /// <summary>
        /// Header entity that ShowBill overwrites property by property. It keeps an earlier bill's
        /// values until a later load succeeds.
        /// </summary>
        public ClsHR_ContractBookBillMain omodel = new ClsHR_ContractBookBillMain();
        /// <summary>
        /// Line entities in query order, cleared and refilled by ShowBill.
        /// </summary>
        public List<ClsHR_ContractBookBillSub> DetailColl = new List<ClsHR_ContractBookBillSub>();
        #endregion

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据表头内码</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>显示成功返回TRUE；不成功返回FALSE</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            // Header query first, then the line query. If the second query throws, omodel has
            // already been updated while DetailColl still holds the old lines.
            try
            {
                //取单据表头数据
                System.Data.DataSet DSBill;
                // The long key is concatenated into the SQL as plain digits.
                DSBill = ((ClsSqlHelper)oCn).RunProcReturn("Select * from HR_ContractBookBillMain Where HInterID=" + lngBillKey.ToString(), "HR_ContractBookBillMain");
                //检查是否无数据
                if (DSBill.Tables[0].Rows.Count == 0)
                {
                    // Returns false before any assignment, so the previously loaded header and
                    // lines stay as they were.
                    sReturn = "单据未找到！";
                    return false;
                }
                //根据内码获取表头记录
                omodel.HYear = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HYear"]);
                // Only row 0 is used. Text columns read with ToString().Trim() map a NULL to "",
                // because DBNull.ToString() returns an empty string.
                omodel.HPeriod = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DSBill.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DSBill.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DSBill.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DSBill.Tables[0].Rows[0]["HBillNo"].ToString().Trim();

                omodel.HBillStatus = ClsPub.isInt(DSBill.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DSBill.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DSBill.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DSBill.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DSBill.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DSBill.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DSBill.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DSBill.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DSBill.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DSBill.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DSBill.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DSBill.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DSBill.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DSBill.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DSBill.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // HEmpID is the only header column read here beyond the shared status and audit
                // fields.
                omodel.HEmpID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HEmpID"]);
                //取单据表身数据
                System.Data.DataSet DsBillDetail;
                // No ORDER BY is used, so the line order is whatever the database returns.
                DsBillDetail = ((ClsSqlHelper)oCn).RunProcReturn("Select * from HR_ContractBookBillSub Where HInterID=" + lngBillKey.ToString(), "HR_ContractBookBillSub");
                // The list is cleared only after the line query has returned. A bill with no line
                // rows yields an empty list and still returns true.
                DetailColl.Clear();
                for (int i = 0; i < DsBillDetail.Tables[0].Rows.Count; i++)
                {
                    // A new entry object is created for each line row.
                    ClsHR_ContractBookBillSub IEntry = new ClsHR_ContractBookBillSub();
                    IEntry.HInterID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HInterID"]);
                    IEntry.HEntryID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HEntryID"]);
                    IEntry.HSourceInterID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    IEntry.HSourceEntryID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    IEntry.HSourceBillType = DsBillDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    IEntry.HSourceBillNo = DsBillDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    IEntry.HRelationQty = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HRelationQty"]);
                    IEntry.HRelationMoney = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    IEntry.HCloseMan = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HCloseMan"]);
                    IEntry.HCloseType = ClsPub.isBool(DsBillDetail.Tables[0].Rows[i]["HCloseType"]);
                    IEntry.HEntryCloseDate = ClsPub.isDate(DsBillDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    IEntry.HRemark = DsBillDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    // All contract columns, including the book, start and end dates, are kept as
                    // strings through isStrNull rather than converted to dates.
                    IEntry.HContractNo = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HContractNo"]);
                    IEntry.HContractComp = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HContractComp"]);
                    IEntry.HContractType = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HContractType"]);
                    IEntry.HBookDate = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HBookDate"]);
                    IEntry.HContractBDate = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HContractBDate"]);
                    IEntry.HContractEDate = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HContractEDate"]);
                    IEntry.HIsEnd = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HIsEnd"]);
                    IEntry.HMsgUser = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HMsgUser"]);
                    IEntry.HMsgTime = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HMsgTime"]);
                    IEntry.HMsgFlag = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HMsgFlag"]);
                    IEntry.HMsgEndFlag = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HMsgEndFlag"]);


                    // Appended in row order, so list positions follow the result rows.
                    DetailColl.Add(IEntry);

                }
                sReturn = "显示单据成功！";
                return true;


            }
            catch (Exception ex)
            {
                // sReturn receives the message before the rethrow, so a catching caller can read
                // it.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
