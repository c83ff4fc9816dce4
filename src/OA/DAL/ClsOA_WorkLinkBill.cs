/*
 * Loads one work contact bill, putting its header in omodel and its first detail table in
 * DetailColl, and then records that the current user has read it. The constructor names the header
 * table, two detail tables and the bill type codes that the base bill class uses. ShowBill reads
 * the header and detail rows by the bill's internal ID through the inherited oCn connection. It
 * calls isRead only after both have been loaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// 工作联系单
    /// </summary>
    public class ClsOA_WorkLinkBill : DBUtility.ClsXt_BaseBill
    {
        // 定义一个 Model 的实例对象
        public Model.ClsOA_WorkLinkBillMain omodel = new Model.ClsOA_WorkLinkBillMain();
        // 定义 子单据体对象集合
        public List<Model.ClsOA_WorkLinkBillSub> DetailColl = new List<Model.ClsOA_WorkLinkBillSub>();
        public List<Model.ClsOA_WorkLinkBillSub2> DetailColl2 = new List<Model.ClsOA_WorkLinkBillSub2>();

        
        /// <summary>
        /// 实例化各个数据层对象
        /// </summary>
        public ClsOA_WorkLinkBill()
        {
            MvarItemKeySub = "OA_WorkLinkBillSub";
            MvarItemKeySub2 = "OA_WorkLinkBillSub2";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OA_WorkLinkBillMain";
            MvarReportTitle = "工作联系单";
            // The same code is used as both the bill type and the bill subtype.
            BillType = "4501";
            HBillSubType = "4501";
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~ClsOA_WorkLinkBill()
        {
            // Drops the reference to the first detail list when the object is finalized.
            DetailColl = null;
        }


        /// <summary>
        /// 显示单据
        /// </summary>	
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DS1, DS2;
                //单据头

                DS1 = oCn.RunProcReturn("Select * from OA_WorkLinkBillMain Where HInterID=" + lngBillKey.ToString(), "OA_WorkLinkBillMain");
                // On a missing header the method returns before isRead runs, so a bill that cannot
                // be found is never marked as read.
                if (DS1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first header row is read. Text columns use ToString().Trim(), which
                // gives an empty string for a database null, while numbers and dates go through
                // the ClsPub converters.
                omodel.HYear = ClsPub.isLong(DS1.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS1.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS1.Tables[0].Rows[0]["HBillType"]);
                omodel.HInterID = ClsPub.isLong(DS1.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS1.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DS1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS1.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HRemark = DS1.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS1.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS1.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS1.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS1.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS1.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS1.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS1.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS1.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS1.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS1.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = DS1.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS1.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDescription = DS1.Tables[0].Rows[0]["HDescription"].ToString().Trim();
                omodel.HContext = DS1.Tables[0].Rows[0]["HContext"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(DS1.Tables[0].Rows[0]["HDeptID"].ToString());
                omodel.HSendMan = DS1.Tables[0].Rows[0]["HSendMan"].ToString().Trim();
                omodel.HReceiveMan = DS1.Tables[0].Rows[0]["HReceiveMan"].ToString().Trim();
                omodel.HCopyMan = DS1.Tables[0].Rows[0]["HCopyMan"].ToString().Trim();
                // HHasten is read as an integer, while HLevel is kept as trimmed text.
                omodel.HHasten = ClsPub.isInt(DS1.Tables[0].Rows[0]["HHasten"]);
                omodel.HLevel = DS1.Tables[0].Rows[0]["HLevel"].ToString().Trim();
                omodel.HReTransmitMan = DS1.Tables[0].Rows[0]["HReTransmitMan"].ToString().Trim();
                omodel.HSendType = DS1.Tables[0].Rows[0]["HSendType"].ToString().Trim();
                omodel.HEvaluateStatusID = ClsPub.isLong(DS1.Tables[0].Rows[0]["HEvaluateStatusID"]);
                omodel.HCommDate = ClsPub.isDate(DS1.Tables[0].Rows[0]["HCommDate"]); 

                //单据体
                DS2 = oCn.RunProcReturn("Select * from OA_WorkLinkBillSub Where HInterID=" + lngBillKey.ToString(), "OA_WorkLinkBillSub");
                // Clearing first keeps rows from an earlier call out of the list, and a bill with
                // no detail rows leaves it empty.
                DetailColl.Clear();
                for (int i = 0; i < DS2.Tables[0].Rows.Count; i++)
                {
                    Model.ClsOA_WorkLinkBillSub AModel = new Model.ClsOA_WorkLinkBillSub();
                    AModel.HInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HInterID"]);
                    AModel.HEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEntryID"]);
                    AModel.HSourceInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceInterID"]);
                    AModel.HSourceEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceEntryID"]);
                    AModel.HSourceBillType = DS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    AModel.HSourceBillNo = DS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    AModel.HRelationQty = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationQty"]);
                    AModel.HRelationMoney = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationMoney"]);
                    AModel.HCloseMan = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HCloseMan"]);
                    AModel.HCloseType = ClsPub.isBool(DS2.Tables[0].Rows[i]["HCloseType"]);
                    AModel.HEntryCloseDate = ClsPub.isDate(DS2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    AModel.HRemark = DS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    AModel.HSendStatus = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSendStatus"]);
                    AModel.HSendMan = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HSendMan"]);
                    AModel.HDescription = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HDescription"]);
                    // Each detail row carries its own date, converted with isDate, separate from
                    // the header's HDate.
                    AModel.HDate = ClsPub.isDate(DS2.Tables[0].Rows[i]["HDate"]);
                    DetailColl.Add(AModel);
                }
               

                // If marking the bill as read throws, the catch below sets sReturn and rethrows,
                // so ShowBill fails even though omodel and DetailColl are already filled.
                isRead(lngBillKey);

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // The message goes into sReturn before the rethrow, so a caller that catches the
                // exception can still read it.
                sReturn = err.Message;
                throw err;
            }
        }

        /// <summary>
        /// 标记当前用户已阅读
        /// </summary>
        /// <param name="lngBillKey"></param>
        public void isRead(long lngBillKey)
        {
            try
            {
                // Sends the bill ID unquoted and the current user name in quotes with its single
                // quotes doubled, and a null name is sent as ''. The returned DataSet is
                // discarded, and "gy_czygl" is only the name given to its table.
                this.oCn.RunProcReturn("exec h_p_OA_WorkLinkBill_Read " + lngBillKey.ToString() + ",'" + (ClsPub.CurUserName == null ? null : ClsPub.CurUserName.Replace("'", "''")) + "'", "gy_czygl");

            }
            catch (Exception err)
            {
                throw err;
            }
        }
    }
}
