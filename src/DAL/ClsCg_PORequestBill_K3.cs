/*
 * Reads and writes purchase request bills in the PORequest header table and the PORequestEntry
 * line table through the oK3Cn connection inherited from ClsXt_BaseBill. ShowBill loads one bill
 * into omodel and DetailColl, and AddBill and ModifyBill write those two members back as one
 * header row plus one entry row per detail. AddBill fetches a new FInterID before it opens its
 * transaction, while ModifyBill deletes both tables' rows for the key and reinserts them.
 * DeleteBill removes the line rows and then the header, and IsExistBillNo checks bill number
 * uniqueness within the FTranType set by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Model;
using Pub_Class;
namespace DAL
{
    public class ClsCg_PORequestBill_K3 : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// 单据
        /// </summary>
        public Model.ClsCg_PORequestBillMain_K3 omodel = new Model.ClsCg_PORequestBillMain_K3();

        /// <summary>
        /// 单据
        /// </summary>
        public List<ClsCg_PORequestBillSub_K3> DetailColl = new List<ClsCg_PORequestBillSub_K3>();
        /// <summary>
        /// 新建一个采购申请单实例,用于对其进行初始化
        /// </summary>
        public ClsCg_PORequestBill_K3()
        {

            // Table names for the base class are PORequest for the header and PORequestEntry for
            // the lines, and the extra line keys are left empty.
            MvarItemKeySub = "PORequestEntry";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "PORequest";
            MvarReportTitle = "采购申请单";
            // BillType is written into FTranType on insert and filters the duplicate check, so
            // IsExistBillNo only looks at rows with FTranType 70.
            BillType = "70";

        }
        /// <summary>
        /// 释放资源
        /// </summary>
        ~ClsCg_PORequestBill_K3()
        {
            // Runs at finalization and only drops the reference to the line list; omodel is left
            // as it is.
            DetailColl = null;
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(object oValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
            // becomes a''b; a null value becomes an empty string through Convert.ToString.
            return System.Convert.ToString(oValue).Replace("'", "''");
        }
        /// <summary>
        /// 判断单据号是否存在
        /// </summary>
        /// <param name="sReturn">返回值</param>
        /// <param name="sBillNo">单据号</param>
        /// <param name="oBillStatus">单据状态</param>
        /// <param name="lngBillKey">单据ID</param>
        /// <returns>是否存在</returns>
        public bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, long lngBillKey)
        {
            try
            {
                string sSQL = "";
                // When adding, any row with this number counts as a duplicate; when editing, the
                // bill's own row is excluded, e.g. editing bill 100 with its unchanged number adds
                // FInterID<>100 and so finds no match.
                if (oBillStatus == ClsPub.Enum_BillStatus.Add)
                {
                    sSQL = "Select FInterID from PORequest where FTranType='" + BillType + "' and FBillNo ='" + SqlStr(sBillNo) + "'";
                }
                else
                {
                    sSQL = "Select FInterID from PORequest where FTranType='" + BillType + "'"
                             + " and FBillNo ='" + SqlStr(sBillNo) + "' and FInterID<>" + lngBillKey.ToString();
                }
                DataSet ds = oK3Cn.RunProcReturn(sSQL, "PORequest");
                // Any returned row means the number is taken; the result is then true, with the
                // text in sReturn.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                else
                {
                    sReturn = "单号未重复";
                    return false;
                }
            }
            catch (System.Exception e)
            {
                // A failed query also returns false, with the exception message in sReturn in
                // place of the usual text.
                sReturn = e.Message;
                return false;
            }
        }
        /// <summary>
        /// 删除采购申请单子表数据
        /// </summary>
        public void DeleteBillSub(long lngBillKey)
        {
            // Runs on oK3Cn without opening a transaction of its own; DeleteBill and ModifyBill
            // call it inside theirs.
            oK3Cn.RunProc("Delete From PORequestEntry where FInterID=" + lngBillKey.ToString());
        }
        /// <summary>
        /// 删除采购申请单主表数据
        /// </summary>
        public void DeleteBillMain(long lngBillKey)
        {
            oK3Cn.RunProc("Delete From PORequest where FInterID=" + lngBillKey.ToString());
        }
        /// <summary>
        /// 删除一张单据
        /// </summary>
        /// <param name="lngBillKey">要删除单据的ID</param>
        /// <param name="sReturn">返回值</param>
        /// <returns>是否删除成功</returns>
        public bool DeleteBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Lines go first and the header second, both inside one transaction; any exception
                // rolls back both deletes and returns false rather than rethrowing.
                oK3Cn.BeginTran();
                DeleteBillSub(lngBillKey);
                DeleteBillMain(lngBillKey);
                sReturn = "删除单据成功！";
                oK3Cn.Commit();
                return true;
            }
            catch (System.Exception e)
            {
                sReturn = e.Message;
                oK3Cn.RollBack();
                return false;
            }
        }
        /// <summary>
        /// 修改一张单据
        /// </summary>
        /// <param name="lngBillKey">单据ID</param>
        /// <param name="sReturn">返回值</param>
        /// <returns>是否修改成功</returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // Editing is a full rewrite: both tables' rows for lngBillKey are deleted and
                // rebuilt from omodel and DetailColl in one transaction. The inserts use
                // omodel.HInterID, not lngBillKey, so omodel must already carry the bill's key, as
                // ShowBill leaves it.
                oK3Cn.BeginTran();
                DeleteBillMain(lngBillKey);
                DeleteBillSub(lngBillKey);
                // In the header insert, FTranType takes BillType unquoted, Fdate uses
                // ToShortDateString so its text follows the current culture, FCheckTime and the
                // multi-check dates are null, and the other numbers are fixed constants.
                oK3Cn.RunProc("Insert Into PORequest (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,Fdate,FCheckTime,"
                    + "FDeptID,FBillerID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FSelTranType,"
                    + "FExplanation,FPrintCount,FPlanCategory,FBizType,FPlanConfirmed,FRequesterID)  values("
                    + omodel.HInterID + ",'" + SqlStr(omodel.HBillNo) + "','0'," + BillType
                    + ",0,0,'" + omodel.HDate.ToShortDateString() + "',null,"
                    + omodel.HDeptID.ToString() + "," + omodel.HBillerID.ToString()
                    + ",null,null,null,null,null,null,81,'" + SqlStr(omodel.HExplanation)
                    + "',0,1,12510,1," + omodel.HEmpID + ") ");
                // Writes one row per detail, each with the header's FInterID; FQty and Fauxqty
                // both get HQty, and FFetchTime and FAPurchTime both get the line's HDate. With an
                // empty DetailColl, only the header is saved.
                foreach (ClsCg_PORequestBillSub_K3 s in DetailColl)
                {
                    oK3Cn.RunProc("Insert into PORequestEntry  (FInterID,FEntryID,FBrNo,FItemID,FAuxPropID,FQty,FUnitID,Fauxqty,"
                        + "FSecCoefficient,FSecQty,Fauxprice,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FMrpLockFlag,"
                        + "FPlanMode,FMTONo,FFetchTime,FAPurchTime) values(" + omodel.HInterID.ToString() + "," + s.HEntryID.ToString() + ",'0'," + s.HMaterID.ToString() + ",0," + s.HQty.ToString()
                        + "," + s.HUnitID.ToString() + "," + s.HQty.ToString() + ",0,0," + s.HPrice.ToString() + ",'" + SqlStr(s.HSourceBillNo) + "'," + ClsPub.isLong(s.HSourceBillType).ToString() + "," + s.HSourceInterID.ToString() + ","
                        + s.HSourceEntryID.ToString() + ",0,14036,'','" + s.HDate.ToShortDateString() + "','" + s.HDate.ToShortDateString() + "') ");
                }

                sReturn = "修改单据成功！";
                oK3Cn.Commit();
                return true;
            }
            catch (System.Exception e)
            {
                // Unlike DeleteBill, a failure here rolls back and rethrows after filling sReturn,
                // so the caller receives the exception.
                sReturn = e.Message;
                oK3Cn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 增加一张单据
        /// </summary>
        /// <param name="sReturn">返回值</param>
        /// <returns>是否增加成功</returns>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                DataSet ds;
                // The biller is the t_User row whose fname matches the current user name; if no
                // row matches, a fixed ID is used instead.
                ds = oK3Cn.RunProcReturn("select top 1 fuserid from t_User where fname='"
                    + SqlStr(ClsPub.CurUserName) + "'", "t_User");
                if (ds.Tables[0].Rows.Count != 0)
                {
                    omodel.HBillerID = ClsPub.isLong(ds.Tables[0].Rows[0][0]);
                }
                else
                {
                    omodel.HBillerID = 16394;
                }
                // Gets the next FInterID from GetICMaxNum before BeginTran, so this call runs
                // outside the transaction used by the inserts; the first column of the result
                // becomes the new key.
                ds = oK3Cn.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNum 'PORequest', @InterID output, 1, 16394 select ltrim(@InterID)", "GetICMaxNum");
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0][0]);

                // From here the header and lines are written together, using the same column lists
                // and constants as ModifyBill.
                oK3Cn.BeginTran();
                oK3Cn.RunProc("Insert Into PORequest (FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,Fdate,FCheckTime,"
                    + "FDeptID,FBillerID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FSelTranType,"
                    + "FExplanation,FPrintCount,FPlanCategory,FBizType,FPlanConfirmed,FRequesterID)  values("
                    + omodel.HInterID + ",'" + SqlStr(omodel.HBillNo) + "','0'," + BillType
                    + ",0,0,'" + omodel.HDate.ToShortDateString() + "',null,"
                    + omodel.HDeptID.ToString() + "," + omodel.HBillerID.ToString()
                    + ",null,null,null,null,null,null,81,'" + SqlStr(omodel.HExplanation)
                    + "',0,1,12510,1," + omodel.HEmpID + ") ");
                foreach (ClsCg_PORequestBillSub_K3 s in DetailColl)
                {
                    oK3Cn.RunProc("Insert into PORequestEntry  (FInterID,FEntryID,FBrNo,FItemID,FAuxPropID,FQty,FUnitID,Fauxqty,"
                        + "FSecCoefficient,FSecQty,Fauxprice,FSourceBillNo,FSourceTranType,FSourceInterId,FSourceEntryID,FMrpLockFlag,"
                        + "FPlanMode,FMTONo,FFetchTime,FAPurchTime) values(" + omodel.HInterID.ToString() + "," + s.HEntryID.ToString() + ",'0'," + s.HMaterID.ToString() + ",0," + s.HQty.ToString()
                        + "," + s.HUnitID.ToString() + "," + s.HQty.ToString() + ",0,0," + s.HPrice.ToString() + ",'" + SqlStr(s.HSourceBillNo) + "'," + ClsPub.isLong(s.HSourceBillType).ToString() + "," + s.HSourceInterID.ToString() + ","
                        + s.HSourceEntryID.ToString() + ",0,14036,'','" + s.HDate.ToShortDateString() + "','" + s.HDate.ToShortDateString() + "') ");
                }

                sReturn = "新增单据成功！";
                oK3Cn.Commit();
                return true;
            }
            catch (System.Exception e)
            {
                // Rolls back and rethrows, as ModifyBill does.
                sReturn = e.Message;
                oK3Cn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// 显示一张单据的
        /// </summary>
        /// <param name="lngBillKey">要显示的单据的ID</param>
        /// <returns>是否显示成功</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // A missing header returns false with a message and leaves omodel and DetailColl
                // untouched.
                DataSet ds = oK3Cn.RunProcReturn("Select * from PORequest Where FInterID=" + lngBillKey.ToString(), "PORequest");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["FInterID"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["FBillNo"].ToString().Trim();
                // Fdate is parsed from its string form with Convert.ToDateTime, so a null column
                // throws and the exception reaches the catch below.
                omodel.HDate = System.Convert.ToDateTime(ds.Tables[0].Rows[0]["Fdate"].ToString().Trim());
                omodel.HExplanation = ds.Tables[0].Rows[0]["FExplanation"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["FDeptID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["FRequesterID"]);
                // User names are looked up through oCnK3, a different connection member from the
                // oK3Cn used for the bill tables. If no user matches, HMaker keeps its previous
                // value.
                DataSet ds1 = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(ds.Tables[0].Rows[0]["FBillerID"]), "t_User");
                if (ds1.Tables[0].Rows.Count != 0)
                {
                    omodel.HMaker = ds1.Tables[0].Rows[0][0].ToString();
                }
                omodel.HCheckDate = ds.Tables[0].Rows[0]["FCheckDate"].ToString().Trim();
                // A zero FCheckerID sets HChecker to empty; a nonzero ID with no matching user
                // leaves HChecker as it was.
                if (ClsPub.isLong(ds.Tables[0].Rows[0]["FCheckerID"]) != 0)
                {
                    DataSet ds2 = oCnK3.RunProcReturn("select fname from t_User where fuserid=" + ClsPub.isLong(ds.Tables[0].Rows[0]["FCheckerID"]), "t_User");
                    if (ds2.Tables[0].Rows.Count != 0)
                    {
                        omodel.HChecker = ds2.Tables[0].Rows[0][0].ToString();
                    }
                }
                else
                {
                    omodel.HChecker = "";
                }
                omodel.HBillerID = ClsPub.isLong(ds.Tables[0].Rows[0]["FBillerID"].ToString());
                // HMakeDate reuses the bill date Fdate as text.
                omodel.HMakeDate = ds.Tables[0].Rows[0]["Fdate"].ToString().Trim();


                DataSet ds1s = oK3Cn.RunProcReturn("Select * from PORequestEntry Where FInterID=" + lngBillKey.ToString(), "PORequestEntry");
                // Cleared first so that repeated ShowBill calls don't add to earlier lines.
                DetailColl.Clear();
                for (int i = 0; i < ds1s.Tables[0].Rows.Count; i++)
                {
                    ClsCg_PORequestBillSub_K3 oSub = new ClsCg_PORequestBillSub_K3();
                    oSub.HInterID = ClsPub.isLong(ds1s.Tables[0].Rows[i]["FInterID"].ToString());
                    oSub.HEntryID = ClsPub.isLong(ds1s.Tables[0].Rows[i]["FEntryID"].ToString());
                    oSub.HMaterID = ClsPub.isLong(ds1s.Tables[0].Rows[i]["FItemID"].ToString());
                    oSub.HUnitID = ClsPub.isLong(ds1s.Tables[0].Rows[i]["FUnitID"].ToString());
                    // Quantity and price come from the aux columns and HDate from FFetchTime, the
                    // same columns that AddBill and ModifyBill write them to.
                    oSub.HQty = ClsPub.isDoule(ds1s.Tables[0].Rows[i]["Fauxqty"].ToString());
                    oSub.HPrice = ClsPub.isDoule(ds1s.Tables[0].Rows[i]["Fauxprice"].ToString());
                    oSub.HDate = ClsPub.isDate(ds1s.Tables[0].Rows[i]["FFetchTime"]);
                    oSub.HSourceInterID = ClsPub.isLong(ds1s.Tables[0].Rows[i]["FSourceInterID"].ToString());
                    oSub.HSourceEntryID = ClsPub.isLong(ds1s.Tables[0].Rows[i]["FSourceEntryID"].ToString());
                    oSub.HSourceBillType = ds1s.Tables[0].Rows[i]["FSourceTranType"].ToString().Trim();
                    oSub.HSourceBillNo = ds1s.Tables[0].Rows[i]["FSourceBillNo"].ToString().Trim();
                    this.DetailColl.Add(oSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception e)
            {
                sReturn = e.Message;
                // The message is stored and the exception rethrown, so callers see both.
                throw e;
            }
        }

    }
}
