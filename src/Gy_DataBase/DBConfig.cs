/*
 * Data access for several base-data tables, reached through two kinds of class. The view classes
 * build a SELECT on the table named by MvarItemKey, run it through their own ClsCN, and copy the
 * first returned row into the public omodel field, which callers read after a true result. The
 * control classes work the other way: the caller fills oModel (and HOldNumber before an edit),
 * then AddNew or ModifyByID builds INSERT or UPDATE text with Esc applied to every text value.
 * Each write runs inside a transaction, also clears HEndflag on the parent row, and is committed
 * or rolled back as a unit. HavParentCode checks whether another active row already uses a given
 * number.
 */
using System;
using System.Windows.Forms;
using System.Data; 
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// SQL 文本处理
    /// </summary>
    internal static partial class ClsSqlText
    {
        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        /// <param name="sValue"></param>
        /// <returns></returns>
        public static string Esc(string sValue)
        {
            // Doubles every single quote so the value stays inside one quoted SQL literal, e.g.
            // a'b becomes a''b. A null input comes back as null, and string concatenation then
            // turns it into nothing, so the SQL gets ''.
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }
    }

    /// <summary>
    /// 工序设置视图类
    /// </summary>
    public class ClsGy_Process_View : ClsGy_Base_View
    {
        /// <summary>
        /// Each view object holds its own ClsCN, and every lookup in this class goes through it.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Replaced by GetInfo on each successful lookup. When a lookup finds no row, the earlier
        /// values are left in place.
        /// </summary>
        public ClsGy_Process_Model omodel = new ClsGy_Process_Model();
        public ClsGy_Process_View()
        {
            // The constructor sets the report title, and MvarItemKey, which serves both as the
            // table name in every query and as the DataSet table name. SQLName lists only rows
            // with HStopflag=0, ordered by HItemID.
            MvarReportTitle = "工序设置";
            MvarItemKey = "Gy_Process";
            SQLName = "Select HItemID,HNumber 工序代码,HName 工序 from Gy_Process where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            // This only suppresses finalization. It does not release oCn or anything else itself.
            GC.SuppressFinalize(this);  //将对象从 Finalization 线程中清除.
        }

        /// <summary>
        /// 根据内码取工序信息
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS;
                // The ID comes from a long, so it cannot carry a quote and goes into the literal
                // without Esc.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // An empty result returns false before GetInfo runs, so omodel keeps whatever it
                // held before.
                if (DS.Tables[0].Rows.Count == 0) return false;
                // GetInfo reads only row 0. If several rows match, the rest are ignored.
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                // The exception is passed on to the caller unchanged in type. Nothing is handled
                // here.
                throw ee;
            }
        }

        /// <summary>
        /// 根据编码取工序信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS;
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// 根据名称取工序信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByName(string sNumber)
        {
            try
            {
                DataSet DS;
                // Despite its name, the parameter holds the process name and is matched against
                // HName.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// 取工序信息
        /// </summary>
        /// <param name="DS"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A new model is built first, so a column that fails partway never leaves values
                // mixed from two rows.
                omodel = new ClsGy_Process_Model();
                // Convert.ToInt64 throws on DBNull, so HItemID must be non-null. The other numeric
                // columns go through ClsPub helpers instead.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // DBNull.ToString() gives an empty string, so null text columns become "" after
                // Trim. Every column named in this method must exist in the result, or the row
                // indexer throws.
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel.HParentID = ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(DS.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = DS.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                omodel.HSNo = ClsPub.isLong(DS.Tables[0].Rows[0]["HSNo"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HTypeFlow = ClsPub.isBool(DS.Tables[0].Rows[0]["HTypeFlow"]);
                omodel.HTypeCount = ClsPub.isBool(DS.Tables[0].Rows[0]["HTypeCount"]);
                omodel.HProcessID_K3 = ClsPub.isLong(DS.Tables[0].Rows[0]["HProcessID_K3"]);
                omodel.HBillSubType = DS.Tables[0].Rows[0]["HBillSubType"].ToString().Trim();
                omodel.HAutoTrunFlag = ClsPub.isBool(DS.Tables[0].Rows[0]["HAutoTrunFlag"]);
                
                // The two price columns go through ClsPub.isDoule, and HProcMulID goes through
                // isLong.
                omodel.HFixPrice = ClsPub.isDoule(DS.Tables[0].Rows[0]["HFixPrice"]);
                omodel.HOverFixPrice = ClsPub.isDoule(DS.Tables[0].Rows[0]["HOverFixPrice"]);
                omodel.HProcMulID = ClsPub.isLong(DS.Tables[0].Rows[0]["HProcMulID"]);
                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// 根据部门取工序信息
        /// </summary>
        /// <param name="HDeptID"></param>
        /// <returns></returns>
        public bool GetInfoByDept(long HDeptID)
        {
            try
            {
                DataSet DS;
                // With TOP 1 and ORDER BY NEWID(), SQL Server returns one row chosen at random
                // among the department's processes. Repeated calls can therefore fill omodel with
                // different processes. Disabled rows are not filtered out here.
                DS = oCn.RunProcReturn("Select top 1 * from " + MvarItemKey + " Where HDeptID=" + HDeptID.ToString() + " order by newid() ", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // A department with no process rows returns false and leaves omodel untouched.
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }



    }

    
    /// <summary>
    /// 证件类别
    /// </summary>
    public class ClsGy_PaperSort_View : ClsGy_Base_View
    {
        /// <summary>
        /// Same lookup pattern as the process view, for the paper sort table, with its own
        /// connection and model.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsGy_PaperSort_Model omodel = new ClsGy_PaperSort_Model();
        public ClsGy_PaperSort_View()
        {
            MvarReportTitle = "证件类别设置";
            MvarItemKey = "Gy_PaperSort";
            // Only rows with HStopflag=0 appear in this list query. The ID and number lookups
            // below do not filter on that flag.
            SQLName = "Select HItemID,HNumber 证件类别代码,HName 证件类别 from Gy_PaperSort where HStopflag=0 Order by HItemID ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);  //将对象从 Finalization 线程中清除.
        }
        #region 取HItemID信息
        /// <summary>
        /// 根据内码取信息
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS;
                // As in the process view, the ID is placed inside quotes without escaping because
                // it comes from a long.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// 根据编码取信息
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS;
                // The number is escaped before it is embedded, so quotes in user input stay part
                // of the literal.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + ClsSqlText.Esc(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        #endregion

        #region 取信息
        /// <summary>
        /// 取信息
        /// </summary>
        /// <param name="Ds"></param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Unlike the process view, every column here goes through ClsPub helpers,
                // including HItemID, and only the ten listed columns are read.
                omodel = new ClsGy_PaperSort_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);	//1.内码
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);//2.编码
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);//3.名称
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);//8.短码
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);//9.父节点内码
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);//10.级别
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);//13.末级
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);//15.是否暂停
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);//16.备注
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);//助记码
                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        #endregion
    }

    #region 修改职务设置
    /// <summary>
    /// 修改职务设置
    /// </summary>
    public class ClsGy_Duty_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// A private connection per control object. Its transaction methods are called in the order
        /// BeginTran, RunProc, then Commit or RollBack.
        /// </summary>
        private ClsCN oCn = new ClsCN(); 
        /// <summary>
        /// The caller must fill this model before calling AddNew or ModifyByID. HavParentCode also
        /// overwrites its HItemID.
        /// </summary>
        public ClsGy_Duty_Model oModel = new ClsGy_Duty_Model();
        /// <summary>
        /// The item's number before editing. ModifyByID passes it to h_p_Gy_UpdateNumber, so set it
        /// before that call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Duty_Ctl()
        {
            MvarItemKey = "Gy_Duty";
            MvarReportTitle = "职务设置";
            oModel = new ClsGy_Duty_Model();
        }
        #region 插入信息
        public override bool AddNew()
        {
            try
            {
                //开始事务
                oCn.BeginTran();


                // HItemID is not in the column list, so its value comes from the database side.
                // Booleans are written as 1 or 0, and numeric fields go in unquoted. HUserGroupID
                // is stored only by this duty table.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HUserGroupID,HLevel,HEndFlag,HStopflag,HRemark)  " + "Values('" + ClsSqlText.Esc(oModel.HNumber) + "'," +
                    "'" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HUserGroupID.ToString() + "," +
                   oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Esc(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                //将父节点的末级标志设为0
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);

                // The commit is reached only after both the insert and the parent-flag update have
                // returned, so both are saved together.
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                //回滚事务   
                oCn.RollBack();
                // Any exception from either statement triggers a rollback before it is rethrown,
                // so the caller must still catch it.
                throw ee;
            }
        }
        #endregion

        #region 修改
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                //开始事务
                oCn.BeginTran();
                // Overwrites every editable column of row sItemID with oModel's values. A field
                // left unset on oModel is written as its default.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Esc(oModel.HNumber) + "',HName='" + ClsSqlText.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HUserGroupID=" + oModel.HUserGroupID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Esc(oModel.HRemark) + "' " + " Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);

                // Passes the table name, the new number and the old number, each with a '.'
                // appended. For example, HNumber 0102 and HOldNumber 0101 become '0102.' and
                // '0101.'. A null HOldNumber becomes just '.'. This runs after the row update and
                // before the parent flag, all inside the same transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Marks the current parent as non-leaf. If HParentID is 0, the update matches only
                // a row whose HItemID is 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                // All three statements become visible together here.
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                //回滚事务   
                oCn.RollBack();
                throw ee;
            }
        }

        #endregion

        #region 判断 该编码的模块是否存在，如存在则返回该编码对应的HItemID[判断大小写]
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet DS;

                // Looks for an active row with the same number, excluding sItemID itself. For
                // example, when row 5 is edited and keeps number 01, row 5 is skipped. Another
                // active row numbered 01 makes this return true.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                // The matching row's ID is written into oModel.HItemID, replacing the ID of the
                // item being edited. Callers that go on to save should account for this.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        #endregion

    }
    #endregion

    #region 修改货币设置
    /// <summary>
    /// 修改币别设置
    /// </summary>
    public class ClsGy_Currency_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Currency control, following the duty control's pattern with an extra scale and exchange
        /// rate.
        /// </summary>
        private ClsCN oCn = new ClsCN(); 
        public ClsGy_Currency_Model oModel = new ClsGy_Currency_Model();
        /// <summary>
        /// Old currency number, passed to the renumber procedure by ModifyByID.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Currency_Ctl()
        {
            MvarItemKey = "Gy_Currency";
            MvarReportTitle = "货币设置";
            oModel = new ClsGy_Currency_Model();
        }

        #region 插入信息
        public override bool AddNew()
        {
            try
            {
                //开始事务
                oCn.BeginTran();


                // HScale and HExchangeRate are appended with ToString as unquoted numeric literals
                // after the remark. HUserGroupID is not part of this table's insert.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HScale,HExchangeRate)  " + "Values('" + ClsSqlText.Esc(oModel.HNumber) + "'," +
                    "'" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," +
                   oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Esc(oModel.HRemark) + "'," + oModel.HScale.ToString() + "," + oModel.HExchangeRate.ToString() + ")", ref ClsPub.sExeReturnInfo);

                //将父节点的末级标志设为0
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);

                // Insert and parent-flag update commit together, or neither does if an exception
                // reaches the catch.
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                //回滚事务   
                oCn.RollBack();
                // Rolled back and rethrown, so a failed insert leaves the parent's HEndflag
                // unchanged.
                throw ee;
            }
        }
        #endregion

        #region 修改
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                //开始事务
                oCn.BeginTran();
                // The update also rewrites HScale and HExchangeRate from oModel, alongside the
                // common columns.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Esc(oModel.HNumber) + "',HName='" + ClsSqlText.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HScale=" + oModel.HScale.ToString() + ",HExchangeRate=" + oModel.HExchangeRate.ToString() + ",HRemark= '" + ClsSqlText.Esc(oModel.HRemark) + "' " + " Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);

                // Same renumber call as the duty control, with a '.' appended to the new and old
                // numbers.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // The parent-flag update runs last, inside the open transaction.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                //回滚事务   
                oCn.RollBack();
                throw ee;
            }
        }

        #endregion

        #region 判断 该编码的模块是否存在，如存在则返回该编码对应的HItemID[判断大小写]
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet DS;

                // The duplicate check uses only active rows, so a stopped row with the same number
                // does not count.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                // On a match, oModel.HItemID takes the ID of the other row.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        #endregion

    }
    #endregion

    #region 修改故障类别设置
    /// <summary>
    /// 修改故障类别设置
    /// </summary>
    public class ClsGy_ConkType_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Fault-type control, identical in flow to the duty control but without HUserGroupID.
        /// </summary>
        private ClsCN oCn = new ClsCN(); 
        public ClsGy_ConkType_Model oModel = new ClsGy_ConkType_Model();
        /// <summary>
        /// Previous fault-type number, used by ModifyByID for the renumber call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_ConkType_Ctl()
        {
            MvarItemKey = "Gy_ConkType";
            MvarReportTitle = "故障类别设置";
            oModel = new ClsGy_ConkType_Model();
        }
        #region 插入信息
        public override bool AddNew()
        {
            try
            {
                //开始事务
                oCn.BeginTran();


                // Inserts the nine common columns. Text goes through Esc, and booleans are written
                // as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  " + "Values('" + ClsSqlText.Esc(oModel.HNumber) + "'," +
                    "'" + ClsSqlText.Esc(oModel.HName) + "','" + ClsSqlText.Esc(oModel.HHelpCode) + "','" + ClsSqlText.Esc(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," +
                   oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Esc(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                //将父节点的末级标志设为0
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);

                // Reached only when both statements returned without throwing.
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                //回滚事务   
                oCn.RollBack();
                // The rollback undoes the insert before the exception goes back to the caller.
                throw ee;
            }
        }
        #endregion

        #region 修改
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                //开始事务
                oCn.BeginTran();
                // Rewrites the common columns of row sItemID from oModel.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Esc(oModel.HNumber) + "',HName='" + ClsSqlText.Esc(oModel.HName) + "',HShortNumber='" + ClsSqlText.Esc(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Esc(oModel.HHelpCode) +
                    "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                    ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Esc(oModel.HRemark) + "' " + " Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);

                // Renumbers using the new and old numbers, each with a '.' appended. HOldNumber
                // must already hold the pre-edit number.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Esc(oModel.HNumber) + ".','" + ClsSqlText.Esc(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // The parent of the new HParentID is marked non-leaf in the same transaction.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                // Commits the update, the renumber and the parent flag as one unit.
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                //回滚事务   
                oCn.RollBack();
                throw ee;
            }
        }

        #endregion

        #region 判断 该编码的模块是否存在，如存在则返回该编码对应的HItemID[判断大小写]
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet DS;

                // Finds another active row with the given number. Passing the edited row's ID
                // keeps that row from matching itself.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Esc(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                // Only the first match's ID is kept, and it is written over oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        #endregion

    }
    #endregion
} 
