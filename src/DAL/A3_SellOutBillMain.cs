/*
 * Loads one sales delivery bill (发货单) from the h_v_Kf_SellOutBillList_A3 view into memory.
 * ShowBill does this in three steps: it fills the shared omodel header from the first matching
 * view row, then overwrites the approval fields from A3_SellOutBill_CheckExtend, then rebuilds
 * DetailColl from every matching view row. Callers should read omodel and DetailColl only after
 * ShowBill returns true. The key is a string matched as a quoted SQL literal.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pub_Class;
using Model;

namespace DAL
{
    //A3_SellOutBillMain
    public class ClsA3_SellOutBill : DBUtility.ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the last bill ShowBill loaded; each call overwrites its fields in place, so
        /// any field a later load does not set keeps its earlier value.
        /// </summary>
        public Model.ClsA3_SellOutBillMain omodel = new Model.ClsA3_SellOutBillMain();
        public List<Model.ClsA3_SellOutBillSub> DetailColl = new List<Model.ClsA3_SellOutBillSub>();
   
        /// <summary>
        /// Both item keys are a single space rather than table names, because ShowBill queries
        /// fixed view and table names directly. BillType and HBillSubType are both 1401.
        /// </summary>
        public ClsA3_SellOutBill()
        {
            //对应表体表身
            this.MvarItemKeySub = " ";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            //对应表头表身
            this.MvarItemKey = " ";
            //对应模块名称
            this.MvarReportTitle = "发货单";
            //单据类型
			// 1401, "销售管理" 
            this.BillType = "1401";
            this.HBillSubType = "1401";
        }

        ~ClsA3_SellOutBill()
        {
            this.DetailColl = null;
        }
        /// <summary>
        /// 显示指定内码的单据
        /// </summary>
        public  bool ShowBill(string  lngBillKey, ref String sReturn)
        {
            try
            {
                // Null becomes an empty string, and each single quote is doubled so the key stays
                // inside the SQL literal (a'b becomes 'a''b'). The same escaped key is reused by
                // all three queries below.
                string sKey = (lngBillKey ?? "").Replace("'", "''");
                DataSet ods = new DataSet();
                //显示表头
                ods = this.oCn.RunProcReturn("Select top 1 * from h_v_Kf_SellOutBillList_A3 Where HMainID='" + sKey  + "'", "h_v_Kf_SellOutBillList_A3");
                // A missing header returns false before DetailColl is cleared, so the list keeps
                // whatever an earlier call loaded.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    this.omodel.HInterID = ClsPub.isStrNull(ods.Tables[0].Rows[0]["hmainid"]);
                    this.omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["日期"]);
                    this.omodel.HBillNo  = ods.Tables[0].Rows[0]["单据号"].ToString().Trim();
                    this.omodel.HRemark = ods.Tables[0].Rows[0]["表头备注"].ToString().Trim();
					this.omodel.HSupID=ClsPub.isStrNull(ods.Tables[0].Rows[0]["客户代码"] );
					this.omodel.HEmpID=ClsPub.isStrNull(ods.Tables[0].Rows[0]["业务员代码"] );
					this.omodel.HDeptID=ClsPub.isStrNull(ods.Tables[0].Rows[0]["部门代码"] );
					// This checker id is provisional: the check-extend lookup below replaces it in
					// both of its branches.
					this.omodel.HCheckerID=ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckerID"] );
					this.omodel.HInnerBillNo=ClsPub.isStrNull(ods.Tables[0].Rows[0]["内部编号"] );

                }

                //审核信息
                ods = this.oCn.RunProcReturn("Select top 1 * from A3_SellOutBill_CheckExtend Where HBillNo='" + sKey  + "'", "A3_SellOutBill_CheckExtend");
                // With no approval row, HCheckerID drops to 0 and the four manager fields become
                // empty, discarding the value read from the header.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    omodel.HCheckerID = 0;
                    omodel.HAccManager = "";
                    omodel.HAccManagerNote = "";
                    omodel.HLstManager = ""  ;
                    omodel.HLstManagerNote = "";

                }
                else
                {
                    // The approval row's HItemID becomes the checker id; that row is matched on
                    // HBillNo against the same key used above for HMainID.
                    omodel.HCheckerID = ClsPub.isLong(ods.Tables[0].Rows[0]["HItemID"]);
                    omodel.HAccManager = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HAccManager"]);
                    omodel.HAccManagerNote = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HAccManagerNote"]);
                    omodel.HLstManager = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLstManager"]);
                    omodel.HLstManagerNote = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HLstManagerNote"]);
                }

                //显示表身
                ods = this.oCn.RunProcReturn("Select * from h_v_Kf_SellOutBillList_A3 Where HMainID='"   + sKey  + "'", "h_v_Kf_SellOutBillList_A3");
                // Clearing first makes a repeated ShowBill replace the list rather than append to
                // it. Each view row yields one detail, so a bill with three entries gives three
                // objects with distinct hsubid values.
                this.DetailColl.Clear();
                for (Int32 i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    Model.ClsA3_SellOutBillSub oCls = new Model.ClsA3_SellOutBillSub();
                    oCls.HInterID = ClsPub.isStrNull(ods.Tables[0].Rows[i]["hmainid"]);
                    oCls.HEntryID = ClsPub.isStrNull(ods.Tables[0].Rows[i]["hsubid"]);
                    oCls.HRemark = ods.Tables[0].Rows[i]["表体备注"].ToString().Trim();

					oCls.HMaterID=ClsPub.isStrNull(ods.Tables[0].Rows[i]["物料代码"] );
					oCls.HUnitID=ClsPub.isStrNull(ods.Tables[0].Rows[i]["计量单位代码"] );
					oCls.HQty=ClsPub.isDoule(ods.Tables[0].Rows[i]["实发数量"] );
					oCls.HQtyMust=ClsPub.isDoule(ods.Tables[0].Rows[i]["应发数量"] );
					oCls.HPrice=ClsPub.isDoule(ods.Tables[0].Rows[i]["单价"] );
					oCls.HMoney=ClsPub.isDoule(ods.Tables[0].Rows[i]["金额"] );
					oCls.HWHID=ClsPub.isStrNull(ods.Tables[0].Rows[i]["发货仓库代码"] );
					

                    this.DetailColl.Add(oCls);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // The message is returned through sReturn and the exception is still rethrown, so
                // callers get both.
                sReturn = Err.Message;
                throw Err;
            }      
            
        }

    }


}
