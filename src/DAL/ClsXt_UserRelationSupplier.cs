/*
 * Maintains rows of the Xt_UserRelationSupplier table, each linking a user and a supplier to a
 * material, procedure, department, price and validity dates, and looks up a current price from
 * them. Rows are staged in DetailColl: ShowBill fills it from the database, and AddNew and
 * ModifyByID write every item back as a new row inside a transaction. CheckBill and AbandonCheck
 * set or clear the checker fields on one row. LoadProcPrice reads only rows that are checked, not
 * stopped and not yet past their end date. Values are concatenated into SQL text, and strings go
 * through SqlText first.
 */
using System;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
using System.Collections.Generic;

namespace DAL
{
    public class ClsXt_UserRelationSupplier_Ctl : DBUtility.ClsGy_Base_Ctl
    {

        public string HOldNumber;
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// 用户明细
        /// </summary>
        public List<Model.ClsXt_UserRelationSupplier_Model> DetailColl = new List<Model.ClsXt_UserRelationSupplier_Model>();


        public ClsXt_UserRelationSupplier_Ctl()
        {
            // MvarItemKey is the table name that ShowBill reads through the inherited field.
            MvarItemKey = "Xt_UserRelationSupplier";
            MvarReportTitle = "金蝶用户供应商";
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' literal; for example, it's
        /// becomes it''s. Null stays null, and concatenating null gives an empty string, so the
        /// literal ends up as ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Clears the checker and check date on the row whose HItemID matches. Errors are reported
        /// through sReturn and a false result and are never thrown.
        /// </summary>
        public bool AbandonCheck(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update Xt_UserRelationSupplier set HChecker='',HCheckDate=null " +
                      "Where HItemID=" + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception Ex)
            {
                sReturn = Ex.Message;
                return false;
            }
        }

        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Sets HStopflag back to 0 and records the current user and server date as
                // checker, then runs the stored procedure with the same key. This is the only
                // method here that gives a row a non-empty checker, which LoadProcPrice requires.
                oCn.RunProc(" Update Xt_UserRelationSupplier set HStopflag=0,HChecker='" + SqlText(Pub_Class.ClsPub.CurUserName) + "',HCheckDate='" + Pub_Class.ClsPub.GetServerDate(-1) +
                   "' Where HItemID=" + lngBillKey);

                oCn.RunProc(" exec h_p_Xt_UserRelationSupplierStopflag   " + lngBillKey);
                sReturn = "";
                return true;
            }
            catch (Exception Ex)
            {
                sReturn = Ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 保存单据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Runs one insert per item, so an empty DetailColl writes nothing and still
                // returns true. Dates are written with ToShortDateString, which follows the
                // current culture, and booleans become 0 or 1. HChecker and HCheckDate are not
                // among the inserted columns.
                foreach (var item in DetailColl)
                {
                    oCn.RunProc("Insert into Xt_UserRelationSupplier " +
                                " (HMaterID,HProcID,HBeginDate,HEndDate,HCostFlag,HDeptID,HPrice,HStopflag,HRemark," +
                                "HMaker,HMakeDate,HUserID,HSupID) values(" +
                                item.HMaterID + "," + item.HProcID + ",'" +
                                item.HBeginDate.ToShortDateString() + "','" + item.HEndDate.ToShortDateString() +
                                "'," + Convert.ToInt32(item.HCostFlag) + "," + item.HDeptID +
                                "," + item.HPrice + "," + Convert.ToInt32(item.HStopflag) + ",'" + SqlText(item.HRemark) + "','" +
                                SqlText(item.HMaker) + "','" + SqlText(item.HMakeDate) + "'," + item.HUserID + ","
                                + item.HSupID + ") ");
                }

                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                // On any failure, all inserts of this call are rolled back and the exception is
                // rethrown, unlike the check methods, which return false.
                oCn.RollBack();
                throw Ex;
            }
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                // Returns false before opening a transaction when there is nothing to insert, so
                // the existing row is not deleted in that case.
                if (DetailColl.Count == 0) return false;
                oCn.BeginTran();
                // Modification is delete and reinsert: the row for sItemID is removed through the
                // base class, then every staged item is inserted as a new row before Commit.
                base.DeleteByID(sItemID);

