/*
 * Loads and maintains process-routing bills kept as one Gy_RoutingBillMain header row plus
 * Gy_RoutingBillSub entry rows that share HInterID. ShowBill is the read path: it queries the
 * header by HInterID, copies its columns into omodel, then rebuilds DetailColl from the entry rows
 * in HEntryID order, so both public fields hold the last bill shown. Approval and its reversal are
 * handed to stored procedures by bill ID. IsExistRouting and DeleteByMaterID work on header rows
 * by material ID instead. Every database call goes through the inherited oCn, with SQL text built
 * by string concatenation.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// Table keys, report title and bill type are set in the constructor; the inherited oCn
    /// connection carries every query below.
    /// </summary>
    public class ClsGy_RoutingBill : ClsXt_BaseBill   //工艺路线单据，继承单据基类
    {
        /// <summary>
        /// Header model; ShowBill overwrites it field by field on each successful lookup, so it
        /// holds the last bill loaded, and it is never replaced by a new instance.
        /// </summary>
        public ClsGy_RoutingBillMain omodel = new ClsGy_RoutingBillMain();
        /// <summary>
        /// Entry models; ShowBill clears and refills it only after the header is found, so a
        /// missing header leaves the previous entries in place.
        /// </summary>
        public List<ClsGy_RoutingBillSub> DetailColl = new List<ClsGy_RoutingBillSub>();//分录
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_RoutingBill()//构造函数
        {
            // The main and sub keys name this bill's tables; the three extra sub keys are set to
            // empty strings.
            MvarItemKeySub = "Gy_RoutingBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Gy_RoutingBillMain";
            MvarReportTitle = "工艺路线";
            BillType = "3301";
          
        }
        /// <summary>
        /// 析构函数
        /// </summary>
        ~ClsGy_RoutingBill()
        {
            DetailColl = null;
        }
        #endregion //构造函数
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null becomes an empty string rather than throwing.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #region 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //取主表
                DataSet ods = this.oCn.RunProcReturn("Select * from Gy_RoutingBillMain Where HInterID=" + lngBillKey.ToString(), "Gy_RoutingBillMain");
                // HInterID is a long, so the query text holds only digits; when no row matches,
                // the method returns false with the message and leaves omodel and DetailColl as
                // they were.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;//
                }
                //绑定数据
                #region 单据主表
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"].ToString());
                // Only the first header row is read; string columns are trimmed, and a DBNull
                // column becomes an empty string through ToString.
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HName = ods.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Convert.ToDateTime parses the trimmed text, so a null or empty HDate gives a
                // FormatException that the catch below records and rethrows; HUseDate uses
                // ClsPub.isDate instead.
                omodel.HDate = Convert.ToDateTime(ods.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HUseFlag = ClsPub.GridToBool(ods.Tables[0].Rows[0]["HUseFlag"]);
                omodel.HStandard = ClsPub.GridToBool(ods.Tables[0].Rows[0]["HStandard"]);
                omodel.HMaterNumber = ods.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitNumber = ods.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                omodel.HMaterTypeID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterTypeID"].ToString());
                omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"].ToString());
                omodel.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[0]["HUnitID"].ToString());
                omodel.HRoutingGroupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HRoutingGroupID"].ToString());
                omodel.HMainGroupID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainGroupID"].ToString());
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // The audit dates here are kept as trimmed text rather than parsed, so whatever
                // format the database returns is stored as is.
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HUseDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HUseDate"]);
                omodel.HUseMan = ods.Tables[0].Rows[0]["HUseMan"].ToString().Trim();
                omodel.HMainProcID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainProcID"].ToString());
                omodel.HMainCenterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainCenterID"].ToString());
                omodel.HMainTimeUnit = ods.Tables[0].Rows[0]["HMainTimeUnit"].ToString().Trim();
                // HMainUnitTime goes through isLong on the header, while the entry HUnitTime below
                // goes through isInt.
                omodel.HMainUnitTime = ClsPub.isLong(ods.Tables[0].Rows[0]["HMainUnitTime"].ToString());
                omodel.HMainWorkQty = ClsPub.isSingle(ods.Tables[0].Rows[0]["HMainWorkQty"].ToString());
                omodel.HMainPrice = ClsPub.isSingle(ods.Tables[0].Rows[0]["HMainPrice"].ToString());
                omodel.HStdSourceQty = ClsPub.isSingle(ods.Tables[0].Rows[0]["HStdSourceQty"].ToString());
                omodel.HAddSourceRate = ClsPub.isSingle(ods.Tables[0].Rows[0]["HAddSourceRate"].ToString());
                omodel.HDelSourceRate = ClsPub.isSingle(ods.Tables[0].Rows[0]["HDelSourceRate"].ToString());
                #endregion 单据主表
                //取分录
                DataSet Sub = this.oCn.RunProcReturn("Select * from Gy_RoutingBillSub Where HInterID=" + lngBillKey.ToString() + " Order by HEntryID ", "Gy_RoutingBillSub");
                // Cleared before filling so a repeated ShowBill does not append to a previous
                // bill's entries; the ORDER BY HEntryID in the query fixes the list order.
                DetailColl.Clear();
                for (int i = 0; i < Sub.Tables[0].Rows.Count; i++)
                {
                    ClsGy_RoutingBillSub omodelDetail = new ClsGy_RoutingBillSub();
                    #region 单据分录
                    // Entry columns are handed to the ClsPub converters as raw values, not as
                    // ToString text as in the header block.
                    omodelDetail.HInterID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HProcID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HProcID"]);
                    omodelDetail.HCenterID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HCenterID"]);
                    omodelDetail.HProcNo = ClsPub.isInt(Sub.Tables[0].Rows[i]["HProcNo"]);
                    omodelDetail.HUnitTime = ClsPub.isInt(Sub.Tables[0].Rows[i]["HUnitTime"]);
                    omodelDetail.HWorkQty = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HWorkQty"]);
                    omodelDetail.HRemark = Sub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelDetail.HTimeUnit = Sub.Tables[0].Rows[i]["HTimeUnit"].ToString().Trim();
                    omodelDetail.HReadyTime = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HReadyTime"]);
                    omodelDetail.HQueueTime = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HQueueTime"]);
                    omodelDetail.HMoveTime = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HMoveTime"]);
                    omodelDetail.HProcID_S = ClsPub.isLong(Sub.Tables[0].Rows[i]["HProcID_S"]);
                    omodelDetail.HCenterID_S = ClsPub.isLong(Sub.Tables[0].Rows[i]["HCenterID_S"]);
                    omodelDetail.HMouldNo = ClsPub.isStrNull(Sub.Tables[0].Rows[i]["HMouldNo"]);
                    omodelDetail.HPackStd = ClsPub.isStrNull(Sub.Tables[0].Rows[i]["HPackStd"]);
                    omodelDetail.HPack = ClsPub.isStrNull(Sub.Tables[0].Rows[i]["HPack"]);
                    omodelDetail.HPutArea = ClsPub.isStrNull(Sub.Tables[0].Rows[i]["HPutArea"]);
                    // The _S quantities and the work-day fields use isDoule, giving doubles where
                    // the neighbouring times and prices use isSingle.
                    omodelDetail.HWorkQty_S = ClsPub.isDoule(Sub.Tables[0].Rows[i]["HWorkQty_S"]);
                    omodelDetail.HSubStdEmpQty_S = ClsPub.isDoule(Sub.Tables[0].Rows[i]["HSubStdEmpQty_S"]);
                    omodelDetail.HChangeMould = ClsPub.isDoule(Sub.Tables[0].Rows[i]["HChangeMould"]);
                    omodelDetail.HMyWorkDays = ClsPub.isDoule(Sub.Tables[0].Rows[i]["HMyWorkDays"]);
                    omodelDetail.HMyFixWorkDays = ClsPub.isDoule(Sub.Tables[0].Rows[i]["HMyFixWorkDays"]);

                    // Text columns read with ToString().Trim() turn DBNull into an empty string;
                    // the others go through isStrNull.
                    omodelDetail.HCloseMan = Sub.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    omodelDetail.HCloseType = ClsPub.isBool(Sub.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HSourceInterID"]);

                    omodelDetail.HSourceEntryID = ClsPub.isLong(Sub.Tables[0].Rows[i]["HSourceEntryID"]);

                    omodelDetail.HSourceBillType = Sub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = Sub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(Sub.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(Sub.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HFixPrice = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HFixPrice"]);
                    omodelDetail.HProcPrice = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HProcPrice"]);
                    omodelDetail.HBadPrice = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HBadPrice"]);
                    omodelDetail.HWasterPrice = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HWasterPrice"]);
                    omodelDetail.HStdFlag = ClsPub.isBool(Sub.Tables[0].Rows[i]["HStdFlag"]);
                    omodelDetail.HBeginDayQty = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HBeginDayQty"]);
                    omodelDetail.HBeginFixQty = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HBeginFixQty"]);
                    omodelDetail.HAutoTrunFlag = ClsPub.isBool(Sub.Tables[0].Rows[i]["HAutoTrunFlag"]);
                    omodelDetail.HFixWorkDays = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HFixWorkDays"]);
                    omodelDetail.HTrunWorkDays = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HTrunWorkDays"]);
                    omodelDetail.HReadyTimes = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HReadyTimes"]);
                    omodelDetail.HICMOReadyTimes = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HICMOReadyTimes"]);
                    omodelDetail.HSubStdEmpQty = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HSubStdEmpQty"]);
                    omodelDetail.HSubCanUseSourceQty = ClsPub.isSingle(Sub.Tables[0].Rows[i]["HSubCanUseSourceQty"]);
                    omodelDetail.HProcType = ClsPub.isStrNull(Sub.Tables[0].Rows[i]["HProcType"]);
                    #endregion 单据分录
                    DetailColl.Add(omodelDetail);
                }
                // Reached only after the header and every entry row have been copied.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                // The error text is stored in the ref parameter before the exception is rethrown,
                // so a caller that catches it can still read the message.
                sReturn = er.Message;
                throw er;
            }
        }
        #endregion//显示单据
        //更新审核
        public bool Sub_RoutingCheckAndUsed(long HInterID)
        {
            try
            {
                // The current user name is quote-doubled with SqlText and passed as the
                // procedure's second argument after the bill ID.
                string sUserName = ClsPub.CurUserName;
                this.oCn.RunProc("EXEC h_p_Gy_RoutingCheckAndUsed " + HInterID.ToString() + ",'" + SqlText(sUserName) + "'");
                // Returns true whenever the call does not throw; failures surface only as the
                // rethrown exception, never as false.
                return true;
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        //更新反审核
        public bool Sub_RoutingUsed_Back(long HInterID)
        {
            try
            {
                // Only the bill ID is passed; unlike the approval call, no user name goes to this
                // procedure.
                this.oCn.RunProc("EXEC h_p_Gy_RoutingUsed_Back " + HInterID.ToString());
                return true;
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        #region 传出零件资料是否存在对应的工艺路线
        /// <summary>
        /// 传出零件资料是否存在对应的工艺路线
        /// </summary>
        public bool IsExistRouting(long HMaterID)
        {
            // The empty DataSet made here is replaced by the query result on the next line.
            DataSet od = new DataSet();
            // Any header row with this HMaterID counts, whatever its approval or use state; there
            // is no try block, so query errors reach the caller.
            od = this.oCn.RunProcReturn("select * from Gy_RoutingBillMain where hmaterid=" + HMaterID, "Gy_RoutingBillMain");
            if (od.Tables[0].Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region 通过零件Id删除对应工艺路线
        /// <summary>
        /// 通过零件Id删除对应工艺路线
        /// </summary>
        public bool DeleteByMaterID(long HMaterID)
        {
            try
            {
                // A single delete on the main table filtered by HMaterID; zero matching rows still
                // returns true.
                this.oCn.RunProc("Delete from Gy_RoutingBillMain where HMaterID=" + HMaterID);
                return true;
            }
            catch (Exception)
            {
                // Any exception is caught and reported only as false, so the caller gets no error
                // text.
                return false;
            }
        }
        #endregion 
    }
}
