/*
 * Static helpers with two jobs. First, tolerant converters turn database or grid values into typed
 * results without throwing on bad input. Second, short database calls fetch new bill ids and
 * codes, read the server clock, look up a user id and write a log row. The object converters send
 * null, DBNull and blank text through IsEmpty to a fixed default. The numeric converters all go
 * through isDoule, so long and int values are rounded first. The database helpers build SQL text
 * with single quotes doubled and create a fresh ClsCN or ClsCNK3 for each call.
 */
using System;
using System.Data;
using SQLHelper;

namespace Pub_Class
{
    /// <summary>
    /// 公共函数：类型转换、当前用户、单据号与服务器日期
    /// </summary>
    public static class ClsPub
    {
        /// <summary>
        /// 单据状态
        /// </summary>
        public enum Enum_BillStatus
        {
            Add,
            Modify
        }

        /// <summary>
        /// 帮助窗口返回标志
        /// </summary>
        public enum Enum_OKTag
        {
            Cancel,
            OK
        }

        /// <summary>
        /// 最近一次执行的返回信息
        /// </summary>
        public static string sExeReturnInfo = "";
        /// <summary>
        /// 当前登录用户名
        /// </summary>
        public static string CurUserName = "";
        /// <summary>
        /// 当前 K3 版本号
        /// </summary>
        public static string VersionNum = "";

        private static bool IsEmpty(object oValue)
        {
            // Trim makes whitespace-only text count as empty, so "   " gives the same default as
            // null in every converter.
            return oValue == null || oValue == DBNull.Value || oValue.ToString().Trim() == "";
        }

        /// <summary>
        /// 转为长整型，空或非数字为 0
        /// </summary>
        public static long isLong(object oValue)
        {
            // Math.Round uses banker's rounding by default: "2.5" gives 2, "3.5" gives 4 and
            // "-1.5" gives -2. Non-numeric text gives 0.
            return (long)Math.Round(isDoule(oValue));
        }

        /// <summary>
        /// 转为整型，空或非数字为 0
        /// </summary>
        public static int isInt(object oValue)
        {
            // The value is rounded by isLong before narrowing, so "7.6" gives 8 rather than 7.
            return (int)isLong(oValue);
        }

        /// <summary>
        /// 转为双精度，空或非数字为 0
        /// </summary>
        public static double isDoule(object oValue)
        {
            if (IsEmpty(oValue)) return 0;
            // A bool is checked before parsing because true.ToString() is "True", which
            // double.TryParse rejects. Without this check, true would become 0.
            if (oValue is bool) return (bool)oValue ? 1 : 0;
            double dValue;
            // TryParse uses the current culture's number format, and any text it rejects yields 0
            // instead of an exception.
            return double.TryParse(oValue.ToString().Trim(), out dValue) ? dValue : 0;
        }

        /// <summary>
        /// 转为单精度，空或非数字为 0
        /// </summary>
        public static float isSingle(object oValue)
        {
            return (float)isDoule(oValue);
        }

        /// <summary>
        /// 转为字符串，空为 ""
        /// </summary>
        public static string isStrNull(object oValue)
        {
            return IsEmpty(oValue) ? "" : oValue.ToString().Trim();
        }

        /// <summary>
        /// 转为布尔，空或无法识别为 false
        /// </summary>
        public static bool isBool(object oValue)
        {
            if (IsEmpty(oValue)) return false;
            if (oValue is bool) return (bool)oValue;
            string sValue = oValue.ToString().Trim();
            bool bValue;
            // Accepts "True" or "false" in any letter case. Otherwise any nonzero number counts as
            // true, so "1" and "-2" give true while "0.0" and "abc" give false.
            if (bool.TryParse(sValue, out bValue)) return bValue;
            return isDoule(sValue) != 0;
        }

        /// <summary>
        /// 表格单元格的勾选值转为布尔
        /// </summary>
        public static bool GridToBool(object oValue)
        {
            return isBool(oValue);
        }

