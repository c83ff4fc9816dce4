/*
 * Reads and updates customer file records (客户档案, bill type 4021), stored as a header row in
 * Crm_CustomerFileMain with entries in Crm_CustomerFileSub, both keyed by the numeric HInterID.
 * ShowBill loads the header into omodel and replaces DetailColl with the entries. UPDateEmpHolder
 * changes only the header's HEmpHolder column. DeleteRelation and AddNewRelation pass the same key
 * to stored procedures. All SQL is built by string concatenation and run through the inherited
 * oCn, so the MvarItemKey table set in the constructor is the table UPDateEmpHolder writes to.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using Model;

namespace DAL
{
    //Crm_CustomerFileMain
    public class ClsCrm_CustomerFile : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header filled by ShowBill; the same instance is kept across calls, and each load
        /// overwrites its fields.
        /// </summary>
        public Model.ClsCrm_CustomerFileMain omodel = new Model.ClsCrm_CustomerFileMain();
        /// <summary>
        /// Entry rows of the last loaded customer file, rebuilt by every successful ShowBill.
        /// </summary>
        public List<Model.ClsCrm_CustomerFileSub> DetailColl = new List<Model.ClsCrm_CustomerFileSub>();
   
        /// <summary>
        /// MvarItemKey is the header table UPDateEmpHolder updates, so renaming it redirects that
        /// write. MvarItemKeySub names the entry table, and the other sub keys are left empty.
        /// </summary>
        public ClsCrm_CustomerFile()
        {
            //对应表体表身
            this.MvarItemKeySub = "Crm_CustomerFileSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            //对应表头表身
            this.MvarItemKey = "Crm_CustomerFileMain";
            //对应模块名称
            this.MvarReportTitle = "客户档案";
            //单据类型
			//4019, "客户管理" ,4020, "客户跟踪" ,4021, "客户档案" ,4022, "客户订单"
            this.BillType = "4021";
            this.HBillSubType = "4021";
        }

        /// <summary>
        /// Drops the entry list reference when the object is finalized.
        /// </summary>
        ~ClsCrm_CustomerFile()
        {

            this.DetailColl = null;
        }


        /// <summary>
        /// 修改负责人
        /// </summary>
        public bool UPDateEmpHolder(long lngBillKey, string sEmpHolder, ref string sReturn)        
        {
            // Updates every header row whose HInterID equals lngBillKey. Zero matching rows are
            // not reported: the method still returns true with an empty sReturn.
            try
            {
                // The holder text is null-coalesced and its single quotes are doubled to stay
                // inside the literal (a'b is written as 'a''b'); the numeric key needs no quoting.
                this.oCn.RunProc(" Update " + this.MvarItemKey + " set HEmpHolder='" + (sEmpHolder ?? "").Replace("'", "''") + "'  Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception Err)
            {
                // Failures put the message in sReturn and also rethrow.
                sReturn = Err.Message;
                throw Err;
            }
        }

        /// <summary>
        /// 强制关联字段清除
        /// </summary>
        public override void DeleteRelation(ref String sReturn, Int64 lngBillKey)
        {

            // Runs h_p_Xs_UpDateSeOrderRelation_Del with this bill's key. sReturn is left
            // untouched, and any error propagates to the caller.
            try
            {
                oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Del " + lngBillKey.ToString() );
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        
        /// <summary>
        /// 强制生成关联记录
        /// </summary>
     public override void  AddNewRelation(ref String sReturn, Int64 lngBillKey)
        {

            try
            {
                // Counterpart of DeleteRelation: h_p_Xs_UpDateSeOrderRelation_Add receives the
                // numeric key as its only argument, so key 1005 runs exec
                // h_p_Xs_UpDateSeOrderRelation_Add 1005.
                oCn.RunProc("exec h_p_Xs_UpDateSeOrderRelation_Add " + lngBillKey.ToString() );
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// 显示指定内码的单据
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref String sReturn)
        {
            // Two queries run in order, header then entries, and the entry query runs only when
            // the header exists.
            try
            {
                DataSet ods = new DataSet();
                //显示表头
                ods = this.oCn.RunProcReturn("Select * from Crm_CustomerFileMain Where HInterID=" + lngBillKey.ToString(), "Crm_CustomerFileMain");
                // A missing header returns false with 单据未找到！ in sReturn, leaving omodel and
                // DetailColl as an earlier call left them.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    ///***********************基类属性赋值*****************************///
                    this.omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                    // Each header column is converted by a ClsPub helper chosen for the model's
                    // type: isLong for ids and counters, isInt for status, isBool for flags. Most
                    // audit dates and names are kept as trimmed strings.
                    this.omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                    this.omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                    this.omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                    this.omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                    this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                    // HBillNo and the audit text fields go through ToString().Trim(), so
                    // surrounding spaces stored in the column do not reach the model.
                    this.omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                    this.omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                    this.omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                    this.omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                    this.omodel.HCheckFlowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                    this.omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                    this.omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                    this.omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                    this.omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                    this.omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                    this.omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                    this.omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                    this.omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                    this.omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                    this.omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                    this.omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                    this.omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                    this.omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                    this.omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
					// Customer-specific fields begin here; HCusID is numeric while HCusNumber and
					// HNumber are text.
					this.omodel.HCusID=ClsPub.isLong(ods.Tables[0].Rows[0]["HCusID"] );
					this.omodel.HCusNumber=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCusNumber"] );
					this.omodel.HNumber=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HNumber"] );
					this.omodel.HName=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HName"] );
					this.omodel.HHelpCode=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HHelpCode"] );
					this.omodel.HShortName=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HShortName"] );
					this.omodel.HComSortID=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HComSortID"] );
					// HFoundDate, and later HLinkDate, HLastBusDate, HLastLinkDate and
					// HOutPubDate, are kept as strings with no date conversion, unlike HDate.
					this.omodel.HFoundDate=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HFoundDate"] );
					this.omodel.HCusTypeID=ClsPub.isLong(ods.Tables[0].Rows[0]["HCusTypeID"] );
					this.omodel.HCusFrom=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCusFrom"] );
					this.omodel.HComNote=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HComNote"] );
					this.omodel.HEvaluate=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HEvaluate"] );
					this.omodel.HCreditLevel=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCreditLevel"] );
					this.omodel.HComTradeID=ClsPub.isLong(ods.Tables[0].Rows[0]["HComTradeID"] );
					this.omodel.HComKindID=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HComKindID"] );
					this.omodel.HComScopeID=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HComScopeID"] );
					this.omodel.HEmpCount=ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpCount"] );
					this.omodel.HStatus=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HStatus"] );
					this.omodel.HAreaID=ClsPub.isLong(ods.Tables[0].Rows[0]["HAreaID"] );
					this.omodel.HPostNo=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HPostNo"] );
					this.omodel.HCountry=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCountry"] );
					this.omodel.HProvince=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HProvince"] );
					this.omodel.HCity=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCity"] );
					this.omodel.HComAddress=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HComAddress"] );
					this.omodel.HLawMan=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLawMan"] );
					this.omodel.HLinkMan=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLinkMan"] );
					this.omodel.HLinkPhone=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLinkPhone"] );
					this.omodel.HMobPhone=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMobPhone"] );
					this.omodel.HLinkMan2=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLinkMan2"] );
					this.omodel.HLinkPhone2=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLinkPhone2"] );
					this.omodel.HMobPhone2=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMobPhone2"] );
					this.omodel.HLinkMan3=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLinkMan3"] );
					this.omodel.HLinkPhone3=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLinkPhone3"] );
					this.omodel.HMobPhone3=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMobPhone3"] );
					this.omodel.HFax=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HFax"] );
					this.omodel.HBankroll=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBankroll"] );
					this.omodel.HDeptID=ClsPub.isLong(ods.Tables[0].Rows[0]["HDeptID"] );
					this.omodel.HManagerID=ClsPub.isLong(ods.Tables[0].Rows[0]["HManagerID"] );
					this.omodel.HSellProduct=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HSellProduct"] );
					this.omodel.HTurnover=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HTurnover"] );
					this.omodel.HComTradeNo=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HComTradeNo"] );
					this.omodel.HComERPStatus=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HComERPStatus"] );
					this.omodel.HComTarget=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HComTarget"] );
					this.omodel.HEmpHolder=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HEmpHolder"] );
					// HLinkQty, HUnCloseChanceQty, HUnSendProdQty and HUnReceiveMoney are read as
					// single-precision values through isSingle, whereas entry amounts use isDoule.
					this.omodel.HLinkQty=ClsPub.isSingle(ods.Tables[0].Rows[0]["HLinkQty"] );
					this.omodel.HLinkDate=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLinkDate"] );
					this.omodel.HUnCloseChanceQty=ClsPub.isSingle(ods.Tables[0].Rows[0]["HUnCloseChanceQty"] );
					this.omodel.HUnSendProdQty=ClsPub.isSingle(ods.Tables[0].Rows[0]["HUnSendProdQty"] );
					this.omodel.HUnReceiveMoney=ClsPub.isSingle(ods.Tables[0].Rows[0]["HUnReceiveMoney"] );
					this.omodel.HCusStatus=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCusStatus"] );
					this.omodel.HLastBusDate=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLastBusDate"] );
					this.omodel.HLastLinkDate=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLastLinkDate"] );
					// HLinkDays is read as a long, unlike the single-precision counts above.
					this.omodel.HLinkDays=ClsPub.isLong(ods.Tables[0].Rows[0]["HLinkDays"] );
					this.omodel.HOldEmpHolder=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HOldEmpHolder"] );
					this.omodel.HOutPubDate=ClsPub.isStrNull(ods.Tables[0].Rows[0]["HOutPubDate"] );
                }
                //显示表身
                ods = this.oCn.RunProcReturn("Select * from Crm_CustomerFileSub Where HInterID=" + lngBillKey.ToString(), "Crm_CustomerFileSub");
                // Clearing first makes a repeated ShowBill replace the list. A header with no
                // entries ends with an empty DetailColl and still returns true.
                this.DetailColl.Clear();
                for (Int32 i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCrm_CustomerFileSub oCls = new Model.ClsCrm_CustomerFileSub();
                    oCls.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"]);
                    oCls.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"]);
                    // The four source fields and the two relation amounts are copied from the
                    // entry row as stored, with no lookup of the bill they reference.
                    oCls.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"]);
                    oCls.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"]);
                    oCls.HSourceBillType = ods.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oCls.HSourceBillNo = ods.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oCls.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationQty"]);
                    oCls.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationMoney"]);
                    oCls.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[i]["HCloseType"]);
                    oCls.HRemark = ods.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    this.DetailColl.Add(oCls);
                }
                // Success is signalled both by the true result and by the 显示单据成功！ message.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // Errors put the message into sReturn and are rethrown, so a false return means
                // only that the header was missing.
                sReturn = Err.Message;
                throw Err;
            }

        }

    }


}
