/*
 * Loads and approves a file change request bill that is stored in two tables keyed by HInterID:
 * the header table OA_FileChangeRequestBillMain and the detail table OA_FileChangeRequestBillSub.
 * ShowBill reads the single header row into omodel and every detail row into DetailColl, and
 * callers read those two public fields after it returns true. CheckBill writes the current user
 * and the server date into the header as checker and check date. It then runs the
 * h_p_OA_FileBill_Del procedure with the file ID the caller passes in. Both methods put a message
 * into sReturn and rethrow database exceptions rather than returning false for them.
 */
using System.Data;
using System;       
using SQLHelper;
using Model;
using System.Windows.Forms;
using Pub_Class;
using System.Collections.Generic;

namespace DAL
{
    /// <summary>
    /// 文件变更申请单
    /// </summary>
    public class ClsOA_FileChangeRequestBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 本DAL主模型
        /// </summary>
        public ClsOA_FileChangeRequestBillMain omodel = new ClsOA_FileChangeRequestBillMain();
        /// <summary>
        /// 本DAL明细模型列表
        /// </summary>
        public List<ClsOA_FileChangeRequestBillSub> DetailColl = new List<ClsOA_FileChangeRequestBillSub>();

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsOA_FileChangeRequestBill()
        {
            // These keys name the same header and detail tables that ShowBill queries by literal
            // name; the three extra sub keys stay empty because only one detail table is read.
            MvarItemKeySub = "OA_FileChangeRequestBillSub";
            MvarItemKeySub2 = ""; 
            MvarItemKeySub3 = ""; 
            MvarItemKeySub4 = ""; 
            MvarItemKey = "OA_FileChangeRequestBillMain";
            MvarReportTitle = "文件变更申请单"; 
            // The bill type and subtype share one code; nothing else in this class reads them.
            BillType = "4520"; 
            HBillSubType = "4520";
        }
        /// <summary>
        /// 析构
        /// </summary>
        ~ClsOA_FileChangeRequestBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 根据传入的单据内码,显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Any exception below lands in the catch, which fills sReturn and rethrows, so a
            // caller sees false only when the bill is missing.
            try
            {
                ////加载单据主表信息

                DataSet oDs = oCn.RunProcReturn("Select * from OA_FileChangeRequestBillMain Where HInterID=" + lngBillKey.ToString(), "OA_FileChangeRequestBillMain");

                // With no header row the method returns early, so omodel keeps whatever an earlier
                // call loaded and DetailColl is not cleared.
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                ////单据主表信息      

                omodel.HYear = ClsPub.isLong(oDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDs.Tables[0].Rows[0]["HDate"]);
                // Text and date-like columns read through ToString().Trim() become an empty string
                // when the column is DBNull, because DBNull.ToString() returns an empty string.
                omodel.HBillNo = oDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // Header fields are overwritten one by one on the existing omodel rather than on a
                // new instance, so only the columns listed here are refreshed.
                omodel.HCloseType = ClsPub.isBool(oDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HUse = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HUse"]);
                omodel.HExplanation = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HFileInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HFileInterID"]);
                omodel.HChangeType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HChangeType"]);

                ////加载单据明细表信息

                DataSet oDs1 = oCn.RunProcReturn("Select * from OA_FileChangeRequestBillSub Where HInterID=" + lngBillKey.ToString(), "OA_FileChangeRequestBillSub");
                // DetailColl is emptied before filling, so calling ShowBill twice for the same key
                // does not duplicate entries; a bill with no detail rows leaves it empty and still
                // returns true.
                DetailColl.Clear();
                // Rows are added in the order the query returns them; the query has no ORDER BY,
                // so HEntryID order is not guaranteed.
                for (int i = 0; i < oDs1.Tables[0].Rows.Count; i++)
                {                   
                    ////单据明细信息、

                    ClsOA_FileChangeRequestBillSub oTempModel = new ClsOA_FileChangeRequestBillSub();
                    ////主键
                    ////ID

                    oTempModel.HInterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HInterID"]);
                    // Each entry carries both the bill's HInterID and its own HEntryID, which
                    // together identify one detail line.
                    oTempModel.HEntryID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HEntryID"]);

                    ////来源表ID，用于转单\关联\追溯
                    oTempModel.HSourceInterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSourceInterID"]);
                    oTempModel.HSourceEntryID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSourceEntryID"]);

                    ////来源表单类型，用于转单、关联、追溯
                    oTempModel.HSourceBillType = oDs1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();

                    ////来源表单编号，用于转单、关联、追溯
                    oTempModel.HSourceBillNo = oDs1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    ////关联信息，用于销售、采购退货关联
                    oTempModel.HRelationQty = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HRelationQty"]);
                    ////关联信息，用于销售、采购退货关联
                    oTempModel.HRelationMoney = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HRelationMoney"]);

                    ////关闭人
                    oTempModel.HCloseMan =ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HCloseMan"]);

                    ////关闭标志，0-未关闭，1-已关闭
                    oTempModel.HCloseType = ClsPub.isBool(oDs1.Tables[0].Rows[i]["HCloseType"]);

                    ////关闭日期
                    oTempModel.HEntryCloseDate = ClsPub.isDate(oDs1.Tables[0].Rows[i]["HEntryCloseDate"]);

                    ////摘要
                    oTempModel.HRemark = oDs1.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    ////物料代码
                    oTempModel.HMaterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HMaterID"]);

                    ////单位ID
                    oTempModel.HUnitID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HUnitID"]);

                    ////数量
                    oTempModel.HQty = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HQty"]);

                    ////日期
                    oTempModel.HDate = ClsPub.isDate(oDs1.Tables[0].Rows[i]["HDate"]);

                    ////销售订单内码
                    oTempModel.HSeOrderInterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSeOrderInterID"]);

                    ////销售订单分录内码
                    oTempModel.HSeOrderEntryID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSeOrderEntryID"]);

                    ////销售订单单号
                    oTempModel.HSeOrderBillNo = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HSeOrderBillNo"]);                   

                    // A fresh model is built per row, so list entries never share field values
                    // with each other.
                    DetailColl.Add(oTempModel);

                    ////单据明细信息\

                }
                ////显示单据结束

                sReturn = "显示单据成功！";

                // On success sReturn holds a fixed confirmation message, and the loaded data sits
                // in omodel and DetailColl.
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message ;
                // sReturn is set before rethrowing so a caller that catches the exception can
                // still read the message through the ref parameter.
                throw err;
            }
        }

