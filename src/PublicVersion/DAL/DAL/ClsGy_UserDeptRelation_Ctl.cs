/*
 * Maintains Gy_UserDeptRelation rows, each pairing an HDeptID with an HUserID, through the
 * DetailColl list. ShowBill loads the rows for a key into it, and AddNew or ModifyByID insert its
 * contents in one transaction; ModifyByID first runs base.DeleteByID for the key. Checking and
 * unchecking set or clear HChecker and HCheckDate, and the price methods read or set HPrice on the
 * same table. The check, uncheck, show and price-update methods report errors through a false
 * result and sReturn, while AddNew and ModifyByID roll back and rethrow.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;

namespace DAL
{
    public class ClsGy_UserDeptRelation_Ctl : ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();

        /// <summary>
        /// Pairs waiting to be inserted, or the pairs last loaded by ShowBill.
        /// </summary>
        public List<ClsGy_UserDeptRelation_Model> DetailColl = new List<ClsGy_UserDeptRelation_Model>();
        public string HOldNumber;

        public ClsGy_UserDeptRelation_Ctl()
        {
            this.MvarItemKey = "Gy_UserDeptRelation";
            this.MvarReportTitle = "用户部门权限表";

        }

        #region 废弃审核
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {

                // Clears the checker and check date for the key and leaves HStopflag as it is.
                this.oCn.RunProc(" Update Gy_UserDeptRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());

                sReturn = "";
                return true;

            }
            catch (Exception er)
            {
                sReturn = er.Message;
                return false;
            }
        }
        #endregion
        #region 审核
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // The update sets HStopflag to 0 and stamps the current user and server date; it
                // runs before h_p_Gy_UserDeptRelationStopflag, which receives the same key, and a
                // failure in either sets sReturn and returns false.
                this.oCn.RunProc(" Update Gy_UserDeptRelation set HStopflag=0,HChecker='" +
                    (ClsPub.CurUserName == null ? null : ClsPub.CurUserName.Replace("'", "''")) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());

                this.oCn.RunProc(" exec h_p_Gy_UserDeptRelationStopflag   " + lngBillKey.ToString());

                sReturn = "";
                return true;

            }
            catch (Exception er)
            {
                sReturn = er.Message;
                return false;
            }
        }
        #endregion

        #region 新增
        /// <summary>
        /// Inserts one row per element of DetailColl; with an empty list the transaction commits
        /// nothing and the method still returns true.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                this.oCn.BeginTran();

                foreach (ClsGy_UserDeptRelation_Model omodel in DetailColl)
                {
                    // Only HDeptID and HUserID are supplied, so other columns take their table
                    // defaults; HUserID is quoted with its single quotes doubled.
                    string sql = "Insert into Gy_UserDeptRelation  (HDeptID,HUserID) values(" +
                        omodel.HDeptID.ToString() + ",'" +
                        omodel.HUserID.ToString().Replace("'", "''") + "') ";
                    this.oCn.RunProc(sql);
                }
                this.oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                this.oCn.RollBack();
                throw er;
            }
        }
        #endregion

        #region 修改
        public override bool ModifyByID( long sItemID )
        {
            try
            {
                // An empty list returns false before the transaction or the delete starts, so the
                // existing rows for the key are kept.
                if (DetailColl.Count == 0) return false;
                this.oCn.BeginTran();

                base.DeleteByID(sItemID);

                foreach (ClsGy_UserDeptRelation_Model omodel in DetailColl)
                {
                    string sql = "Insert into Gy_UserDeptRelation  (HDeptID,HUserID) values(" +
                        omodel.HDeptID.ToString() + ",'" +
                        omodel.HUserID.ToString().Replace("'", "''") + "') ";
                    this.oCn.RunProc(sql);
                }

               
                this.oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                this.oCn.RollBack();
                throw er;
            }
        }
        #endregion
        #region 显示单据

        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet Ds = new DataSet();

                // Returns true even when no row matches, leaving DetailColl empty; errors return
                // false with the message in sReturn.
                Ds = this.oCn.RunProcReturn("Select * from Gy_UserDeptRelation Where HitemID=" + lngBillKey.ToString(), "Gy_UserDeptRelation");

                //显示单据分录信息
                DetailColl.Clear();
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    ClsGy_UserDeptRelation_Model omodel = new ClsGy_UserDeptRelation_Model();

                    omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HDeptID"]);
                    omodel.HUserID = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HUserID"]);
                    DetailColl.Add(omodel);
                }
                
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                return false;
            }
        }
        #endregion

        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                string sql;
                // Sets HPrice for the given key only, inside its own transaction; sPrice is
                // written using double.ToString().
                sql = " Update Gy_UserDeptRelation set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString();
                this.oCn.RunProc(sql);
                sReturn = "修改单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                this.oCn.RollBack();
                return false;
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="sMaterID">物料ID</param>
        /// <param name="sProcID">工序ID</param>
        public double LoadProcPrice(long sMaterID, long sProcID)
        {
            double CountPrice = 0.000000;
            try
            {
                DataSet Ds = new DataSet();
                // Reads only rows for this material and process with HStopflag=0, a non-empty
                // HChecker, and HEndDate on or after today (style 120 gives yyyy-mm-dd).
                Ds = this.oCn.RunProcReturn("Select * from Gy_UserDeptRelation Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString(), "Gy_UserDeptRelation");
                if (Ds == null)
                {
                    return 0;
                }
                // Each row overwrites CountPrice, so the result is the HPrice of the last row
                // returned: with rows priced 1.5 and then 2.0 the method returns 2.0, and with no
                // rows it returns 0.
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    CountPrice = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HPrice"]);
                }

                return CountPrice;
            }
            catch (Exception)
            {
                // Any error yields 0, the same value as when no matching price exists.
                return 0;
            }
        }
    }
}
