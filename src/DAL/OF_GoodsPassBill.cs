/*
 * Stores and loads one goods pass bill, bill type 7803, between the model object omodel and the
 * header table OF_GoodsPassBillMain. The constructor sets the key names, title and type codes that
 * the base bill class works from. AddBill and ModifyBill build INSERT and UPDATE text from
 * omodel's fields, with text values escaped by SqlStr, and run it in a transaction on the shared
 * oCn connection. ShowBill reads the row with a given HInterID back into omodel. Callers fill
 * omodel before AddBill or ModifyBill and read omodel after ShowBill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Pub_Class;
using System.Data;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 仓库系统单据管理_物品放行单
    /// </summary>
    public class ClsOF_GoodsPassBill : DBUtility.ClsXt_BaseBill
    {
        #region BillData
        //单据模型
        public ClsOF_GoodsPassBillMain omodel = new ClsOF_GoodsPassBillMain();
        //单据明细模型
        public List<ClsOF_GoodsPassBillSub> DetailColl = new List<ClsOF_GoodsPassBillSub>();
        //构造函数
        public ClsOF_GoodsPassBill()
        {
            //序时簿键值名称(从表1)
            MvarItemKeySub = "OF_GoodsPassBillSub";
            //序时簿键值名称(从表2)
            MvarItemKeySub2 = "";
            //序时簿键值名称(从表3)
            MvarItemKeySub3 = "";
            //序时簿键值名称(从表4)
            MvarItemKeySub4 = "";
            //序时簿键值名称(主表)
            MvarItemKey = "OF_GoodsPassBillMain";
            //序时簿菜单标题
            MvarReportTitle = "物品放行单";
            //单据类型
            BillType = "7803";
            //单据子类型
            HBillSubType = "7803";
        }

        //析构
        ~ClsOF_GoodsPassBill()
        {
            // When the object is finalized, only the reference to the detail list is dropped;
            // omodel is left as it is.
            DetailColl = null;
        }

        //转义SQL字符串中的单引号
        private static string SqlStr(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. it's
            // becomes it''s; null becomes an empty string, so a null text field is stored as ''.
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion

        #region 修改
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">函数的返回结果-正确或检验的错误信息</param>
        /// <returns>true-调用成功 false-调用失败</returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            // The header UPDATE, the clearing of source relations and the deletion of detail rows
            // run in one transaction and are committed only after all three succeed. The row is
            // chosen by lngBillKey, not by omodel.HInterID.
            try
            {
                //开始事务*****************
                ((ClsSqlHelper)oCn).BeginTran();
                //修改单据主表.............................................
                ((ClsSqlHelper)oCn).RunProc("UpDate OF_GoodsPassBillMain set   HBillNo='" + SqlStr(omodel.HBillNo) + "',HDate='" + omodel.HDate + "',HYear='" + omodel.HYear.ToString() + "',HPeriod='" + omodel.HPeriod.ToString() + "',HRemark='" + SqlStr(omodel.HRemark) + "',HUpDater='" + SqlStr(ClsPub.CurUserName) + "',HUpDateDate=getdate()" + ",HEmpID=" + omodel.HEmpID.ToString() + ",HDeptID=" + omodel.HDeptID.ToString() + ",HMaterName='" + SqlStr(omodel.HMaterName) + "',HMaterModel='" + SqlStr(omodel.HMaterModel) + "',HQty =" + omodel.HQty.ToString() + ",HVolume =" + omodel.HVolume.ToString() + ",HWeight =" + omodel.HWeight.ToString() + ",HOutComDate ='" + omodel.HOutComDate + "',HMainSourceBillType='" + SqlStr(omodel.HMainSourceBillType) + "',HMainSourceInterID=" + omodel.HMainSourceInterID.ToString() + ",HMainSourceEntryID=" + omodel.HMainSourceEntryID.ToString() + ",HMainSourceBillNo='" + SqlStr(omodel.HMainSourceBillNo) + "',HReason='" + SqlStr(omodel.HReason) + "'" + " where HInterID=" + lngBillKey.ToString());
                //清除源单关系
                DeleteRelation(ref sReturn, lngBillKey);
                //删除单据明细......................
                base.DeleteBillSub(lngBillKey);
                //修改单据结束.............................................
                sReturn = "修改单据成功！";
                //提交事务******************
                ((ClsSqlHelper)oCn).Commit();
                // Reached only after Commit, so true means every statement in the transaction was
                // applied.
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before the rollback, so the caller still gets it in
                // sReturn if the rollback itself throws.
                sReturn = ex.Message;
                //返回事务*******************
                ((ClsSqlHelper)oCn).RollBack();
                // The exception is rethrown, so on failure this method ends with an exception and
                // never returns false.
                throw ex;
            }
        }
        #endregion

        #region 新增
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <param name="sReturn">函数的返回结果-正确或检验的错误信息</param>
        /// <returns>true-调用成功 false-调用失败</returns>
        public override bool AddBill(ref string sReturn)
        {
            // Inserts only the header row; the status, check and close columns are not in the
            // column list, so they get whatever defaults the table defines.
            try
            {
                // The new internal ID is taken before the transaction starts. Messages from the ID
                // call go to the shared ClsPub.sExeReturnInfo, not to sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                //开始事务*****************
                ((ClsSqlHelper)oCn).BeginTran();
                //Insert单据主表................................
                ((ClsSqlHelper)oCn).RunProc("Insert Into OF_GoodsPassBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HEmpID,HDeptID,HMaterName,HMaterModel,HQty,HVolume,HMainSourceBillType,HMainSourceInterID,HMainSourceEntryID,HMainSourceBillNo,HWeight,HOutComDate,HReason)  values('" + this.BillType + "','" + this.HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate + "', " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(omodel.HRemark) + "','" + SqlStr(ClsPub.CurUserName) + "',getdate()," + omodel.HEmpID.ToString() + "," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HMaterName) + "','" + SqlStr(omodel.HMaterModel) + "'," + omodel.HQty.ToString() + "," + omodel.HVolume.ToString() + ",'" + SqlStr(omodel.HMainSourceBillType) + "'," + omodel.HMainSourceInterID.ToString() + "," + omodel.HMainSourceEntryID.ToString() + ",'" + SqlStr(omodel.HMainSourceBillNo) + "'," + omodel.HWeight.ToString() + ",'" + omodel.HOutComDate + "','" + SqlStr(omodel.HReason) + "') ");
                // HMaker and HMakeDate record the current user name and the server time from
                // getdate(), not values from omodel.
                sReturn = "新增单据成功！";
                //提交事务******************
                ((ClsSqlHelper)oCn).Commit();
                // Returned only after Commit; any failure before that goes to the catch block.
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                //返回事务*******************
                ((ClsSqlHelper)oCn).RollBack();
                // As in ModifyBill, the error is rethrown after the rollback instead of returning
                // false.
                throw ex;
            }
        }
        #endregion
        #region 显示
        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">函数的返回结果-正确或检验的错误信息</param>
        /// <returns>true-调用成功 false-调用失败</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Fills omodel from the header row only; no detail rows are read here. A missing bill
            // gives false, and a database error gives an exception.
            try
            {
                //显示单据主表.........................................
                DataSet SMain;
                // The result is used as Tables[0], and the name passed as the second argument
                // plays no part in the lookup.
                SMain = ((ClsSqlHelper)oCn).RunProcReturn("Select * from OF_GoodsPassBillMain Where HInterID=" + lngBillKey.ToString(),"OF_GoodsPassBillMain");
                // When no header row matches, the method returns false with a message and does not
                // throw.
                if (SMain.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Every column named below must exist in the select * result, or the DataRow
                // indexer throws and the catch block rethrows the error.
                omodel.HYear = ClsPub.isLong(SMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(SMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(SMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(SMain.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(SMain.Tables[0].Rows[0]["HDate"]);
                // ToString().Trim() turns DBNull into an empty string and strips padding from
                // fixed-width character columns.
                omodel.HBillNo = SMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(SMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = SMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete stamps are kept as the text of
                // the column values, not converted to dates.
                omodel.HBackDate = SMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = SMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = SMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = SMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = SMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = SMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = SMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = SMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = SMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = SMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is the only flag here that is read through isBool.
                omodel.HCloseType = ClsPub.isBool(SMain.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = SMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = SMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HMaterName = ClsPub.isStrNull(SMain.Tables[0].Rows[0]["HMaterName"]);
                omodel.HMaterModel = ClsPub.isStrNull(SMain.Tables[0].Rows[0]["HMaterModel"]);
                omodel.HQty = ClsPub.isDoule(SMain.Tables[0].Rows[0]["HQty"]);
                omodel.HVolume = ClsPub.isDoule(SMain.Tables[0].Rows[0]["HVolume"]);
                omodel.HWeight = ClsPub.isDoule(SMain.Tables[0].Rows[0]["HWeight"]);
                // HOutComDate is read with the same isDate conversion as HDate, because both are
                // written back as quoted date text by AddBill and ModifyBill.
                omodel.HOutComDate = ClsPub.isDate(SMain.Tables[0].Rows[0]["HOutComDate"]);
                omodel.HReason = ClsPub.isStrNull(SMain.Tables[0].Rows[0]["HReason"]);
                omodel.HMainSourceBillType = ClsPub.isStrNull(SMain.Tables[0].Rows[0]["HMainSourceBillType"]);
                omodel.HMainSourceInterID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HMainSourceInterID"]);
                omodel.HMainSourceEntryID = ClsPub.isLong(SMain.Tables[0].Rows[0]["HMainSourceEntryID"]);
                omodel.HMainSourceBillNo = ClsPub.isStrNull(SMain.Tables[0].Rows[0]["HMainSourceBillNo"]);
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // After the message is stored in sReturn, the exception is rethrown so the caller
                // sees it.
                throw ex;
            }
        }
        #endregion
    }
}
