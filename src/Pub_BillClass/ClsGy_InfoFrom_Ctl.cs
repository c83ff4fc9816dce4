/*
 * Saves and looks up records of the 情报来源 tree table, whose name comes from MvarItemKey, using the
 * values a caller puts into oModel. AddNew and ModifyByID each write the record and then set
 * HEndflag to 0 on the row whose HItemID equals oModel.HParentID, all inside one transaction on
 * oCn. On any error they roll back and rethrow. ModifyByID also needs HOldNumber set to the number
 * the record had before editing, because it passes both the old and the new number to
 * h_p_Gy_UpdateNumber. HavParentCode checks whether an active record with a given number exists
 * and copies its HItemID into oModel.
 */
using System;
using System.Data;

using Pub_Class;
using SQLHelper;
using DBUtility;
using Pub_Control;
using Model;


namespace DAL
{
    /// <summary>
    /// 情报来源设置
    /// </summary>
    public class ClsGy_InfoFrom_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection shared by every method here; it is cast to ClsSqlHelper for each statement
        /// and for BeginTran, Commit and RollBack.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_InfoFrom_Model oModel = new ClsGy_InfoFrom_Model();
        /// <summary>
        /// Must hold the pre-edit number before ModifyByID runs, since that value is sent to the
        /// renumbering procedure with a '.' appended.
        /// </summary>
        public string HOldNumber;//编辑时作保存用

        public ClsGy_InfoFrom_Ctl()
        {
            // Used as the table name in every SQL string below, so changing it redirects all reads
            // and writes.
            MvarItemKey = "Gy_InfoFrom";
            MvarReportTitle = "情报来源设置";
            oModel = new ClsGy_InfoFrom_Model();
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// a'b becomes a''b; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Inserts one row from oModel, with the two booleans written as 1 or 0. It then clears the
        /// end-level flag of the parent row, because that row now has a child.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                //添加记录
                ((ClsSqlHelper)oCn).RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
                        " Values('"+ SqlText(oModel.HNumber) +"','"+ SqlText(oModel.HName) +
                        "','"+ SqlText(oModel.HHelpCode) +"','"+ SqlText(oModel.HShortNumber) +"',"+ oModel.HParentID.ToString() +","+ oModel.HLevel.ToString() +
                        ","+ Convert.ToString(oModel.HEndFlag ? 1 : 0) +","+ Convert.ToString(oModel.HStopflag ? 1 : 0) +",'"+ SqlText(oModel.HRemark) +"')",ref ClsPub.sExeReturnInfo);
                //修改父类节点的末级标识
                ((ClsSqlHelper)oCn).RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                
                ((ClsSqlHelper)oCn).Commit();

                
                return true;
            }
            catch (Exception ex)
            {
                ((ClsSqlHelper)oCn).RollBack();
                throw (ex);
            }

        }
        /// <summary>
        /// The update, the renumbering call and the parent-flag update all run in one transaction,
        /// so a failure in any step rolls back all three.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                //修改记录
                ((ClsSqlHelper)oCn).RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "'," +
                                             "HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + "," +
                                             "HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) +"' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                
                //修改编号
                ((ClsSqlHelper)oCn).RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                //修改父类节点的末级标识
                ((ClsSqlHelper)oCn).RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                ((ClsSqlHelper)oCn).RollBack();
                throw (ex);
            }
        }


        /// <summary>
        /// Returns true when a record other than sItemID has number sCode and HStopflag 0.
        /// Excluding sItemID keeps a record from matching itself while it is being edited.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet MyDataSet = new DataSet();

                MyDataSet = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (MyDataSet.Tables[0].Rows.Count == 0)
                    return false;

                // Side effect: oModel.HItemID is overwritten with the first match's ID, so callers
                // read the found record from the model.
                oModel.HItemID = (Convert.ToInt64(MyDataSet.Tables[0].Rows[0]["HItemID"]));

                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }

        }
    }
}
