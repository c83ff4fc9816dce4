/*
 * Reads and writes one production pack bill: a single main row keyed by HInterID plus its detail
 * rows. ShowBill copies the stored main row into omodel and refills DetailColl, so callers read
 * those two fields only after it returns true. AddBill_PDA runs one transaction: it first sets
 * HStatus=1 on the detail rows that share the new HInterID, then inserts the main row.
 * GetInfoByID_View and IsBarCode are read-only queries on the detail data of one bill. Every
 * statement is built by string concatenation through the inherited oCn connection, and text values
 * pass through SqlText first.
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
    /// Bill class whose table names and bill type are fixed in the constructor, for use by the
    /// inherited ClsXt_BaseBill members.
    /// </summary>
    public class ClsSc_PackDoubleBill : DBUtility.ClsXt_BaseBill
    {       
       /// <summary>
        /// 主表信息
        /// </summary>
        public Model.ClsSc_PackDoubleBillMain omodel = new Model.ClsSc_PackDoubleBillMain();
        /// <summary>
        /// 明细信息
        /// </summary>
        public List<Model.ClsSc_PackDoubleBillSub> DetailColl = new List<Model.ClsSc_PackDoubleBillSub>();

        public ClsSc_PackDoubleBill()
            : base()
        {
            // Only one detail table is named for this bill; the other three detail keys are left
            // empty.
            MvarItemKeySub = "Sc_PackDoubleBillSub"; //明细表1
            MvarItemKeySub2 = "";  //明细表2
            MvarItemKeySub3 = "";  //明细表3
            MvarItemKeySub4 = "";  //明细表4

            MvarItemKey = "Sc_PackDoubleBillMain"; //单据主表
            MvarReportTitle = "生产分包单";  //单据名称
            BillType = "3785";  //单据类型
            HBillSubType = "3785";
        }

        /// <summary>
        /// The finalizer drops the reference to the detail list.
        /// </summary>
        ~ClsSc_PackDoubleBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string; for example ab'c becomes ab''c.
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
                DataSet ds = oCn.RunProcReturn("Select * from Sc_PackDoubleBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_PackDoubleBillMain");
                // With no main row, the method returns false and does not touch omodel or
                // DetailColl, so they still hold whatever was loaded before.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Numeric, date and flag columns go through the ClsPub converters; audit text
                // columns use ToString().Trim(), so a DBNull value becomes an empty string.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //Extend
                omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HBarCode_Pack = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode_Pack"]);
                omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
                omodel.HBarCode_PackNew = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode_PackNew"]);
                omodel.HUseFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HUseFlag"]);
                //查询从表
                DataSet ds1 = oCn.RunProcReturn("Select * from Sc_PackDoubleBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_PackDoubleBillSub");
                // The list is cleared before the refill so detail rows from a bill shown earlier
                // do not remain.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_PackDoubleBillSub omodelSub = new Model.ClsSc_PackDoubleBillSub();
                    omodelSub.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HSourceID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceID"]);
                    omodelSub.HEquipID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEquipID"]);
                    omodelSub.HGroupID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HGroupID"]);
                    omodelSub.HWorkerID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HWorkerID"]);
                    omodelSub.HScanDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HScanDate"]);
                    omodelSub.HBarCode = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBarCode"]);
                    omodelSub.HBarCode_Pack = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBarCode_Pack"]);
                    omodelSub.HBarCode_PackNew = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBarCode_PackNew"]);

                    DetailColl.Add(omodelSub);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exp)
            {
                // The message is stored in sReturn and the exception is then rethrown, so on a
                // failure the caller gets an exception, not a false result.
                sReturn = exp.Message;
                throw (exp);
            }
        }
        //pda新建
        public bool AddBill_PDA(Model.ClsSc_PackDoubleBillMain omodel, ref string sReturn)
        { 
            try
            {
                // The update and the insert run in one transaction, so the HStatus change is
                // rolled back if the insert fails.
                oCn.BeginTran();
                oCn.RunProc("update Sc_PackDoubleBillSub set HStatus=1 where HInterID=" + omodel.HInterID.ToString());
                oCn.RunProc("Insert Into Sc_PackDoubleBillMain" +
              "   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HICMOInterID,HICMOBillNo,HBarCode_Pack,HBarCode_PackNew,HMaterID,HUnitID) " +
              " values('" + SqlText(BillType) + "','" + SqlText(HBillSubType) + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',getdate()," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(omodel.HMaker) + "',getdate()," + omodel.HICMOInterID.ToString() + ",'" + SqlText(omodel.HICMOBillNo) + "','" + SqlText(omodel.HBarCode_Pack) + "','" + SqlText(omodel.HBarCode_PackNew) + "'," + omodel.HMaterID.ToString() + "," + omodel.HUnitID.ToString() + ") ");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception exp)
            {
                sReturn = exp.Message;
                // The transaction is rolled back before rethrowing, so no partial write is left
                // behind.
                oCn.RollBack();
                throw (exp);
            }
        }

        //显示明细信息
        public DataSet GetInfoByID_View(long HInterID, string sWhere)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from h_v_Sc_PackDoubleBillSub Where HInterID=" + HInterID.ToString() + " " + sWhere, "h_v_Sc_PackDoubleBillSub", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return null;
                return ds;
            }
            catch (Exception exp)
            {
                throw (exp);
            }
        }
        //判断同一个条码是否存在一次
        public bool IsBarCode(string sBarCode, long HInterID)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Sc_PackDoubleBillSub Where HInterID=" + HInterID.ToString() + " and HBarCode='" + SqlText(sBarCode) + "'", "Sc_PackDoubleBillSub", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return true;
                return false;
            }
            catch (Exception exp)
            {
                throw (exp);
            }
        }
    }
}
