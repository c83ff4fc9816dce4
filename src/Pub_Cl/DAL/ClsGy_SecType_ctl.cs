/*
 * Writes rows of the Gy_SecType table from the values the caller has put in oModel. AddNew and
 * ModifyByID each open a transaction on the class's own connection, run their statements, then
 * commit; if any statement fails they roll back and rethrow. Both end by setting HEndflag=0 on the
 * row whose HItemID equals oModel.HParentID, marking that row as no longer an end node. ModifyByID
 * also needs HOldNumber set beforehand. HavParentCode looks for another active row with a given
 * number and writes its ID back into oModel.
 */
using System;
using System .Data ;
using Pub_Class;

namespace DAL
{
    public class ClsGy_SecType_Ctl:DBUtility.ClsGy_Base_Ctl 
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_SecType_Model oModel = new Model.ClsGy_SecType_Model();
        /// <summary>
        /// Holds the number the row had before editing; ModifyByID passes it to
        /// h_p_Gy_UpdateNumber, and if it is null only '.' is sent.
        /// </summary>
        public string HOldNumber;
        public ClsGy_SecType_Ctl()
        {
            MvarItemKey = "Gy_SecType";
            MvarReportTitle = "服务类型设置";
            oModel =new Model.ClsGy_SecType_Model();
        }
        public override bool AddNew ()
        {
            try
            {
                this.oCn.BeginTran();
                // String fields are null-coalesced and quote-doubled, numbers go in through
                // ToString, and each flag is written as 1 or 0, e.g. HEndFlag true gives 1.
                this.oCn.RunProc(@"Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" +
                 (oModel.HNumber ?? "").Replace("'", "''") + "','" +
                 (oModel.HName ?? "").Replace("'", "''") + "','" +
                 (oModel.HHelpCode ?? "").Replace("'", "''") + "','" +
                 (oModel.HShortNumber ?? "").Replace("'", "''") + "'," +
                 oModel.HParentID.ToString() + "," +
                 oModel.HLevel.ToString() + "," +
                 Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                 Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" +
                 (oModel.HRemark ?? "").Replace("'", "''") + "')", ref ClsPub.sExeReturnInfo);

                //计算上级编码 
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                // The commit covers both the insert and the parent flag update, so neither is kept
                // unless both succeed.
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Undoes any statements of this transaction that already ran before the exception
                // is passed on.
                this.oCn.RollBack();
                throw e; 
            }
        }

        /// <summary>
        /// The row updated is chosen only by sItemID, not by oModel.HItemID. The
        /// h_p_Gy_UpdateNumber call gets the table key and the new and old numbers, each with a dot
        /// appended, e.g. old 01 and new 02 are sent as '01.' and '02.'.
        /// </summary>
        public override  bool  ModifyByID (long sItemID)
        {
            try
            {
                this.oCn.BeginTran();
                this.oCn.RunProc("Update " + MvarItemKey + " set  " +
                             " HNumber='" +(oModel.HNumber ?? "").Replace("'", "''") + "'" +
                            " ,HName='" +(oModel.HName ?? "").Replace("'", "''") + "'"  +
                            " ,HShortNumber='" +(oModel.HShortNumber ?? "").Replace("'", "''") + "'" +
                            " ,HHelpCode='" +(oModel.HHelpCode ?? "").Replace("'", "''") + "'" +
                            " ,HLevel=" +oModel.HLevel.ToString() +
                            " ,HParentID=" +oModel.HParentID.ToString() +
                            " ,HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0)+
                            " ,HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                            " ,HRemark= '" +(oModel.HRemark ?? "").Replace("'", "''") + "'"+
                            " Where HItemID=" +sItemID, ref ClsPub.sExeReturnInfo);

                //修改代码
                this.oCn.RunProc(@"exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + (oModel.HNumber ?? "").Replace("'", "''") + ".','" + (this.HOldNumber ?? "").Replace("'", "''") + ".'"
                          , ref ClsPub.sExeReturnInfo);

                //计算上级编码 
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                // The row update, the procedure call and the parent flag update are committed
                // together.
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                this.oCn.RollBack();
                throw e; 
            }
        }
        /// <summary>
        /// Returns true when some row other than sItemID has number sCode and HStopflag=0. In that
        /// case oModel.HItemID is overwritten with that row's ID, so oModel no longer holds the ID
        /// it had before.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>" + sItemID, MvarItemKey ,ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID  =Convert .ToInt64 ( Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
   }
}