        /// <summary>
        /// 转为日期，空或非日期为 1900-01-01
        /// </summary>
        public static DateTime isDate(object oValue)
        {
            if (!IsEmpty(oValue))
            {
                // A DateTime passes through unchanged, and other values are parsed with the
                // current culture. Empty or unparseable input falls through to 1900-01-01, not
                // DateTime.MinValue.
                if (oValue is DateTime) return (DateTime)oValue;
                DateTime dValue;
                if (DateTime.TryParse(oValue.ToString().Trim(), out dValue)) return dValue;
            }
            return new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// 布尔转为 SQL 中的 1/0
        /// </summary>
        public static string BoolToString(bool bValue)
        {
            return bValue ? "1" : "0";
        }

        /// <summary>
        /// 按单据类型取新的单据内码
        /// </summary>
        public static long CreateBillID(string sBillType, ref string sReturn)
        {
            try
            {
                // The bill type is placed in the SQL literal with quotes doubled, so a'b is sent
                // as 'a''b'. The id is the first cell of the first table. An empty result throws
                // inside the try, and the catch records the message in sReturn before rethrowing,
                // so callers get both the text and the exception.
                DataSet oDs = new ClsCN().RunProcReturn("exec h_p_Xt_CreateBillID '" + (sBillType ?? "").Replace("'", "''") + "'", "h_p_Xt_CreateBillID");
                return isLong(oDs.Tables[0].Rows[0][0]);
            }
            catch (Exception e)
            {
                sReturn = "取单据内码失败！" + e.Message;
                throw;
            }
        }

        /// <summary>
        /// 按单据类型取新的单据号；bUpdate 为真时占用该号
        /// </summary>
        public static string CreateBillCode(string sBillType, ref string sReturn, bool bUpdate)
        {
            try
            {
                // BoolToString turns bUpdate into the literal 1 or 0, so type X with true sends
                // exec h_p_Xt_CreateBillCode 'X',1.
                DataSet oDs = new ClsCN().RunProcReturn("exec h_p_Xt_CreateBillCode '" + (sBillType ?? "").Replace("'", "''") + "'," + BoolToString(bUpdate), "h_p_Xt_CreateBillCode");
                return isStrNull(oDs.Tables[0].Rows[0][0]);
            }
            catch (Exception e)
            {
                sReturn = "取单据号失败！" + e.Message;
                throw;
            }
        }

        /// <summary>
        /// 服务器当前时间（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public static string GetServerDate(long lngFlag = -1)
        {
            // The time comes from the database server's getdate(), not the local clock. It is
            // formatted to whole seconds, and lngFlag plays no part.
            DataSet oDs = new ClsCN().RunProcReturn("select getdate()", "getdate");
            return isDate(oDs.Tables[0].Rows[0][0]).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 按用户名取 K3 用户内码，没有为 0
        /// </summary>
        public static long GetUser_K3(string sUserName)
        {
            // The lookup runs through ClsCNK3 rather than ClsCN. No matching row yields 0, and
            // when several rows share the name, top 1 returns only one of them.
            DataSet oDs = new ClsCNK3().RunProcReturn("select top 1 FUserID from t_User where FName='" + (sUserName ?? "").Replace("'", "''") + "'", "t_User");
            return oDs.Tables[0].Rows.Count == 0 ? 0 : isLong(oDs.Tables[0].Rows[0][0]);
        }

        /// <summary>
        /// 写操作日志
        /// </summary>
        public static void Add_Log(string sModule, string sContent, string sUser)
        {
            // Null arguments become empty strings, quotes are doubled, and the timestamp is taken
            // from the server's getdate().
            new ClsCN().RunProc("insert into Xt_Log(HModule,HContent,HUser,HDate) values('" + (sModule ?? "").Replace("'", "''") + "','"
                + (sContent ?? "").Replace("'", "''") + "','" + (sUser ?? "").Replace("'", "''") + "',getdate())");
        }
    }
}