        /// <summary>
        /// 根据传入的单据内码,审核单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey,long HFileInterID, ref string sReturn)
        {
            try
            {
                // The checker is whoever is logged in as ClsPub.CurUserName at the time of the
                // call, not a value passed in.
                string sChecker = ClsPub.CurUserName;
                string sCheckDate = ClsPub.GetServerDate(-1);
                // Doubling single quotes keeps a name such as O'Neil inside the SQL string literal
                // as O''Neil; a null user name stays null and is concatenated as an empty string.
                string sSafeChecker = sChecker == null ? null : sChecker.Replace("'", "''");
                // Only the checker and check date are written here; HBillStatus and the flow
                // columns are left as they are.
                oCn.RunProc(" Update OA_FileChangeRequestBillMain set HChecker='" + sSafeChecker + "',HCheckDate='" + sCheckDate + "' Where HInterID=" + lngBillKey + "");
                // This statement runs as a separate call with no transaction around the two
                // statements, so if the procedure fails the checker fields written above stay in
                // place.
                oCn.RunProc("exec h_p_OA_FileBill_Del " + HFileInterID);
                sReturn = "";
                
                // An empty sReturn together with true is the success result; failures never return
                // false and always rethrow.
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                // The message is copied into sReturn first, so callers that catch the exception
                // get the same text through the ref parameter.
                throw err;

            }
        }
    }
}
