/*
 * Maintains customer price rows in Gy_MatePriceCus through the list DetailColl. ShowBill fills
 * DetailColl with the rows whose HItemID equals the key. AddNew inserts every entry of DetailColl.
 * ModifyByID runs the base delete for the key and then inserts the list again. CheckBill and
 * AbandonCheck set or clear the checker fields, and BatchModifyBill writes one price to all rows
 * under a key. These three, like ShowBill, report errors through sReturn and return false. AddNew
 * and ModifyByID instead roll back and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class ClsGy_MatePriceCus_Ctl : ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// The working set of price entries. ShowBill fills it, and AddNew and ModifyByID read from
        /// it. ShowBill clears it first, so repeated loads do not pile up entries.
        /// </summary>
        public List<Model.ClsGy_MatePriceCus_Model> DetailColl = new List<Model.ClsGy_MatePriceCus_Model>();
        public string HOldNumber;

        public ClsGy_MatePriceCus_Ctl()
        {
            MvarItemKey = "Gy_MatePriceCus";
            MvarReportTitle = "销售价格资料设置";
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL literal and turns null into an empty string.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 取消审核
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            // Clears HChecker to an empty string and HCheckDate to NULL for every row with this
            // HItemID. No transaction is opened. A failure puts the exception message in sReturn
            // and returns false.
            try
            {
                oCn.RunProc(" Update Gy_MatePriceCus set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                return false;
            }
        }

        /// <summary>
        /// 审核单据
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            // Stamps the current user name and the date from GetServerDate(-1) on every row under
            // the key, and sets HUsed to 0 in the same statement.
            try
            {
                oCn.RunProc(" Update Gy_MatePriceCus set HUsed=0,HChecker='" + SqlStr(Pub_Class.ClsPub.CurUserName) + "',HCheckDate='"+Pub_Class.ClsPub.GetServerDate(-1)
                    +"' Where HItemID=" + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                return false;
            }
        }


        /// <summary>
        /// 添加新单据到数据库
        /// </summary>
        public override bool AddNew()
        {
            // Inserts one row per entry, all inside one transaction, so either every entry is
            // stored or none is. An empty DetailColl commits nothing and still returns true.
            // Numbers and dates are concatenated through their default string forms, HUsed is
            // written as 1 or 0, and only the text columns go through SqlStr.
            try
            {
                oCn.BeginTran();
                foreach (Model.ClsGy_MatePriceCus_Model omodel1 in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_MatePriceCus  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values("
                     +omodel1.HInterID+","+omodel1.HEntryID+","+omodel1.HMaterID+","+omodel1.HRelationID+","+omodel1.HUnitID+","+omodel1.HBeginQty+","+omodel1.HEndQty+","+omodel1.HCurID
                     +",'"+SqlStr(omodel1.HType)+"',"+omodel1.HPrice+",'"+omodel1.HBeginDate+"','"+omodel1.HEndDate+"',"+Convert.ToString(omodel1.HUsed ? 1 : 0)
                     +",'"+SqlStr(omodel1.HRemark)+"','"+SqlStr(omodel1.HMaker)+"','"+omodel1.HMakeDate+"') ");

                }
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }
        }
        //修改单据

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // The base class delete for sItemID runs before the inserts, so the entries from
                // DetailColl do not sit beside the rows that were stored earlier.
                oCn.BeginTran();
                base.DeleteByID(sItemID);


                foreach (Model.ClsGy_MatePriceCus_Model omodel1 in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_MatePriceCus  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values("
                     + omodel1.HInterID + "," + omodel1.HEntryID + "," + omodel1.HMaterID + "," + omodel1.HRelationID + "," + omodel1.HUnitID + "," + omodel1.HBeginQty + "," + omodel1.HEndQty + "," + omodel1.HCurID
                     + ",'" + SqlStr(omodel1.HType) + "'," + omodel1.HPrice + ",'" + omodel1.HBeginDate + "','" + omodel1.HEndDate + "'," + Convert.ToString(omodel1.HUsed ? 1 : 0)
                     + ",'" + SqlStr(omodel1.HRemark) + "','" + SqlStr(omodel1.HMaker) + "','" + omodel1.HMakeDate + "') ");

                }
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }
        }
        

        /// <summary>
        /// 根据单据调出单据内容
        /// </summary>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Selects every row with HItemID equal to the key and rebuilds DetailColl from them,
            // one model per row. When no row matches, the list ends up empty and the method still
            // reports success.
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                ds = oCn.RunProcReturn
                ("Select * from Gy_MatePriceCus Where HitemID=" + lngBillKey, "Gy_MatePriceCus");
                DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsGy_MatePriceCus_Model oModel = new ClsGy_MatePriceCus_Model();

                    // Numeric columns are converted from their ToString text by the ClsPub
                    // helpers. The quantities go through isSingle and the price through isDoule.
                    oModel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"].ToString());
                    oModel.HEntryID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"].ToString());
                    oModel.HMaterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"].ToString());
                    oModel.HRelationID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HRelationID"].ToString());
                    // HRemark and HChecker are trimmed, while HType and HMaker are kept exactly as
                    // read.
                    oModel.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModel.HBeginQty = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[i]["HBeginQty"].ToString());
                    oModel.HEndQty = Pub_Class.ClsPub.isSingle(ds.Tables[0].Rows[i]["HEndQty"].ToString());
                    oModel.HUnitID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"].ToString());
                    oModel.HPrice = Pub_Class.ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"].ToString());
                    oModel.HCurID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[i]["HCurID"].ToString());
                    oModel.HType = ds.Tables[0].Rows[i]["HType"].ToString();

                    oModel.HMaker = ds.Tables[0].Rows[i]["HMaker"].ToString(); oModel.HMakeDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[i]["HMakeDate"]);
                    oModel.HBeginDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[i]["HBeginDate"]);
                    oModel.HEndDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[i]["HEndDate"]);
                    oModel.HChecker = ds.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    oModel.HCheckDate = Pub_Class.ClsPub.isDate(ds.Tables[0].Rows[i]["HCheckDate"]);

                    DetailColl.Add(oModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                return false;
            }
        }
        /// <summary>
        ///批量修改
        /// </summary>
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            // Sets HPrice to sPrice on every row with this HItemID, inside a transaction.
            try
            {
                oCn.BeginTran();

                oCn.RunProc(" Update Gy_MatePriceCus set HPrice=" + sPrice + "  Where HItemID=" + lngBillKey);
                // sReturn is set before Commit. If the commit throws, the catch block replaces
                // this message with the error text and rolls back.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                return false;
            }
        }
    }

}
