/*
 * Stores and maintains purchase price entries for the Gy_MatePriceProperty table. Each entry
 * carries a material, a relation, a unit, a quantity band, a currency, a price and a date range.
 * Callers queue entries with AddDetail and then call AddNew or ModifyByID, which write the whole
 * DetailColl inside one transaction. ShowBill does the reverse: it rebuilds DetailColl from the
 * rows of one item. Check, uncheck and batch price updates act directly on the rows matching an
 * HItemID, and GetMatePriceBySup reads a single price through a stored procedure.
 */
namespace DAL
{
    using DBUtility;
    using Model;
    using Pub_Class;
    using SQLHelper;
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class ClsGy_MatePriceProperty_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Shared buffer of price entries. AddDetail appends to it, AddNew and ModifyByID read it,
        /// and ShowBill replaces its contents. Nothing here clears it after a write, so calling
        /// AddNew twice inserts the same entries twice.
        /// </summary>
        public List<ClsGy_MatePriceProperty_Model> DetailColl = new List<ClsGy_MatePriceProperty_Model>();

        /// <summary>
        /// Passes the item key and report title to the base class. The SQL in this class names
        /// Gy_MatePriceProperty directly instead of reading MvarItemKey.
        /// </summary>
        public ClsGy_MatePriceProperty_Ctl()
        {
            base.MvarItemKey = "Gy_MatePriceProperty";
            base.MvarReportTitle = "采购价格资料设置";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Brien becomes O''Brien. A null value is returned unchanged, and concatenating it then
        /// yields an empty literal ''.
        /// </summary>
        private static string SqlText(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Clears HChecker and HCheckDate on every row with this HItemID and leaves HUsed alone. It
        /// runs outside a transaction and reports failure through sReturn instead of throwing.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                this.oCn.RunProc(" Update Gy_MatePriceProperty set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception exception)
            {
                sReturn = exception.Message;
                return false;
            }
        }

        /// <summary>
        /// Only appends to DetailColl and always returns true. Nothing reaches the database until
        /// AddNew or ModifyByID runs.
        /// </summary>
        public bool AddDetail(ClsGy_MatePriceProperty_Model Model)
        {
            this.DetailColl.Add(Model);
            return true;
        }

        /// <summary>
        /// Inserts one row per queued model, all between BeginTran and Commit. If any insert
        /// throws, RollBack runs and the exception is rethrown to the caller. An empty DetailColl
        /// commits an empty transaction and still returns true.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                this.oCn.BeginTran();
                foreach (ClsGy_MatePriceProperty_Model model in this.DetailColl)
                {
                    // Numbers are written with ToString, text and date strings go in quotes
                    // through SqlText, and HUsed is stored as 1 or 0. HItemID is not in the column
                    // list.
                    this.oCn.RunProc("Insert into Gy_MatePriceProperty  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" +
                        model.HInterID.ToString() + "," +
                        model.HEntryID.ToString() + "," +
                        model.HMaterID.ToString() + "," +
                        model.HRelationID.ToString() + "," +
                        model.HUnitID.ToString() + "," +
                        model.HBeginQty.ToString() + "," +
                        model.HEndQty.ToString() + "," +
                        model.HCurID.ToString() + ",'" +
                        SqlText(model.HType) + "'," +
                        model.HPrice.ToString() + ",'" +
                        SqlText(model.HBeginDate) + "','" +
                        SqlText(model.HEndDate) + "'," +
                        (model.HUsed ? 1 : 0).ToString() + ",'" +
                        SqlText(model.HRemark) + "','" +
                        SqlText(model.HMaker) + "','" +
                        SqlText(model.HMakeDate) + "') ");
                }
                this.oCn.Commit();
                return true;
            }
            catch (Exception exception)
            {
                this.oCn.RollBack();
                throw exception;
            }
        }

        /// <summary>
        /// Sets HPrice to sPrice on every row with the given HItemID, inside a transaction. On
        /// success sReturn gets the success message; on failure it gets the exception text, the
        /// work is rolled back and the method returns false.
        /// </summary>
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                this.oCn.RunProc(" Update Gy_MatePriceProperty set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());
                sReturn = "修改单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception exception)
            {
                sReturn = exception.Message;
                this.oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// Marks every row of the item with HUsed=0 and stamps the current user name and the value
        /// from ClsPub.GetServerDate(-1L) as checker and check date. AbandonCheck clears the
        /// checker and date but does not restore HUsed.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                this.oCn.RunProc(" Update Gy_MatePriceProperty set HUsed=0,HChecker='" + SqlText(ClsPub.CurUserName) +
                    "',HCheckDate='" + ClsPub.GetServerDate(-1L) + "' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception exception)
            {
                sReturn = exception.Message;
                return false;
            }
        }

        /// <summary>
        /// Calls h_p_Gy_GetMatePrice_Sup with the material and supplier ids and reads the 单价 column
        /// of the first returned row. If there is no row, no such column, or any other exception,
        /// it returns 0.0.
        /// </summary>
        public double GetMatePriceBySup(long HMaterID, long HSupID)
        {
            try
            {
                DataSet set = new DataSet();
                set = this.oCn.RunProcReturn("exec  h_p_Gy_GetMatePrice_Sup " + HMaterID.ToString() + "," + HSupID.ToString(), "gy_czygl");
                return ClsPub.isDoule(set.Tables[0].Rows[0]["单价"]);
            }
            catch (Exception)
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Rewrites an item's entries in one transaction: it calls the base DeleteByID, then
        /// inserts each model in DetailColl with the same column layout as AddNew. Any failure
        /// rolls back and rethrows.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                this.oCn.BeginTran();
                // Runs after BeginTran so that it happens before the inserts that re-add the
                // item's entries.
                base.DeleteByID(sItemID); 
                foreach (ClsGy_MatePriceProperty_Model model in this.DetailColl)
                {
                    this.oCn.RunProc("Insert into Gy_MatePriceProperty  (HInterID,HEntryID,HMaterID,HRelationID,HUnitID,HBeginQty,HEndQty,HCurID,HType,HPrice,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) values(" +
                        model.HInterID.ToString() + "," +
                        model.HEntryID.ToString() + "," +
                        model.HMaterID.ToString() + "," +
                        model.HRelationID.ToString() + "," +
                        model.HUnitID.ToString() + "," +
                        model.HBeginQty.ToString() + "," +
                        model.HEndQty.ToString() + "," +
                        model.HCurID.ToString() + ",'" +
                        SqlText(model.HType) + "'," +
                        model.HPrice.ToString() + ",'" +
                        SqlText(model.HBeginDate) + "','" +
                        SqlText(model.HEndDate) + "'," +
                        (model.HUsed ? 1 : 0).ToString() + ",'" +
                        SqlText(model.HRemark) + "','" +
                        SqlText(model.HMaker) + "','" +
                        SqlText(model.HMakeDate) + "') ");
                }
                this.oCn.Commit();
                return true;
            }
            catch (Exception exception)
            {
                this.oCn.RollBack();
                throw exception;
            }
        }

        /// <summary>
        /// Loads all rows with the given HItemID and rebuilds DetailColl from them, so AddDetail
        /// calls made before ShowBill are discarded.
        /// </summary>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet set = new DataSet();
                set = this.oCn.RunProcReturn("Select * from Gy_MatePriceProperty Where HitemID=" + lngBillKey.ToString(), "Gy_MatePriceProperty");
                // Cleared before the loop, so a key with no rows leaves DetailColl empty while the
                // method still returns true.
                this.DetailColl.Clear();
                for (int i = 0; i < set.Tables[0].Rows.Count; i++)
                {
                    ClsGy_MatePriceProperty_Model item = new ClsGy_MatePriceProperty_Model();
                    item.HInterID = ClsPub.isLong(set.Tables[0].Rows[i]["HInterID"].ToString());
                    item.HEntryID = ClsPub.isLong(set.Tables[0].Rows[i]["HEntryID"].ToString());
                    item.HMaterID = ClsPub.isLong(set.Tables[0].Rows[i]["HMaterID"].ToString());
                    item.HRelationID = ClsPub.isLong(set.Tables[0].Rows[i]["HRelationID"].ToString());
                    item.HRemark = set.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    item.HBeginQty = ClsPub.isSingle(set.Tables[0].Rows[i]["HBeginQty"].ToString());
                    item.HEndQty = ClsPub.isSingle(set.Tables[0].Rows[i]["HEndQty"].ToString());
                    item.HUnitID = ClsPub.isLong(set.Tables[0].Rows[i]["HUnitID"].ToString());
                    item.HPrice = ClsPub.isDoule(set.Tables[0].Rows[i]["HPrice"].ToString());
                    item.HCurID = ClsPub.isLong(set.Tables[0].Rows[i]["HCurID"].ToString());
                    item.HType = set.Tables[0].Rows[i]["HType"].ToString();
                    item.HMaker = set.Tables[0].Rows[i]["HMaker"].ToString();
                    // Dates come back as short date strings, the same string form AddNew and
                    // ModifyByID later put inside quoted literals.
                    item.HMakeDate = ClsPub.isDate(set.Tables[0].Rows[i]["HMakeDate"]).ToShortDateString();
                    item.HBeginDate = ClsPub.isDate(set.Tables[0].Rows[i]["HBeginDate"]).ToShortDateString();
                    item.HEndDate = ClsPub.isDate(set.Tables[0].Rows[i]["HEndDate"]).ToShortDateString();
                    item.HChecker = set.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    item.HCheckDate = ClsPub.isDate(set.Tables[0].Rows[i]["HCheckDate"]).ToShortDateString();
                    this.DetailColl.Add(item);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception exception)
            {
                sReturn = exception.Message;
                return false;
            }
        }
    }
}
