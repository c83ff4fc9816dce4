/*
 * Loads a two-level record. The Pay_PayMentBillMain row fills omodel, and each Pay_PayMentBillSub
 * row with the same HInterID becomes one DetailColl entry. The constructor calls Sub_SetSelfEntry,
 * which reads column definitions from Gy_DuSubsidyItem into omodel.oSelf. ShowBill then uses those
 * definitions to copy the matching extra columns of each sub row into that entry's oSelfValue
 * list. Because oSelf is filled at construction, definitions added to Gy_DuSubsidyItem later
 * appear only after Sub_SetSelfEntry is called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using System.Windows.Forms;
using Pub_Class;
using System.Data;
using Pub_Control;
using SQLHelper;
using Model;

namespace DAL
{
    public class ClsPay_PayMentBill :    ClsXt_BaseBill///工资单处理类
    {
        public ClsPay_PayMentBillMain  omodel = new ClsPay_PayMentBillMain();   
        public List<ClsPay_PayMentBillSub> DetailColl = new List<ClsPay_PayMentBillSub>();

        public ClsPay_PayMentBill()
        {
            MvarItemKeySub = "Pay_PayMentBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 ="";
            MvarItemKey = "Pay_PayMentBillMain";
            MvarReportTitle = "工资单";
            BillType = "2202";
            HBillSubType ="2202";
            // This queries the database during construction, so an error there propagates out of
            // the constructor.
            Sub_SetSelfEntry();
        }
        ~ClsPay_PayMentBill()
        {
            // The finalizer drops the reference to the detail list.
            DetailColl = null;
        }

        /// <summary>
        /// 装载单据内容
        /// </summary> 
        /// <param name="lngBillKey">单据编号</param>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {   
            try
            {
                    DataSet tDS = new DataSet();
                    tDS = this.oCn.RunProcReturn("Select * from Pay_PayMentBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_PayMentBillMain");
                    // A missing main row returns false before DetailColl is touched, so the
                    // previous entries are kept.
                    if (tDS.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }
                    omodel.HYear = ClsPub.isLong(tDS.Tables[0].Rows[0]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(tDS.Tables[0].Rows[0]["HPeriod"]);
                    omodel.HBillType = ClsPub.isStrNull(tDS.Tables[0].Rows[0]["HBillType"]);
                    omodel.HBillSubType = ClsPub.isStrNull(tDS.Tables[0].Rows[0]["HBillSubType"]);
                    omodel.HInterID = ClsPub.isLong(tDS.Tables[0].Rows[0]["HInterID"]);
                    // Most columns go through ClsPub converters; HBillNo, HRemark and the audit
                    // fields are trimmed text, with DBNull becoming "".
                    omodel.HDate = ClsPub.isDate(tDS.Tables[0].Rows[0]["HDate"]);
                    omodel.HBillNo = tDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                    omodel.HBillStatus = ClsPub.isInt(tDS.Tables[0].Rows[0]["HBillStatus"]);
                    omodel.HCheckItemNowID = ClsPub.isLong(tDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                    omodel.HCheckItemNextID = ClsPub.isLong(tDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                    omodel.HCheckFlowID = ClsPub.isLong(tDS.Tables[0].Rows[0]["HCheckFlowID"]);
                    omodel.HRemark = tDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                    omodel.HBackDate = tDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                    omodel.HBacker = tDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = tDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = tDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                    omodel.HMaker = tDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = tDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = tDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = tDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                    omodel.HCloseDate = tDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = tDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                    omodel.HCloseType = ClsPub.isBool(tDS.Tables[0].Rows[0]["HCloseType"]);
                    omodel.HDeleteDate = tDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = tDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                    omodel.HDeptID = ClsPub.isLong(tDS.Tables[0].Rows[0]["HDeptID"]);
                    omodel.HGroupID = ClsPub.isLong(tDS.Tables[0].Rows[0]["HGroupID"]);
                    omodel.HGroupName = ClsPub.isStrNull(tDS.Tables[0].Rows[0]["HGroupName"]);
                    omodel.HDeptName = ClsPub.isStrNull(tDS.Tables[0].Rows[0]["HDeptName"]);
                    omodel.HExplanation = ClsPub.isStrNull(tDS.Tables[0].Rows[0]["HExplanation"]);
                    omodel.HInnerBillNo = ClsPub.isStrNull(tDS.Tables[0].Rows[0]["HInnerBillNo"]);

                    
                   
                    DataSet tDS2 = new DataSet();
                    // The sub rows are read even if the bill has none. In that case DetailColl
                    // ends up empty and the method still returns true.
                    tDS2 = this.oCn.RunProcReturn("Select * from Pay_PayMentBillSub Where HInterID=" + lngBillKey.ToString(), "Pay_PayMentBillSub");
                    DetailColl.Clear();
                    for (int i = 0; i < tDS2.Tables[0].Rows.Count; i++)
                    {
                            ClsPay_PayMentBillSub mod = new ClsPay_PayMentBillSub();    
                            mod.HInterID = ClsPub.isLong(tDS2.Tables[0].Rows[i]["HInterID"]);
                            mod.HEntryID = ClsPub.isLong(tDS2.Tables[0].Rows[i]["HEntryID"]);
                            mod.HSourceInterID = ClsPub.isLong(tDS2.Tables[0].Rows[i]["HSourceInterID"]);
                            mod.HSourceEntryID = ClsPub.isLong(tDS2.Tables[0].Rows[i]["HSourceEntryID"]);
                            mod.HSourceBillType = tDS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                            mod.HSourceBillNo = tDS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                            mod.HRelationQty = ClsPub.isDoule(tDS2.Tables[0].Rows[i]["HRelationQty"]);
                            mod.HRelationMoney = ClsPub.isDoule(tDS2.Tables[0].Rows[i]["HRelationMoney"]);
                            mod.HCloseMan = ClsPub.isStrNull(tDS2.Tables[0].Rows[i]["HCloseMan"]);
                            mod.HCloseType = ClsPub.isBool(tDS2.Tables[0].Rows[i]["HCloseType"]);
                            mod.HEntryCloseDate = ClsPub.isDate(tDS2.Tables[0].Rows[i]["HEntryCloseDate"]);
                            mod.HRemark = tDS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();	
                            mod.HEmpID  =  ClsPub.isLong(tDS2.Tables[0].Rows[i]["HEmpID"]);
                            mod.HEmpName  =  ClsPub.isStrNull(tDS2.Tables[0].Rows[i]["HEmpName"]);
                            mod.HEmpType  =  ClsPub.isStrNull(tDS2.Tables[0].Rows[i]["HEmpType"]);
                            mod.HPostID  =  ClsPub.isLong(tDS2.Tables[0].Rows[i]["HPostID"]);
                            mod.HPiecePay  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HPiecePay"]);
                            mod.HTimesPay  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HTimesPay"]);
                            mod.HFixPay  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HFixPay"]);
                            mod.HBasePay  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HBasePay"]);
                            mod.HWorkTimes  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HWorkTimes"]);
                            mod.HPayTotal  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HPayTotal"]);
                            mod.HSubsidyTotal  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HSubsidyTotal"]);
                            mod.HDeuctTotal  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HDeuctTotal"]);
                            mod.HShoudPay  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HShoudPay"]);
                            mod.HInsurance  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HInsurance"]);
                            mod.HTaxBefore  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HTaxBefore"]);
                            mod.HTax  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HTax"]);
                            mod.HRelPay  =  ClsPub.isSingle(tDS2.Tables[0].Rows[i]["HRelPay"]);

                            //自定义
                            mod.oSelfValue.Clear();
                            // For each definition in oSelf, in oSelf's order, the raw cell named
                            // by HSQLColumnName is stored as an object, which may be DBNull. If a
                            // named column is absent from Pay_PayMentBillSub, the indexer throws
                            // and the whole load fails. For example, 3 definitions and 2 sub rows
                            // give 3 values per entry, 6 in all.
                            foreach (Model.ClsGy_SelfEntry selfval in omodel.oSelf)
                            {
                                Model.ClsGy_SelfEntryValue val = new Model.ClsGy_SelfEntryValue();
                                val.HInterID = mod.HInterID;
                                val.HEntryID = mod.HEntryID ;
                                val.HSQLColumnName = selfval.HSQLColumnName ;
                                val.HCaption = selfval.HCaption;
                                val.HValue = tDS2.Tables[0].Rows[i][selfval.HSQLColumnName];
                                mod .oSelfValue.Add(val);
                            }
                            DetailColl.Add(mod);
                    }
                    sReturn = "显示单据成功！";
                    return true;   

            }
            catch (Exception error)
            {
                sReturn = error.Message;
                throw error;
            }  


         }
        /// <summary>
         /// 设置自定义字段
        /// </summary>
        public void Sub_SetSelfEntry()
        {
        
            // The list is cleared before the try block, so if the query fails, oSelf stays empty.
            this.omodel.oSelf.Clear();

            try
            {
                DataSet tDS = new DataSet();
                // Ordering by HType and then HSNO sets the order of oSelf, and therefore the order
                // of each entry's oSelfValue.
                tDS = this.oCn.RunProcReturn("Select HSNO,HType,HCaption,HSQLColumnName,HDataType,HLength from Gy_DuSubsidyItem  order by HType,HSNO ", "Gy_DuSubsidyItem");
                for (int i = 0; i < tDS.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_SelfEntry mod = new Model.ClsGy_SelfEntry();
                    mod.HCaption = ClsPub.isStrNull(tDS.Tables[0].Rows[i]["HCaption"]);
                    mod.HDataType = ClsPub.isStrNull(tDS.Tables[0].Rows[i]["HDataType"]);
                    // HDisplayNo is always set to 0 here.
                    mod.HDisplayNo = 0;
                    mod.HLength = ClsPub.isLong(tDS.Tables[0].Rows[i]["HLength"]);
                    // "HSno" still finds the selected HSNO column, because DataRow lookup by name
                    // falls back to a case-insensitive match.
                    mod.HSno = ClsPub.isLong(tDS.Tables[0].Rows[i]["HSno"]);
                    mod.HSQLColumnName = ClsPub.isStrNull(tDS.Tables[0].Rows[i]["HSQLColumnName"]);
                    mod.HType = ClsPub.isStrNull(tDS.Tables[0].Rows[i]["HType"]);
                    this.omodel.oSelf.Add(mod);
                }
            }
            catch (Exception error)
            {
                // The error is rethrown unchanged; no message is kept.
                throw error;
            }
        }


    }
}