                foreach (var item in DetailColl)
                {
                    oCn.RunProc("Insert into Xt_UserRelationSupplier " +
                                " (HMaterID,HProcID,HBeginDate,HEndDate,HCostFlag,HDeptID,HPrice,HStopflag,HRemark," +
                                "HMaker,HMakeDate,HUserID,HSupID) values(" +
                                item.HMaterID + "," + item.HProcID + ",'" +
                                item.HBeginDate.ToShortDateString() + "','" + item.HEndDate.ToShortDateString() +
                                "'," + Convert.ToInt32(item.HCostFlag) + "," + item.HDeptID +
                                "," + item.HPrice + "," + Convert.ToInt32(item.HStopflag) + ",'" + SqlText(item.HRemark) + "','" +
                                SqlText(item.HMaker) + "','" + SqlText(item.HMakeDate) + "'," + item.HUserID + ","
                                + item.HSupID + ") ");
                }

                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                oCn.RollBack();
                throw Ex;
            }
        }



        /// <summary>
        /// A key with no matching row still returns true with an empty DetailColl. HCostFlag and
        /// HStopflag are cast directly to bool, so a NULL there throws and the method returns false
        /// with the message. HItemID is not copied into the models.
        /// </summary>
        public bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet RsTemp = new DataSet();
                RsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HitemID=" + lngBillKey, MvarItemKey);
                DetailColl.Clear();

                for (int i = 0; i < RsTemp.Tables[0].Rows.Count; i++)
                {
                    Model.ClsXt_UserRelationSupplier_Model oDetail = new Model.ClsXt_UserRelationSupplier_Model();

                    oDetail.HMaterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HMaterID"]);
                    oDetail.HProcID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HProcID"]);
                    oDetail.HDeptID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HDeptID"]);
                    oDetail.HCostFlag = (bool)RsTemp.Tables[0].Rows[i]["HCostFlag"];
                    oDetail.HStopflag = (bool)RsTemp.Tables[0].Rows[i]["HStopflag"];
                    oDetail.HBeginDate = Pub_Class.ClsPub.isDate(RsTemp.Tables[0].Rows[i]["HBeginDate"]);
                    oDetail.HEndDate = Pub_Class.ClsPub.isDate(RsTemp.Tables[0].Rows[i]["HEndDate"]);
                    oDetail.HRemark = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HRemark"]);
                    oDetail.HPrice = Pub_Class.ClsPub.isDoule(RsTemp.Tables[0].Rows[i]["HPrice"]);

                    oDetail.HMaker = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HMaker"]);
                    oDetail.HMakeDate = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HMakeDate"]);
                    oDetail.HChecker = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HChecker"]);
                    oDetail.HCheckDate = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HCheckDate"]);
                    oDetail.HUserID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HUserID"]);
                    oDetail.HSupID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HSupID"]);
                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Ex)
            {
                sReturn = Ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Sets HPrice only on the one row whose HItemID equals lngBillKey, inside a transaction.
        /// Errors roll back and return false.
        /// </summary>
        public bool BatchModifyBill(Int64 lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc(" Update Xt_UserRelationSupplier set HPrice=" + sPrice + "  " +
                      "Where HItemID=" + lngBillKey);

                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                sReturn = Ex.Message;
                oCn.RollBack();
                return false;
            }
        }


        /// <summary>
        /// Returns the price of a row that matches the material and procedure, has HStopflag=0, a
        /// non-empty checker and an end date of today or later; style 120 formats today as
        /// yyyy-mm-dd. HChecker&lt;&gt;'' also excludes NULL checkers, because a comparison with
        /// NULL is not true in SQL. When several rows match, the loop keeps the last one returned,
        /// and no ORDER BY decides which that is. No match, or any error, gives 0.
        /// </summary>
        public double LoadProcPrice(Int64 sMaterID, Int64 sProcID)
        {
            double Price = 0;
            try
            {
                DataSet RsTemp = new DataSet();
                RsTemp = oCn.RunProcReturn("Select * from Xt_UserRelationSupplier Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120) " +
                    " and HChecker<>'' " +
                    " and HMaterID=" + sMaterID + " and HProcID=" + sProcID, "Xt_UserRelationSupplier");
                if (RsTemp == null)
                {
                    return 0;
                }
                for (int i = 0; i < RsTemp.Tables[0].Rows.Count; i++)
                {
                    Price = Pub_Class.ClsPub.isDoule(RsTemp.Tables[0].Rows[i]["HPrice"]);
                }
                return Price;
            }
            catch (Exception )
            {
                return 0;
            }
        }

    }
}
