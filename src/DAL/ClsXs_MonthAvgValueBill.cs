/*
 * Loads one bill from Xs_MonthAvgValueBillMain, together with its detail rows from
 * Xs_MonthAvgValueBillSub, into memory. The constructor sets the inherited table keys, report
 * title and bill-type code. ShowBill uses the inherited oCn connection: it reads the header by
 * internal ID into omodel, then the detail rows with the same ID into DetailColl. Totals, head
 * counts and averages are copied as stored, and nothing here recomputes them from the detail
 * quantities. Callers read omodel and DetailColl after ShowBill returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 月度人均产值表
    /// </summary>
    public class ClsXs_MonthAvgValueBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded. ShowBill overwrites its fields in place instead of
        /// creating a new instance.
        /// </summary>
        public Model.ClsXs_MonthAvgValueBillMain omodel = new Model.ClsXs_MonthAvgValueBillMain();
        /// <summary>
        /// Detail rows of the bill last loaded, rebuilt from scratch on each successful ShowBill.
        /// </summary>
        public List<Model.ClsXs_MonthAvgValueBillSub> DetailColl = new List<Model.ClsXs_MonthAvgValueBillSub>();

        public ClsXs_MonthAvgValueBill()
            : base()
        {
            // Only one detail table is named, and sub-table keys two to four stay empty. No web
            // view names are assigned in this constructor.
            this.MvarItemKeySub  = "Xs_MonthAvgValueBillSub";//月度人均产值子表
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey    = "Xs_MonthAvgValueBillMain";//月度人均产值主表
            this.MvarReportTitle = "月度人均产值表";
            // The bill type and the sub type are set to the same code.
            this.BillType = "1414";
            this.HBillSubType = "1414";
        }
        ~ClsXs_MonthAvgValueBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Looks up the header by internal ID. Since lngBillKey is a long, only a number
                // can appear in the SQL text.
                DataSet ds = oCn.RunProcReturn("Select * from Xs_MonthAvgValueBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_MonthAvgValueBillMain");
                // If the header is missing, the method returns false with a message and leaves
                // omodel and DetailColl from any earlier call unchanged.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);//年度
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);//期间
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);//单据类型
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);//单据子类型
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);//单据内码
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);  //单据日期
                // ToString().Trim() turns a DBNull column into an empty string, so missing dates
                // and names come back as "".
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();//单据编号
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);//单据状态:创建中/审核中/已审核/收回中/已生效
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);//审核节点当前步骤
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);//审核节点下一步骤
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);//审核流程
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();//摘要
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();//审核退回日期
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();//审核退回人
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();//审核时间
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();//审核人
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();//制单人
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();//制单时间
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();//最后更改日期时间
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();//最后更改用户
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();//生效冲销日期
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();//生效冲销人
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);//是否红字
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();//删除日期时间
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();//删除人

                // These header fields belong to this bill only, beyond the shared status and audit
                // columns above.
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HQty         = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                omodel.HRate        = ClsPub.isDoule(ds.Tables[0].Rows[0]["HRate"]);

                // The detail rows come from a second query. If it fails, omodel already holds the
                // new header while DetailColl still holds the old rows, because the list is
                // cleared only after this query returns.
                DataSet ds2 = oCn.RunProcReturn("Select * from Xs_MonthAvgValueBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_MonthAvgValueBillSub");
                // Clearing the list first keeps a reload from appending rows. A bill with zero
                // detail rows still succeeds, with an empty list.
                DetailColl.Clear(); 
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_MonthAvgValueBillSub odel = new Model.ClsXs_MonthAvgValueBillSub();

                    odel.HInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);//单据内码
                    odel.HEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);//单据行号
                    odel.HSourceInterID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);//源单内码
                    odel.HSourceEntryID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);//源单行号
                    odel.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();//源单类型
                    odel.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();//源单单号
                    odel.HRelationQty = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);// 关联数量
                    odel.HRelationMoney = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);//关联金额
                    odel.HCloseMan = ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);//行关闭人
                    odel.HCloseType = ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);//是否红字
                    odel.HEntryCloseDate = ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);//行关闭日期
                    odel.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();//行摘要

                    // From here on, each detail column is read on its own. Nothing checks that the
                    // quantity columns add up to HSumValue or that the averages match the head
                    // counts.
                    odel.HValueID = ClsPub.isLong(ds2.Tables[0].Rows[i]["HValueID"]);//绩效产品
                    odel.HSumValue = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HSumValue"]);//本公司总产值
                    odel.HQty_JJG = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_JJG"]);
                    odel.HQty_ZP = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_ZP"]);
                    odel.HQty_CJJS = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_CJJS"]);
                    odel.HQty_ZZYB = ClsPub.isLong(ds2.Tables[0].Rows[i]["HQty_ZZYB"]);
                    odel.HQty_ZZSB = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_ZZSB"]);
                    odel.HQty_BMCL = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_BMCL"]);
                    odel.HQty_CK = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_CK"]);
                    odel.HQty_JH = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_JH"]);
                    odel.HQty_JY = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_JY"]);
                    odel.HQty_JS = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_JS"]);//包材共享中心
                    odel.HQty_GY = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_GY"]);//共用产值

                    // The head count and the average are both stored columns. Nothing here divides
                    // one by the other, so a zero head count raises no error.
                    odel.HlineTotal = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HlineTotal"]);//人数
                    odel.HAvgValue = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HAvgValue"]);//产值均额

                    // These last three columns are also read straight from the row. HSumTotal and
                    // HAvgValue2 are not derived from HlineTotal or HAvgValue in this code.
                    odel.HQty_GLFT = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HQty_GLFT"]);//关联方转盘
                    odel.HSumTotal = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HSumTotal"]);//总人数-劳务派遣
                    odel.HAvgValue2 = ClsPub.isDoule(ds2.Tables[0].Rows[i]["HAvgValue2"]);//人均额-产值均额
                 
                 
                    DetailColl.Add(odel);
                }
                sReturn = "显示单据成功！";
              
                return true  ;
            }
            catch (Exception error)
            {
                // The message is saved before the exception is rethrown, so a caller that catches
                // it can still read sReturn.
                sReturn = error.Message;
                throw error;
            }
                    
        }
        
    }
}
