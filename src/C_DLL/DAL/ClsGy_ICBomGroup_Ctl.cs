/*
 * Writes nodes of the BOM group tree in Gy_ICBomGroup from the values held in oModel. AddNew and
 * ModifyByID each run inside one transaction on oCn and roll back and rethrow on any failure. Both
 * methods clear the end-of-branch flag on the parent row, because the parent now has a child.
 * ModifyByID also calls h_p_Gy_UpdateNumber with the new and old codes, so HOldNumber must be set
 * before it is called. HavParentCode checks whether a code is already in use and can overwrite
 * oModel.HItemID.
 */
using System;
using System.Linq;
using DBUtility;
using Model;
using SQLHelper;


namespace DAL
{
    public class ClsGy_ICBomGroup_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Holds the code the node had before editing. ModifyByID sends it to h_p_Gy_UpdateNumber
        /// with a '.' appended, so set it before that call.
        /// </summary>
        public string HOldNumber;
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_ICBomGroup_Model oModel = new Model.ClsGy_ICBomGroup_Model();

        public ClsGy_ICBomGroup_Ctl()
        {
            MvarItemKey = "Gy_ICBomGroup";
            MvarReportTitle = "BOM组设置";

            oModel = new ClsGy_ICBomGroup_Model();
        }

        /// <summary>
        /// Doubles every single quote so the text stays inside a SQL string literal, for example
        /// O'Neil becomes O''Neil. A null value becomes an empty string, so null text fields are
        /// stored as ''.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                // The insert and the parent flag update share one transaction, so if the second
                // statement fails the new row is rolled back too. If HParentID matches no row, the
                // update changes nothing.
                oCn.BeginTran();
                //新增
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                    + " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "',"
                    + oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                    + SqlStr(oModel.HRemark) + "')", ref Pub_Class.ClsPub.sExeReturnInfo);
                


                //修改父单据的末级标志
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }

        /// <summary>
        /// Overwrites every editable column of row sItemID and then calls h_p_Gy_UpdateNumber with
        /// the new and old codes, each followed by '.'. For example, new code 02 and old code 01
        /// are passed as '02.' and '01.'. With the dot, '01.' is not a prefix of a code such as
        /// '010'. Finally the parent's HEndflag is cleared. All three statements run in one
        /// transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                //修改
                oCn.RunProc("Update " + MvarItemKey + " set " + " HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel
                                                 + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '"
                                                 + SqlStr(oModel.HRemark) + "'" + " Where HItemID=" + sItemID, ref Pub_Class.ClsPub.sExeReturnInfo);
                //修改下级的编码 

                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);


                //修改父单据的末级标志
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }
        }
        /// <summary>
        /// 判断代码是否重复
        /// </summary>
        public override bool HavParentCode(String sCode, long sItemID)
        {
            try
            {
                System.Data.DataSet Ds;
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // The id of the first matching row is written into oModel.HItemID, which
                // overwrites whatever id the model held before.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);

                return true;

            }
            catch (Exception err)
            {
                throw err;
            }
        }


    }
}
