/*
 * Stores one plan unit-price bill header (type 3710) in table Sc_PlanPriceBillMain, using SQL text
 * built by string concatenation. ShowBill loads a row by HInterID into omodel; the caller edits
 * omodel, and ModifyBill writes it back. AddBill instead takes a fresh HInterID and inserts a new
 * row from omodel. Both writes run in a transaction on the inherited oCn, commit on success, and
 * on an exception roll back and rethrow, so callers see the exception rather than a false return.
 * String values pass through EscapeSql, while numbers are written with ToString().
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;
using System.Windows.Forms;
namespace DAL
{
    public class ClsSc_PlanPriceBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header values shared by all three methods: ShowBill fills it, AddBill and ModifyBill
        /// read it, and AddBill also stores the newly created HInterID in it.
        /// </summary>
        public Model.ClsSc_PlanPriceBillMain omodel = new ClsSc_PlanPriceBillMain();
        /// <summary>
        /// Detail rows of the bill; the save and load methods in this class work on the main table
        /// only.
        /// </summary>
        public List<ClsSc_PlanPriceBillSub> DetailColl = new List<ClsSc_PlanPriceBillSub>();
        public ClsSc_PlanPriceBill()
        {
            // MvarItemKey below is the same name as the main table used in the SQL here, and
            // MvarItemKeySub names the matching detail table; the other sub keys stay empty.
            MvarItemKeySub = "Sc_PlanPriceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_PlanPriceBillMain";
            MvarReportTitle = "计划单价单";
            // Passed to ClsPub.CreateBillID when a new HInterID is made, and written as HBillType
            // in AddBill.
            BillType = "3710";
        }
        ~ClsSc_PlanPriceBill()
        {
            // Only drops the reference to the detail list; no database work happens here.
            this.DetailColl = null;
        }
        private static string EscapeSql(string sValue)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, so it's
            // becomes it''s; a null becomes an empty string, so a null field is stored as ''
            // rather than NULL.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #region 修改单据
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="lngBillKey">单据的InterID</param>
        /// <param name="sReturn">返回氲虐</param>
        /// <returns>布尔</returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header update and the following DeleteRelation call share one transaction,
                // so if either throws, both are rolled back.
                oCn.BeginTran();
                // Rewrites the listed header columns of the row whose HInterID is lngBillKey.
                // HBillNo, HYear, HPeriod, HMaker and HMakeDate are not in the SET list and keep
                // their inserted values. HUpDater and HUpDateDate come from omodel, so the caller
                // must fill them before calling.
                oCn.RunProc("UpDate Sc_PlanPriceBillMain set   HUser='" + EscapeSql(omodel.HUser) + "',HPicNo='" + EscapeSql(omodel.HPicNo) + "',HProductID="+ omodel.HProductID.ToString()+",HMaterID=" + omodel.HMaterID.ToString() + ",HMaterID_PO=" + omodel.HMaterID_PO.ToString()+ ",HQty_M=" + omodel.HQty_M.ToString() +",HQty_J=" + omodel.HQty_J.ToString()+ ",HPicNo_PO='"+ EscapeSql(omodel.HPicNo_PO) + "',HPrice_PO='" + omodel.HPrice_PO + "',HGongyi='" + EscapeSql(omodel.HGongyi) + "',HPrice=" + omodel.HPrice.ToString() + ",HLvyz=" + omodel.HLvyz.ToString() + ",HXinyz=" + omodel.HXinyz.ToString() + ",HZhus=" + omodel.HZhus.ToString() + ",HChongc=" + omodel.HChongc.ToString() + ",HJijg=" + omodel.HJijg.ToString() + ",HLag=" + omodel.HLag.ToString() + ",HYangh=" + omodel.HYangh.ToString() + ",HPenq=" + omodel.HPenq.ToString() + ",HPens=" + omodel.HPens.ToString() + ",HQit=" + omodel.HQit.ToString() + ",HDate='"+ omodel.HDate + "',HRemark='"+ EscapeSql(omodel.HRemark)+ "',HUpDater='"+ EscapeSql(omodel.HUpDater)+ "',HUpDateDate='"+ EscapeSql(omodel.HUpDateDate) + "' where HInterID=" + lngBillKey.ToString());
                //删除汇总关系
                this.DeleteRelation(ref sReturn, lngBillKey);
                
                // sReturn is set before Commit; if Commit throws, the catch overwrites it with the
                // error text.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                // Rethrows after the rollback, so this method either returns true or throws;
                // callers must catch instead of testing for false.
                throw e;
            }
        }
        #endregion
        #region 新增单据
        public override bool  AddBill(ref string sReturn)
        {
            try
            {
                // The new ID is requested before BeginTran, outside the insert's transaction;
                // CreateBillID's message goes to ClsPub.sExeReturnInfo.
                this.omodel.HInterID = (ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo));
                oCn.BeginTran();
                // Inserts one row. HMaker is ClsPub.CurUserName and HMakeDate is the server's
                // getdate(). HDate is written with ToShortDateString, which drops the time part
                // and follows the current culture's short date pattern. Update, review and close
                // columns are not part of the insert.
                oCn.RunProc("Insert Into Sc_PlanPriceBillMain "
                            + "   (HBillType,HInterID,HBillNo,HDate,HPicNo,HYear,HPeriod,HMaker,HMakeDate,HRemark,HProductID,HMaterID,HMaterID_PO,HQty_M,HQty_J,HPicNo_PO,HPrice_PO,HGongyi,HPrice,HLvyz,HXinyz,HZhus,HChongc,HJijg,HLag,HYangh,HPenq,HPens,HQit,HUser) "
                            + "   values('" + BillType + "'," + this.omodel.HInterID.ToString() + ",'" + EscapeSql(this.omodel.HBillNo) + "','" + this.omodel.HDate.ToShortDateString() + "','" + EscapeSql(this.omodel.HPicNo) + "'," + this.omodel.HYear.ToString() + "," + this.omodel.HPeriod.ToString() + ",'" + EscapeSql(ClsPub.CurUserName) + "',getdate(),'" + EscapeSql(this.omodel.HRemark) + "'," +  this.omodel.HProductID.ToString()+ ","+ this.omodel.HMaterID.ToString() + ","+ this.omodel.HMaterID_PO.ToString() + ","+ this.omodel.HQty_M.ToString() + ","+ this.omodel.HQty_J.ToString() + ",'"+ EscapeSql(this.omodel.HPicNo_PO) + "'," + this.omodel.HPrice_PO.ToString() + ",'" + EscapeSql(this.omodel.HGongyi) + "'," +  this.omodel.HPrice.ToString()+ ","+ this.omodel.HLvyz.ToString() + ","+ this.omodel.HXinyz.ToString() + ","+ this.omodel.HZhus.ToString() + ","+ this.omodel.HChongc.ToString() + ","+ this.omodel.HJijg.ToString() + ",'"+ this.omodel.HLag.ToString() + "',"+ this.omodel.HYangh.ToString() + ","+ this.omodel.HPenq.ToString() + ","+ this.omodel.HPens.ToString() + ","+ this.omodel.HQit.ToString() + ",'"+ EscapeSql(omodel.HUser) + "') "
                            );

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }
        #endregion
        #region 显示单据
        /// <summary>
        /// 显示单据主表内容
        /// </summary>
        /// <param name="lngBillKey">单据的InterID</param>
        /// <param name="sReturn">返回氲</param>
        /// <returns></returns>
        /// 
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Reads the whole row by key; an empty result returns false with a not-found
                // message instead of throwing.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_PlanPriceBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_PlanPriceBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //单据信息begin
                this.omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                // Text columns use ToString().Trim(); a database NULL arrives as DBNull, whose
                // ToString() is an empty string, so missing text becomes "".
                this.omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                this.omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HPicNo = ds.Tables[0].Rows[0]["HPicNo"].ToString().Trim();
                this.omodel.HPicNo_PO = ds.Tables[0].Rows[0]["HPicNo_PO"].ToString().Trim();
                this.omodel.HGongyi = ds.Tables[0].Rows[0]["HGongyi"].ToString().Trim();
                this.omodel.HUser = ds.Tables[0].Rows[0]["HUser"].ToString().Trim();

                // Numeric columns go through ClsPub.isLong and isDoule rather than direct casts.
                this.omodel.HProductID = ClsPub.isLong(ds.Tables[0].Rows[0]["HProductID"]);
                this.omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
                this.omodel.HMaterID_PO = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID_PO"]);
                this.omodel.HQty_M = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty_M"]);
                this.omodel.HQty_J = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty_J"]);
                this.omodel.HPrice_PO = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPrice_PO"]);
                this.omodel.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPrice"]);
                this.omodel.HLvyz = ClsPub.isDoule(ds.Tables[0].Rows[0]["HLvyz"]);
                this.omodel.HXinyz = ClsPub.isDoule(ds.Tables[0].Rows[0]["HXinyz"]);
                this.omodel.HZhus = ClsPub.isDoule(ds.Tables[0].Rows[0]["HZhus"]);
                this.omodel.HChongc = ClsPub.isDoule(ds.Tables[0].Rows[0]["HChongc"]);
                this.omodel.HJijg = ClsPub.isDoule(ds.Tables[0].Rows[0]["HJijg"]);
                this.omodel.HLag = ClsPub.isDoule(ds.Tables[0].Rows[0]["HLag"]);
                this.omodel.HYangh = ClsPub.isDoule(ds.Tables[0].Rows[0]["HYangh"]);
                this.omodel.HPenq = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPenq"]);
                this.omodel.HPens = ClsPub.isDoule(ds.Tables[0].Rows[0]["HPens"]);
                this.omodel.HQit = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQit"]);



                // The audit fields (maker, updater, reviewer, closer, deleter and their dates) are
                // kept as plain strings, not parsed as dates.
                this.omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
//单据信息over
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // No transaction is open in this method, so the catch only records the message and
                // rethrows.
                throw e;
            }
        }
        #endregion


    }
}
