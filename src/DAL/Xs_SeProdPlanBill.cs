/*
 * Loads one product requirement bill into omodel and DetailColl. The main row is read by HInterID.
 * The extension row is then found in Xs_SeSampleBill_Extend by the bill number just read. Last,
 * the detail rows are read by the same HInterID. Callers should read the two public fields only
 * after ShowBill returns true, because a failed lookup leaves them as they were.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// Bill class whose table names and bill type are set in the constructor for use by the
    /// inherited ClsXt_BaseBill members.
    /// </summary>
    public class ClsXs_SeProdPlanBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 主表信息
        /// </summary>
        public Model.ClsXs_SeProdPlanBillMain omodel = new Model.ClsXs_SeProdPlanBillMain();
        /// <summary>
        /// 明细信息
        /// </summary>
        public List<Model.ClsXs_SeProdPlanBillSub> DetailColl = new List<Model.ClsXs_SeProdPlanBillSub>();

        public ClsXs_SeProdPlanBill()
            : base()
        {
            // Only one detail table is named here, and HBillSubType is not set in this
            // constructor.
            MvarItemKeySub = "Xs_SeProdPlanBillSub"; //明细表1
            MvarItemKeySub2 = "";  //明细表2
            MvarItemKeySub3 = "";  //明细表3
            MvarItemKeySub4 = "";  //明细表4
            MvarItemKey = "Xs_SeProdPlanBillMain"; //单据主表
            MvarReportTitle = "产品需求单";  //单据名称
            BillType = "1412";  //单据类型
        }
        /// <summary>
        /// The finalizer drops the reference to the detail list.
        /// </summary>
        ~ClsXs_SeProdPlanBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' literal, and turns null
        /// into an empty string; ab'c becomes ab''c.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 根据单据内码显示单据一条记录（主表单条记录和多条子表记录）
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //查询主表
                DataSet ds = oCn.RunProcReturn("Select * from Xs_SeProdPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_SeProdPlanBillMain");
                // With no main row, the method returns false and skips the extension and detail
                // queries, so the fields keep their earlier contents.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }


                // Main-row text fields go through isStrNull, while the audit name and date fields
                // below use ToString().Trim(), which turns DBNull into an empty string.
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);

                omodel.HCusID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCusID"]);//客户
                omodel.HCusNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);//业务员
                omodel.HEmpNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);//业务部门
                omodel.HDeptNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HReceDept = ClsPub.isLong(ds.Tables[0].Rows[0]["HReceDept"]);//品质部
                omodel.HReceDeptNumber = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HReceDeptNumber"]);
                omodel.HRequstDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HRequstDate"]);//要求开样日期
                omodel.HConsignDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HConsignDate"]);//交货期
                omodel.HArtNeed = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HArtNeed"]);//艺术要求
                omodel.HSettingNeed = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSettingNeed"]);//工艺要求
                omodel.HPackNeed = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HPackNeed"]);//包装要求
                omodel.HLogo = ClsPub.isBool(ds.Tables[0].Rows[0]["HLogo"]);//印刷LOGO
                omodel.HAddress = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAddress"]);//收货地址
                omodel.HCarryWay = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCarryWay"]);//运送方式
                omodel.HLinkManID = ClsPub.isLong(ds.Tables[0].Rows[0]["HLinkManID"]);//联系人
                omodel.HLinkPhone = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone"]);//电话
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);//内部通知单
                omodel.HInnerBillNo2 = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo2"]);//内部通知单2
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);//备注		
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //extend
                ds = oCn.RunProcReturn("Select * from Xs_SeSampleBill_Extend Where HBillNo='" + SqlText(omodel.HBillNo) + "'", "Xs_SeSampleBill_Extend");
                // If more than one extension row matches, only the first one is used. The checker
                // ID comes from the HItemID column.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    omodel.HCheckerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HItemID"]);//审核人ID
                    omodel.HManager = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HManager"]);//销售部确认人
                    omodel.HManagerNote = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HManagerNote"]);//销售部意见
                    omodel.HAccManager = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAccManager"]);//财务部确认人
                    omodel.HAccManagerNote = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HAccManagerNote"]);//财务部意见
                    omodel.HLstManager = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLstManager"]);//品控组确认人
                    omodel.HLstManagerNote = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLstManagerNote"]);//品控组意见
                    omodel.HProdMan = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HProdMan"]);//生产部确认人
                    omodel.HProdManNote = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HProdManNote"]);//生产部意见
                }
                else
                {
                    // These fields are reset to 0 and empty strings so that approval data from a
                    // bill shown earlier does not remain on the reused omodel.
                    omodel.HCheckerID = 0;
                    omodel.HManager = "";//销售部确认人
                    omodel.HManagerNote = "";//销售部意见
                    omodel.HAccManager = "";//财务部确认人
                    omodel.HAccManagerNote = "";//财务部意见
                    omodel.HLstManager = "";//品控组确认人
                    omodel.HLstManagerNote = "";//品控组意见
                    omodel.HProdMan = "";//生产部确认人
                    omodel.HProdManNote = "";//生产部意见
                }
                //查询从表
                DataSet ds1 = oCn.RunProcReturn("Select * from Xs_SeProdPlanBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_SeProdPlanBillSub");
                // The list is cleared before the refill so rows from a bill shown earlier are not
                // mixed into this one.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXs_SeProdPlanBillSub omodelSub = new Model.ClsXs_SeProdPlanBillSub();
                    // Some ID and quantity columns are converted to strings before they reach the
                    // ClsPub converters, while others are passed as raw column values.
                    omodelSub.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"].ToString());
                    omodelSub.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodelSub.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HMaterNumber = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HMaterNumber"]);
                    omodelSub.HUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HUnitNumber = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HUnitNumber"]);
                    omodelSub.HColor = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HColor"]);//客户货号
                    omodelSub.HDispose = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HDispose"]);//款式名
                    omodelSub.HQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);//数量
                    omodelSub.HSecUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelSub.HSecUnitNumber = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSecUnitNumber"]);
                    omodelSub.HSecUnitRate = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HSecUnitRate"]);//目标价格
                    omodelSub.HSecQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HSecQty"]);
                    omodelSub.HOtherQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HOtherQty"]);
                    omodelSub.HRemark = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HRemark"]);
                    omodelSub.HType = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HType"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    omodelSub.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    omodelSub.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();//源单类型
                    omodelSub.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();//源单号
                    omodelSub.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"].ToString());//核准数量
                    omodelSub.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"].ToString());//核准金额
                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // The error message is stored in sReturn and the exception is rethrown, so the
                // caller never gets false for a database error.
                sReturn = exp.Message;
                throw exp;
            }
        }


       
    }
}
