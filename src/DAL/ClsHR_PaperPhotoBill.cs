/*
 * Loads one bill from the database into memory: a header row from HR_PaperPhotoBillMain and its
 * detail rows from HR_PaperPhotoBillSub. The constructor sets the inherited table keys, view
 * names, report title and bill-type code that the base bill class works with. ShowBill does the
 * reading through the inherited oCn connection. It fills omodel from the header row first, then
 * rebuilds DetailColl from the detail rows that share the same HInterID. Callers read the loaded
 * bill from those two public fields after ShowBill returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 证照登记
    /// </summary>
    public class ClsHR_PaperPhotoBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill. The same instance is reused, and each call
        /// overwrites its fields in place instead of creating a new object.
        /// </summary>
        public Model.ClsHR_PaperPhotoBillMain omodel = new Model.ClsHR_PaperPhotoBillMain();
        /// <summary>
        /// Detail rows of the bill last loaded by ShowBill, in the order the sub-table query
        /// returns them. The query has no ORDER BY, so rows are not guaranteed to come back in
        /// HEntryID order.
        /// </summary>
        public List<Model.ClsHR_PaperPhotoBillSub> DetailColl = new List<Model.ClsHR_PaperPhotoBillSub>();

        public ClsHR_PaperPhotoBill()
            : base()
        {
            // Names of the web-facing views for the header and the detail rows, kept separate from
            // the table names set below.
            this.MvarItemKeyForWeb = "h_v_HR_PaperPhotoBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_HR_PaperPhotoBillSub_ForWeb";

            // Only one detail table is used for this bill, so the second, third and fourth
            // sub-table keys are left empty.
            this.MvarItemKeySub  = "HR_PaperPhotoBillSub";//证照登记子表
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey    = "HR_PaperPhotoBillMain";//证照登记主表
            this.MvarReportTitle = "证照记录";
            // The bill type and the sub type are set to the same code.
            this.BillType = "2328";
            this.HBillSubType = "2328";
        }
        ~ClsHR_PaperPhotoBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Looks up the header by internal ID. Because lngBillKey is a long, its text form
                // in the SQL is always a plain number.
                DataSet ds = oCn.RunProcReturn("Select * from HR_PaperPhotoBillMain Where HInterID=" + lngBillKey.ToString(), "HR_PaperPhotoBillMain");
                // If no header row is found, the bill does not exist. The method returns false
                // with a message and leaves omodel and DetailColl as an earlier call left them.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);//年度
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);//期间
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);//单据类型
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);//单据子类型
                omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);//单据内码
                omodel.HDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);  //单据日期
                // Text columns are read with ToString().Trim(), so a DBNull value becomes an empty
                // string instead of causing an error.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();//单据编号
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);//单据状态:创建中/审核中/已审核/收回中/已生效
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);//审核节点当前步骤
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);//审核节点下一步骤
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);//审核流程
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
                omodel.HCloseType = Pub_Class.ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);//是否红字
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();//删除日期时间
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();//删除人
                // HEmpID is the one column read here beyond the shared header, status and audit
                // fields.
                omodel.HEmpID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);//人员



                // The detail rows come from a second query that runs after the header is filled.
                // If this query throws, omodel already holds the new header while DetailColl still
                // holds the previous rows.
                DataSet ds2 = oCn.RunProcReturn("Select * from HR_PaperPhotoBillSub Where HInterID=" + lngBillKey.ToString(), "HR_PaperPhotoBillSub");
                // The list is cleared first so that calling ShowBill again does not add a second
                // bill's rows to the first. A bill with no detail rows leaves the list empty and
                // still returns true.
                DetailColl.Clear(); 
                for (int i = 0; i < ds2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsHR_PaperPhotoBillSub odel = new Model.ClsHR_PaperPhotoBillSub();

                    odel.HInterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HInterID"]);//单据内码
                    odel.HEntryID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HEntryID"]);//单据行号
                    odel.HSourceInterID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceInterID"]);//源单内码
                    odel.HSourceEntryID = Pub_Class.ClsPub.isLong(ds2.Tables[0].Rows[i]["HSourceEntryID"]);//源单行号
                    odel.HSourceBillType = ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();//源单类型
                    odel.HSourceBillNo = ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();//源单单号
                    odel.HRelationQty = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationQty"]);// 关联数量
                    odel.HRelationMoney = Pub_Class.ClsPub.isDoule(ds2.Tables[0].Rows[i]["HRelationMoney"]);//关联金额
                    odel.HCloseMan = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HCloseMan"]);//行关闭人   
                    odel.HCloseType = Pub_Class.ClsPub.isBool(ds2.Tables[0].Rows[i]["HCloseType"]);//是否红字
                    odel.HEntryCloseDate = Pub_Class.ClsPub.isDate(ds2.Tables[0].Rows[i]["HEntryCloseDate"]);//行关闭日期
                    odel.HRemark = ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();//行摘要

                    // The paper fields, including the date-like HPaperDate, HBDate and HEDate, are
                    // kept as strings through isStrNull and are not converted to DateTime.
                    odel.HPaperType = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPaperType"]);//HPaperType
                    odel.HPaperNo = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPaperNo"]);//HPaperNo
                    odel.HPaperName = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPaperName"]);//HPaperName
                    odel.HSend = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HSend"]);//HSend
                    odel.HPaperDate = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPaperDate"]);//HPaperDate
                    odel.HBDate = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HBDate"]);//HBDate
                    odel.HEDate = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HEDate"]);//HEDate
                    odel.HPaperStatus = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPaperStatus"]);//HPaperStatus
                    odel.HPost = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HPost"]);//HPost
                    odel.HDept = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HDept"]);//HDept
                    odel.HMsgUser = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HMsgUser"]);//HMsgUser
                    odel.HMsgTime = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HMsgTime"]);//HMsgTime
                    odel.HMsgFlag = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HMsgFlag"]);//HMsgFlag
                    odel.HMsgEndFlag = Pub_Class.ClsPub.isStrNull(ds2.Tables[0].Rows[i]["HMsgEndFlag"]);//HMsgEndFlag
                 
                 
                    DetailColl.Add(odel);
                }
                sReturn = "显示单据成功！";
              
                return true  ;
            }
            catch (Exception error)
            {
                // The message is stored before the exception is rethrown, so a caller that catches
                // it can still read sReturn.
                sReturn = error.Message;
                throw error;
            }
                    
        }
    }

}
