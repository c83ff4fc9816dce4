/*
 * Loads one overtime application bill (bill type 2209) from the database into memory. ShowBill
 * reads the header row whose HInterID matches the key into omodel, then reads every detail row
 * with that HInterID into DetailColl. The constructor only sets the table, view and type names
 * used by the base bill class. Callers read omodel and DetailColl after a successful ShowBill, and
 * each successful call overwrites the previously loaded bill.
 */
using System;
using System.Data;
using System.Windows.Forms;

using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;
using System.Collections.Generic;

namespace DAL
{
    /// <summary>
    /// 单据界面数据初始化 ClsPay_OverApplyBill
    /// </summary>
    public class ClsPay_OverApplyBill : ClsXt_BaseBill
    {
        #region 变量定义
        /// <summary>
        /// Holds the header of the last bill loaded. ShowBill assigns fields one by one into this
        /// same instance, so any field it does not read keeps its earlier value.
        /// </summary>
        public Model.ClsPay_OverApplyBillMain omodel = new Model.ClsPay_OverApplyBillMain();
        /// <summary>
        /// Holds the detail lines of the last bill loaded, one per Pay_OverApplyBillSub row, in the
        /// order the query returns them.
        /// </summary>
        public List<Model.ClsPay_OverApplyBillSub> DetailColl = new List<Model.ClsPay_OverApplyBillSub>();
        #endregion

        #region
        public ClsPay_OverApplyBill()
        {
            // The two ForWeb views may be left empty, as their inline notes say. The Sub2 to Sub4
            // keys are blank, so only one detail table is named.
            MvarItemKeyForWeb = "h_v_Pay_OverApplyBillMain_ForWeb";     //可为空
            MvarItemKeySubForWeb = "h_v_Pay_OverApplyBillSub_ForWeb";      //可为空
            MvarItemKeySub = "Pay_OverApplyBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_OverApplyBillMain";
            MvarReportTitle = "加班申请单";
            // BillType and HBillSubType carry the same code.
            BillType = "2209";
            HBillSubType = "2209";
        }

        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsPay_OverApplyBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 初始化单据数据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so it goes into the SQL unquoted; for example, key 1005 gives
                // Where HInterID=1005.
                DataSet DS = oCn.RunProcReturn("Select * from Pay_OverApplyBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_OverApplyBillMain");
                // When no header matches, the method returns false with a message in sReturn.
                // DetailColl still holds the previous bill's lines, because it is cleared only
                // further down.
                if (DS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 主表
                // Only the first returned row is read. Typed fields go through the ClsPub
                // converters, while audit fields such as HBackDate, HCheckDate and HMakeDate are
                // kept as trimmed text.
                omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
                // A DBNull column becomes an empty string through ToString, so Trim is never
                // called on null.
                omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HMangerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HMangerID"]);
                omodel.HExplanation = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HInnerBillNo"]);
                #endregion

                #region 子表
                // Details are fetched only after the header was found, using the same numeric key.
                DataSet DS2 = oCn.RunProcReturn("Select * from Pay_OverApplyBillSub Where HInterID=" + lngBillKey.ToString(), "Pay_OverApplyBillSub");
                // The list is emptied before filling, so lines from an earlier bill never mix with
                // this one.
                DetailColl.Clear();
                for (int i = 0; i < DS2.Tables[0].Rows.Count; i++)
                {
                    // A new object is created for each row; reusing one instance would leave every
                    // list entry pointing at the last row's values.
                    Model.ClsPay_OverApplyBillSub Model = new Model.ClsPay_OverApplyBillSub();
                    Model.HInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HInterID"]);
                    Model.HEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEntryID"]);
                    Model.HSourceInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceInterID"]);
                    Model.HSourceEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceEntryID"]);
                    Model.HSourceBillType = DS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    Model.HSourceBillNo = DS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Quantity and money are read as double, HRestTimes, HTimes and HRelTimes as
                    // single, and the HBTimes and HETimes values as strings.
                    Model.HRelationQty = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationQty"]);
                    Model.HRelationMoney = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationMoney"]);
                    Model.HCloseMan = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HCloseMan"]);
                    Model.HCloseType = ClsPub.isBool(DS2.Tables[0].Rows[i]["HCloseType"]);
                    Model.HEntryCloseDate = ClsPub.isDate(DS2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    Model.HRemark = DS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    Model.HEmpID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEmpID"]);
                    Model.HBTimes = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HBTimes"]);
                    Model.HETimes = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HETimes"]);
                    Model.HRestFlag = ClsPub.isBool(DS2.Tables[0].Rows[i]["HRestFlag"]);
                    Model.HRestTimes = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HRestTimes"]);
                    Model.HTimes = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HTimes"]);
                    Model.HRelTimes = ClsPub.isSingle(DS2.Tables[0].Rows[i]["HRelTimes"]);
                    Model.HWorkShop = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HWorkShop"]);
                    DetailColl.Add(Model);
                }
                #endregion
                // The detail row count is not checked, so a bill with zero lines still returns
                // true with this message.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // The error message is stored in sReturn before rethrowing, so a caller that
                // catches the exception can still read it.
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion
    }
}
