/*
 * Loads a labour skill record (劳动技能, bill type 2326) from the HR_WorkSkillBillMain header table
 * and its HR_WorkSkillBillSub entries, both keyed by the numeric HInterID. ShowBill fills the
 * shared omodel with the standard bill fields plus HEmpID, then clears and refills DetailColl with
 * one object per entry row. The constructor also names the _ForWeb views, which ShowBill itself
 * does not query.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using Model;

namespace DAL
{
    //HR_WorkSkillBillMain
    public class ClsHR_WorkSkillBill : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the last loaded record, overwritten field by field on each successful
        /// ShowBill.
        /// </summary>
        public Model.ClsHR_WorkSkillBillMain omodel = new Model.ClsHR_WorkSkillBillMain();
        /// <summary>
        /// Skill entries of the last loaded record, one per HR_WorkSkillBillSub row.
        /// </summary>
        public List<Model.ClsHR_WorkSkillBillSub> DetailColl = new List<Model.ClsHR_WorkSkillBillSub>();
    
        /// <summary>
        /// The _ForWeb keys name views alongside the plain table keys; MvarItemKey and
        /// MvarItemKeySub are the same tables ShowBill reads.
        /// </summary>
        public ClsHR_WorkSkillBill()
        {
            //对应表体表身
            this.MvarItemKeyForWeb = "h_v_HR_WorkSkillBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_HR_WorkSkillBillSub_ForWeb";
            this.MvarItemKeySub = "HR_WorkSkillBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            //对应表头表身
            this.MvarItemKey = "HR_WorkSkillBillMain";
            //对应模块名称
            this.MvarReportTitle = "劳动技能";
            //单据类型
            //2323, "人力资源" ,2325, "基础数据" ,2326, "劳动技能"
            this.BillType="2326";
            this.HBillSubType="2326" ;

        }

        /// <summary>
        /// Drops the entry list reference on finalization.
        /// </summary>
        ~ClsHR_WorkSkillBill()
        {

            this.DetailColl = null;
        }

        /// <summary>
        /// 显示指定内码的单据
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref String sReturn)
        {
            // The header must exist before entries are loaded. For example, lngBillKey 42 runs
            // Select * from HR_WorkSkillBillMain Where HInterID=42, and an empty result stops the
            // load there.
            try
            {
                DataSet ods = new DataSet();
                //显示表头
                ods = this.oCn.RunProcReturn("Select * from HR_WorkSkillBillMain Where HInterID=" + lngBillKey.ToString(), "HR_WorkSkillBillMain");
                // Returns false without touching omodel or DetailColl, so they keep data from any
                // earlier load.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    ///***********************基类属性赋值*****************************///
                    this.omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                    // Base bill fields are converted with isLong, isInt, isBool or isDate
                    // according to the model's types; the audit names and dates are kept as
                    // trimmed strings.
                    this.omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                    this.omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                    this.omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                    this.omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                    this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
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
					// HEmpID is the only header field beyond the base set.
					this.omodel.HEmpID=ClsPub.isLong(ods.Tables[0].Rows[0]["HEmpID"] );

                }
                //显示表身
                ods = this.oCn.RunProcReturn("Select * from HR_WorkSkillBillSub Where HInterID=" + lngBillKey.ToString(), "HR_WorkSkillBillSub");
                // Cleared before filling so a repeated load replaces the list; a record with no
                // entries yields an empty list and a true result.
                this.DetailColl.Clear();
                for (Int32 i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    Model.ClsHR_WorkSkillBillSub oCls = new Model.ClsHR_WorkSkillBillSub();
                    oCls.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"]);
                    oCls.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"]);
                    oCls.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"]);
                    oCls.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"]);
                    oCls.HSourceBillType = ods.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oCls.HSourceBillNo = ods.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oCls.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationQty"]);
                    oCls.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationMoney"]);
                    // Unlike the customer file entries, these rows also carry HCloseMan and a
                    // per-entry close date converted with isDate.
                    oCls.HCloseMan = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCloseMan"]);
                    oCls.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[i]["HCloseType"]);
                    oCls.HEntryCloseDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oCls.HRemark = ods.Tables[0].Rows[i]["HRemark"].ToString().Trim();
					// The skill fields, including the card dates HCardDate and HCardEndDate, are
					// all kept as strings.
					oCls.HSkillName=ClsPub.isStrNull(ods.Tables[0].Rows[i]["HSkillName"] );
					oCls.HSpecial=ClsPub.isStrNull(ods.Tables[0].Rows[i]["HSpecial"] );
					oCls.HCard=ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCard"] );
					oCls.HLev=ClsPub.isStrNull(ods.Tables[0].Rows[i]["HLev"] );
					oCls.HCardDate=ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCardDate"] );
					oCls.HCardEndDate=ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCardEndDate"] );
					oCls.HSendCard=ClsPub.isStrNull(ods.Tables[0].Rows[i]["HSendCard"] );
					

                    this.DetailColl.Add(oCls);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // Errors set sReturn to the message and rethrow, so false means only that the
                // header was not found.
                sReturn = Err.Message;
                throw Err;
            }


        }

    }


}
