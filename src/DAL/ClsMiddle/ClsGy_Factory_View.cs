/*
 * Four classes map master-data tables to models. Three view classes (for Gy_Factory, Gy_UnitGroup
 * and Gy_SupStatus) look up one record by HItemID or HNumber. On a hit they pass the result to
 * GetInfo, which copies row 0 into a fresh omodel, and on no rows they return false. Their SQLName
 * lists the rows with HStopflag=0, ordered by HItemID, with display aliases. The fourth class
 * writes Gy_RoutingGroup records inside transactions on its own ClsCN. Every query passes the
 * shared static ClsPub.sExeReturnInfo by ref.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;


namespace DAL
{
    /// <summary>
    ///客户类别 汽车厂家设置
    ///</summary>

    public class ClsGy_Factory_View : ClsGy_Base_View
    {
        //类别实体类
        public ClsGy_Factory_Model omodel = new ClsGy_Factory_Model();
        /// <summary>
        /// Each instance holds its own ClsCN, and every lookup in this class runs through it.
        /// </summary>
        private ClsCN oCn = new ClsCN();

        public ClsGy_Factory_View()
        {
            MvarReportTitle = "车辆厂家设置";
            MvarItemKey = "Gy_Factory";
            // The list query skips rows with HStopflag set and renames the columns for display.
            SQLName = "Select HItemID,HNumber 车名代码,HName 车名 from Gy_Factory where HStopflag=0 Order by HItemID ";
        }

        /// <summary>
        /// Dispose only calls GC.SuppressFinalize and closes nothing itself.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #region "实现其他的方法"

        /// <summary>
        /// 根据ID得到实体类
        /// </summary>
        /// <returns>成功否</returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The numeric id is placed inside quotes; for example, 42 becomes HItemID='42'.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // With no matching row, false is returned and omodel keeps the record from the
                // previous successful lookup.
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 根据编码得到实体类
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns>成功否</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is treated as empty, and single quotes are doubled; for example,
                // ab'c becomes HNumber='ab''c'.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 将数据集的数据放到实体类中
        /// </summary>
        /// <param name="DS">数据集</param>
        /// <returns>成功否</returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                //根据需要将数据集的数据填入类中 示例如下
                omodel = new ClsGy_Factory_Model();
                // This class uses Convert.ToInt64 and direct casts, so a DBNull in HItemID,
                // HParentID or HLevel throws InvalidCastException instead of producing a value.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                // The direct cast requires the column value to come back as a bool; DBNull or any
                // other type throws.
                omodel.HEndFlag = (bool)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }




    /// <summary>
    ///单位 计量单位组设置
    ///</summary>

    public class ClsGy_UnitGroup_View : ClsGy_Base_View
    {
        //类别实体类
        public ClsGy_UnitGroup_Model omodel = new ClsGy_UnitGroup_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_UnitGroup_View()
        {
            MvarReportTitle = "计量单位组设置";
            MvarItemKey = "Gy_UnitGroup";
            SQLName = "Select HItemID,HNumber 计量单位组代码,HName 计量单位组 from Gy_UnitGroup where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #region "实现其他的方法"

        /// <summary>
        /// 根据ID得到实体类
        /// </summary>
        /// <param name="sItemID">ID</param>
        /// <returns>成功否</returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The lookup works like the factory class: the id is quoted, no rows returns
                // false, and a match goes to GetInfo.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// 根据编码得到实体类
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns>成功否</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number is escaped the same way, with null treated as empty and single quotes
                // doubled.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 将数据集的数据放到实体类中
        /// </summary>
        /// <param name="Ds">数据集</param>
        /// <returns>成功否</returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                //根据需要将数据集的数据填入类中 示例如下
                omodel = new ClsGy_UnitGroup_Model();
                // Unlike the factory class, every column here goes through the ClsPub helpers
                // instead of Convert or casts.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }



    /// <summary>
    ///供应商等级设置
    ///</summary>

    public class ClsGy_SupStatus_View : ClsGy_Base_View
    {
        //类别实体类
        public ClsGy_SupStatus_Model omodel = new ClsGy_SupStatus_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_SupStatus_View()
        {
            MvarReportTitle = "供应商等级设置";
            MvarItemKey = "Gy_SupStatus";
            SQLName = "Select HItemID,HNumber 供应商等级代码,HName 供应商等级 from Gy_SupStatus where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #region "实现其他的方法"

        /// <summary>
        /// 根据ID得到实体类
        /// </summary>
        /// <param name="sItemID">ID</param>
        /// <returns>成功否</returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // The id is quoted as in the other views; an empty result returns false and leaves
                // omodel untouched.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// 根据编码得到实体类
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns>成功否</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Quotes in the number are doubled before it is embedded, and a null number
                // searches for an empty HNumber.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 将数据集的数据放到实体类中
        /// </summary>
        /// <param name="Ds">数据集</param>
        /// <returns>成功否</returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is made on each call, and only row 0 of the data set is read.
                omodel = new ClsGy_SupStatus_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }



    /// <summary>
    /// 工艺路线大类设置
    ///</summary>

    public class ClsGy_RoutingGroup_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Holds the record's number before editing. ModifyByID passes it to h_p_Gy_UpdateNumber,
        /// so the caller must set it before calling ModifyByID.
        /// </summary>
        public string HOldNumber;
        //类别实体类
        public ClsGy_RoutingGroup_Model oModel = new ClsGy_RoutingGroup_Model();
            private ClsCN oCn = new ClsCN();

        public ClsGy_RoutingGroup_Ctl()
        {
            MvarItemKey = "Gy_RoutingGroup";
            MvarReportTitle = "工艺路线大类设置";
            // oModel is assigned again here even though the field initializer already created one.
            oModel = new ClsGy_RoutingGroup_Model();
        }

        #region "实现其他的方法"

        /// <summary>
        ///  增加记录
        /// </summary>
        /// <returns>成功否</returns>
        public override bool AddNew()
        {
            // The insert and the parent update run in one transaction, so both take effect or
            // neither does.
            try
            {
                oCn.BeginTran(); //事务开始
                //第一步：将类的内容插入到数据表里 也就是增加记录
                oCn.RunProc("Insert into " + MvarItemKey +
                "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"
                 + (oModel.HNumber ?? "").Replace("'", "''") + "','"
                 + (oModel.HName ?? "").Replace("'", "''") + "','"
                 + (oModel.HHelpCode ?? "").Replace("'", "''") + "','"
                 + (oModel.HShortNumber ?? "").Replace("'", "''") + "',"
                 + oModel.HParentID.ToString() + ","
                 + oModel.HLevel.ToString() + ","
                 + (oModel.HEndFlag ? 1 : 0) + ","
                 + (oModel.HStopflag ? 1 : 0) + ",'"
                 + (oModel.HRemark ?? "").Replace("'", "''") + "')", ref ClsPub.sExeReturnInfo);

                // Clears HEndflag on the row whose HItemID equals the new record's HParentID. If
                // no row has that id, the update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();//提交事务

                return true;
            }
            catch (Exception e)
            {
                // Any failure rolls back the insert as well as the parent update before the
                // exception is rethrown.
                oCn.RollBack();
                throw e;
            }
        }


        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="sItemID">ID编码</param>
        /// <returns>成功否</returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                // The field update, the number call and the parent flag update share one
                // transaction.
                oCn.BeginTran();//事务开始
                //第一步：将类的内容更新到数据表里 也就是修改记录
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + (oModel.HNumber ?? "").Replace("'", "''") +
                 "',HName='" + (oModel.HName ?? "").Replace("'", "''") +
                 "',HShortNumber='" + (oModel.HShortNumber ?? "").Replace("'", "''") +
                 "',HHelpCode='" + (oModel.HHelpCode ?? "").Replace("'", "''") +
                 "',HLevel=" + oModel.HLevel +
                 ",HParentID=" + oModel.HParentID +
                 ",HEndflag=" + (oModel.HEndFlag ? 1 : 0) +
                 ",HStopflag=" + (oModel.HStopflag ? 1 : 0) +
                 ",HRemark= '" + (oModel.HRemark ?? "").Replace("'", "''") + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // The table name, the new number and the old number are passed, each number with a
                // '.' appended; for example, new 01 and old 02 are sent as '01.' and '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','"
                   + (oModel.HNumber ?? "").Replace("'", "''") + ".','" + (HOldNumber ?? "").Replace("'", "''") + ".'", ref ClsPub.sExeReturnInfo);

                // Repeats AddNew's step of clearing HEndflag on the row named by HParentID, which
                // may be a different row after the edit.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();//提交事务
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }


        /// <summary>
        /// Looks for a row with HStopflag=0 whose HNumber equals sCode and whose HItemID is not
        /// sItemID. For example, with sCode 01 and sItemID 5, a row with id 3 and number 01 sets
        /// oModel.HItemID to 3 and returns true.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet DS = oCn.RunProcReturn("Select * from " +
                    MvarItemKey + " Where HStopflag=0 and HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                // On a match this overwrites oModel.HItemID, so a model being edited loses its own
                // id unless the caller restores it.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
}
