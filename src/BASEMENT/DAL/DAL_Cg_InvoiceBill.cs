/*
 * Loads one purchase special invoice from the database into memory: the header row goes into
 * omodel and each line row into DetailColl. The constructor fills inherited fields with the view
 * names, table names, title and type codes. ShowBill then reads Cg_InvoiceBillMain and
 * Cg_InvoiceBillSub by HInterID and maps each column to a typed property through the ClsPub
 * conversion helpers. omodel and DetailColl are public and kept between calls, so they should be
 * read after ShowBill returns true, and a later successful ShowBill replaces the earlier bill's
 * data.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 采购专用发票--表头类
    /// </summary>
    public class ClsCg_InvoiceSpecBill : ClsXt_BaseBill
	{
		#region "构造函数"
        /// <summary>
        /// Sets the inherited configuration fields for this bill. The three extra line-table names
        /// are left empty, so only one line table is named for saving.
        /// </summary>
        public ClsCg_InvoiceSpecBill()
		{
            MvarItemKeyForWeb = "h_v_Cg_InvoiceSpecBillMain_ForWeb";//WEB表头视图名称
            MvarItemKeySubForWeb = "h_v_Cg_InvoiceSpecBillSub_ForWeb";//WEB表身视图名称
            // The concatenation yields "Cg_InvoiceBillSub", the same table ShowBill queries by its
            // literal name.
            MvarItemKeySub = "Cg_" + "InvoiceBillSub";//保存用的 表身表名
            MvarItemKeySub2 = "";//保存用的 表身表名2
            MvarItemKeySub3 = "";//保存用的 表身表名3
            MvarItemKeySub4 = "";//保存用的 表身表名4
            // Yields "Cg_InvoiceBillMain". ShowBill writes this name out literally, so changing
            // this field does not change what ShowBill reads.
            MvarItemKey = "Cg_" + "InvoiceBillMain";//保存用的 表头表名
            MvarReportTitle = "采购专用发票";//单据名称
            // BillType and HBillSubType get the same code string, used as it stands.
            BillType = "1108";
            HBillSubType = "1108";
		}
		#endregion
		#region "析构函数"
        /// <summary>
        /// Drops the reference to the line list when the object is finalized. omodel is not touched
        /// here.
        /// </summary>
        ~ClsCg_InvoiceSpecBill()
		{
			//为了加速内存回收，下面的语句可加可不加
			DetailColl=null;//集合类要明确清空一下
		}
		#endregion
        #region"定义实体类"
        /// <summary>
        /// Header entity filled by ShowBill. Its properties are overwritten one by one, so values
        /// from an earlier bill stay here until the next successful load.
        /// </summary>
        public ClsCg_InvoiceSpecBillMain omodel = new ClsCg_InvoiceSpecBillMain();
        /// <summary>
        /// Line entities in the order the line query returned them. ShowBill clears the list and
        /// refills it.
        /// </summary>
        public List<ClsCg_InvoiceSpecBillSub> DetailColl = new List<ClsCg_InvoiceSpecBillSub>();
        #endregion

        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey">单据表头内码</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>显示成功返回TRUE；不成功返回FALSE</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            // Runs two queries, header first and then lines. Because of this order, a failure in
            // the line query leaves omodel already holding the new header while DetailColl still
            // holds the previous bill's lines.
            try
            {
                //取单据表头数据
                System.Data.DataSet DSBill;
                // The key is a long, so it is written into the SQL as plain digits. The header
                // result is read from the first table of the returned DataSet.
                DSBill = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Cg_InvoiceBillMain Where HInterID=" + lngBillKey.ToString(), "Cg_InvoiceBillMain");
                //检查是否无数据
                if (DSBill.Tables[0].Rows.Count == 0)
                {
                    // The method returns false before anything is assigned, so omodel and
                    // DetailColl keep whatever a previous call loaded.
                    sReturn = "单据未找到！";
                    return false;
                }
                //根据内码获取表头记录
                omodel.HYear =ClsPub.isLong(DSBill.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DSBill.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DSBill.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DSBill.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() turn a database NULL (DBNull) into an empty
                // string, because DBNull.ToString() returns "".
                omodel.HBillNo = DSBill.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                
                omodel.HBillStatus = ClsPub.isInt(DSBill.Tables[0].Rows[0]["HBillStatus"]); 
                omodel.HCheckItemNowID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HCheckItemNowID"]); 
                omodel.HCheckItemNextID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HCheckItemNextID"]); 
                omodel.HCheckFlowID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HCheckFlowID"]); 
                omodel.HRemark = DSBill.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The audit dates below are kept as trimmed text, unlike HDate, which goes through
                // isDate.
                omodel.HBackDate=DSBill.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker=DSBill.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate=DSBill.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker=DSBill.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker=DSBill.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate=DSBill.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate=DSBill.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater=DSBill.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate=DSBill.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan=DSBill.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType=ClsPub.isBool(DSBill.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate=DSBill.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan=DSBill.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
 
                // The trading fields from here on (supplier, currency, rate, staff, amounts, hook
                // data) all convert through ClsPub helpers.
                omodel.HSSID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HSSID"]); ;
                omodel.HReceiveDate = ClsPub.isStrNull(DSBill.Tables[0].Rows[0]["HReceiveDate"]); ;
                omodel.HSupID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HSupID"]); ;
                omodel.HCurID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HCurID"]); ;
                // The exchange rate is read as a single-precision value, while the money fields
                // below use isDoule.
                omodel.HExRate = ClsPub.isSingle(DSBill.Tables[0].Rows[0]["HExRate"]); ;
                omodel.HEmpID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HEmpID"]); ;
                omodel.HMangerID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HMangerID"]); ;
                omodel.HDeptID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HDeptID"]); ;
                omodel.HExplanation = ClsPub.isStrNull(DSBill.Tables[0].Rows[0]["HExplanation"]); ;
                omodel.HInnerBillNo = ClsPub.isStrNull(DSBill.Tables[0].Rows[0]["HInnerBillNo"]); ;
                omodel.HRedBlueFlag = ClsPub.isBool(DSBill.Tables[0].Rows[0]["HRedBlueFlag"]); ;
                omodel.HCheckMoney =ClsPub.isDoule( DSBill.Tables[0].Rows[0]["HCheckMoney"]); ;
                omodel.HCheckMoneyFor =ClsPub.isDoule( DSBill.Tables[0].Rows[0]["HCheckMoneyFor"]); ;
                omodel.HRemainMoney =ClsPub.isDoule( DSBill.Tables[0].Rows[0]["HRemainMoney"]); ;
                omodel.HCheckStatus =ClsPub.isLong( DSBill.Tables[0].Rows[0]["HCheckStatus"]); ;
                omodel.HPSStyleID = ClsPub.isLong(DSBill.Tables[0].Rows[0]["HPSStyleID"]); ;
                omodel.HHookMan = ClsPub.isStrNull(DSBill.Tables[0].Rows[0]["HHookMan"]); ;
                omodel.HHookDate = ClsPub.isStrNull(DSBill.Tables[0].Rows[0]["HHookDate"]); ;

                //取单据表身数据
                System.Data.DataSet DsBillDetail;
                // The query has no ORDER BY, so the lines arrive in whatever order the database
                // returns them.
                DsBillDetail = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Cg_InvoiceBillSub Where HInterID=" + lngBillKey.ToString(), "Cg_InvoiceBillSub");
                // The list is cleared only after the line query has succeeded. If no line rows
                // match, the result is an empty list and the method still returns true.
                DetailColl.Clear();
                for (int i = 0; i < DsBillDetail.Tables[0].Rows.Count; i++)
                {
                    // A fresh entry is built for each row, so no entry object is shared between
                    // lines.
                    ClsCg_InvoiceSpecBillSub IEntry = new ClsCg_InvoiceSpecBillSub();
                    IEntry.HInterID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HInterID"]);
                    IEntry.HEntryID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HEntryID"]);
                    IEntry.HSourceInterID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HSourceInterID"]);
                    IEntry.HSourceEntryID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HSourceEntryID"]);
                    IEntry.HSourceBillType = DsBillDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    IEntry.HSourceBillNo = DsBillDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    IEntry.HRelationQty = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HRelationQty"]);
                    IEntry.HRelationMoney = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HRelationMoney"]);
                    IEntry.HCloseMan = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HCloseMan"]);
                    IEntry.HCloseType =ClsPub.isBool(DsBillDetail.Tables[0].Rows[i]["HCloseType"]);
                    IEntry.HEntryCloseDate=ClsPub.isDate(DsBillDetail.Tables[0].Rows[i]["HEntryCloseDate"]);
                    IEntry.HRemark=DsBillDetail.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    IEntry.HMaterID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HMaterID"]);
                    IEntry.HUnitID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HUnitID"]);
                    IEntry.HQty = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HQty"]);
                    IEntry.HPrice = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HPrice"]);
                    IEntry.HMoney = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HMoney"]);
                    IEntry.HTaxRate = ClsPub.isSingle(DsBillDetail.Tables[0].Rows[i]["HTaxRate"]);
                    IEntry.HTaxMoney = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HTaxMoney"]);
                    IEntry.HlineTotal =ClsPub.isDoule( DsBillDetail.Tables[0].Rows[i]["HlineTotal"]);
                    IEntry.HPOOrderInterID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HPOOrderInterID"]);
                    IEntry.HPOOrderEntryID =ClsPub.isLong( DsBillDetail.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    IEntry.HPOOrderBillNo = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HPOOrderBillNo"]); ;
                    IEntry.HSeOrderInterID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HSeOrderInterID"]);
                    IEntry.HSeOrderEntryID = ClsPub.isLong(DsBillDetail.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    IEntry.HSeOrderBillNo = ClsPub.isStrNull(DsBillDetail.Tables[0].Rows[i]["HSeOrderBillNo"]); ;
                    IEntry.HTaxPrice = ClsPub.isSingle(DsBillDetail.Tables[0].Rows[i]["HTaxPrice"]);
                    IEntry.HDiscountRate = ClsPub.isSingle(DsBillDetail.Tables[0].Rows[i]["HDiscountRate"]);
                    IEntry.HRelTaxPrice = ClsPub.isSingle(DsBillDetail.Tables[0].Rows[i]["HRelTaxPrice"]);
                    IEntry.HlineTotalBB = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HlineTotalBB"]);
                    IEntry.HMoneyBB = ClsPub.isDoule(DsBillDetail.Tables[0].Rows[i]["HMoneyBB"]);
                    IEntry.HPOOrderTaxPrice = ClsPub.isSingle(DsBillDetail.Tables[0].Rows[i]["HPOOrderTaxPrice"]);
                    
                    // Entries are appended in row order, so DetailColl index i matches row i of
                    // the result.
                    DetailColl.Add(IEntry);

                }
                // On this path the header was found. The line count may be zero.
                sReturn = "显示单据成功！";
                return true;

                
            }
            catch (Exception ex)
            {
                // The message is stored in the ref parameter before the exception is rethrown, so
                // a caller that catches it can still read sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }

	}
}
