/*
 * Loads one mould routing bill into memory, putting the header row in omodel and the detail rows
 * in DetailColl. The constructor names the header table, one detail table and the bill type codes
 * that the base bill class uses. ShowBill reads both tables by the bill's internal ID through the
 * inherited oCn connection. It reports the result through its return value and through the sReturn
 * text. A caller should read omodel and DetailColl only after ShowBill returns true.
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
    /// 模具工艺路线
    /// </summary>
    public class ClsGy_MouldRoutingBill : DBUtility.ClsXt_BaseBill
    {
        // 定义一个 Model 的实例对象
        public Model.ClsGy_MouldRoutingBillMain omodel = new Model.ClsGy_MouldRoutingBillMain();
        // 定义 子单据体对象集合
        public List<Model.ClsGy_MouldRoutingBillSub> DetailColl = new List<Model.ClsGy_MouldRoutingBillSub>();

        
        /// <summary>
        /// 实例化各个数据层对象
        /// </summary>
        public ClsGy_MouldRoutingBill()
        {
            MvarItemKeySub = "Gy_MouldRoutingBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Gy_MouldRoutingBillMain";
            MvarReportTitle = "模具工艺路线";
            // The same code is used as both the bill type and the bill subtype.
            BillType = "3898";
            HBillSubType = "3898";
        }

        /// <summary>
        /// 析构
        /// </summary>
        ~ClsGy_MouldRoutingBill()
        {
            // Drops the reference to the detail list when the object is finalized.
            DetailColl = null;
        }


        /// <summary>
        /// 显示单据
        /// </summary>	
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // DS1 holds the header query and DS2 the detail query, and each is read through
                // its first table only.
                DataSet DS1, DS2;
                //单据头

                DS1 = oCn.RunProcReturn("Select * from Gy_MouldRoutingBillMain Where HInterID=" + lngBillKey.ToString(), "Gy_MouldRoutingBillMain");
                // A missing header ends the load early, before any field is set, so omodel and
                // DetailColl keep whatever an earlier call left in them.
                if (DS1.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first header row is read. Numeric, date and boolean columns go through
                // the ClsPub converters, while plain text columns use ToString().Trim(), which
                // turns a database null into an empty string.
                omodel.HYear = ClsPub.isLong(DS1.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS1.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS1.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS1.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS1.Tables[0].Rows[0]["HInterID"]);
                // HDate is converted with isDate, while the back, check, make, update, close and
                // delete dates below are kept as trimmed text.
                omodel.HDate = ClsPub.isDate(DS1.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = DS1.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS1.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS1.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS1.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS1.Tables[0].Rows[0]["HCheckFlowID"]);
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
                omodel.HCloseType = ClsPub.isBool(DS1.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS1.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS1.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HName = ClsPub.isStrNull(DS1.Tables[0].Rows[0]["HName"]);
                omodel.HMaterID = ClsPub.isLong(DS1.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ClsPub.isStrNull(DS1.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID = ClsPub.isLong(DS1.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ClsPub.isStrNull(DS1.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HUseFlag = ClsPub.isStrNull(DS1.Tables[0].Rows[0]["HUseFlag"]);
                omodel.HUseMan = ClsPub.isStrNull(DS1.Tables[0].Rows[0]["HUseMan"]);
                omodel.HUseDate = ClsPub.isStrNull(DS1.Tables[0].Rows[0]["HUseDate"]); 

                //单据体
                DS2 = oCn.RunProcReturn("Select * from Gy_MouldRoutingBillSub Where HInterID=" + lngBillKey.ToString(), "Gy_MouldRoutingBillSub");
                // Clearing first keeps rows from an earlier ShowBill call from piling up, and a
                // bill with no detail rows ends with an empty list.
                DetailColl.Clear();
                for (int i = 0; i < DS2.Tables[0].Rows.Count; i++)
                {
                    // Each detail row gets a fresh model object, so no two entries in DetailColl
                    // share state.
                    Model.ClsGy_MouldRoutingBillSub AModel = new Model.ClsGy_MouldRoutingBillSub();
                    AModel.HInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HInterID"]);
                    AModel.HEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEntryID"]);
                    AModel.HSourceInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceInterID"]);
                    AModel.HSourceEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceEntryID"]);
                    AModel.HSourceBillType = DS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    AModel.HSourceBillNo = DS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Related quantity and money are read as double, while the routing times,
                    // quantities and prices below are read as single.
                    AModel.HRelationQty = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationQty"]);
                    AModel.HRelationMoney = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationMoney"]);
                    AModel.HCloseMan = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HCloseMan"]);
                    AModel.HCloseType = ClsPub.isBool(DS2.Tables[0].Rows[i]["HCloseType"]);
                    AModel.HEntryCloseDate = ClsPub.isDate(DS2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    AModel.HRemark = DS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    AModel.HProcNo = ClsPub.isLong(DS2.Tables[0].Rows[i]["HProcNo"]);
                    AModel.HProcID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HProcID"]);
                    AModel.HCenterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HCenterID"]);
                    AModel.HTimeUnit = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HTimeUnit"]);
                    AModel.HUnitTime = ClsPub.isLong(DS2.Tables[0].Rows[i]["HUnitTime"]);
                    AModel.HWorkQty = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HWorkQty"]);
                    AModel.HSubStdEmpQty = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HSubStdEmpQty"]);
                    AModel.HSubCanUseSourceQty = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HSubCanUseSourceQty"]);
                    AModel.HMyWorkDays = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HMyWorkDays"]);
                    AModel.HMyFixWorkDays = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HMyFixWorkDays"]);
                    AModel.HFixPrice = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HFixPrice"]);
                    AModel.HProcPrice = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HProcPrice"]);
                    AModel.HBadPrice = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HBadPrice"]);
                    AModel.HWasterPrice = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HWasterPrice"]);
                    AModel.HStdFlag = ClsPub.isBool(DS2.Tables[0].Rows[i]["HStdFlag"]);
                    AModel.HReadyTime = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HReadyTime"]);
                    AModel.HQueueTime = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HQueueTime"]);
                    AModel.HMoveTime = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HMoveTime"]);
                    AModel.HBeginDayQty = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HBeginDayQty"]);
                    AModel.HBeginFixQty = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HBeginFixQty"]);
                    AModel.HFixWorkDays = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HFixWorkDays"]);
                    AModel.HTrunWorkDays = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HTrunWorkDays"]);
                    AModel.HReadyTimes = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HReadyTimes"]);
                    AModel.HICMOReadyTimes = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HICMOReadyTimes"]);
                    AModel.HAutoTrunFlag = ClsPub.isBool(DS2.Tables[0].Rows[i]["HAutoTrunFlag"]);

                    // The detail query sets no sort order, so the list order follows whatever the
                    // database returns.
                    DetailColl.Add(AModel);
                }
               

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // The error text is stored in sReturn before rethrowing, so a caller that catches
                // the exception can still read the message there.
                sReturn = err.Message;
                throw err;
            }
        }
    }
}
