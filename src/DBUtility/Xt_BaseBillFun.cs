/*
 * Reads the Pay_PayMentBillSub schema, builds the SQL type text from sDataType and sLength, checks
 * it against a pattern and then issues Alter table to add the bracketed column.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;

namespace DBUtility
{
    /// <summary>
    /// 单据公共函数
    /// </summary>
    public static class Xt_BaseBillFun
    {
        /// <summary>
        /// 自定义工资项目：在工资单明细表 Pay_PayMentBillSub 中增加该项目的列（已有时不加）
        /// </summary>
        public static void Fun_AddField(string sColumnName, string sDataType, string sLength, SQLHelper.ClsCN oCn)
        {
            DataSet Ds = oCn.RunProcReturn("Select * from Pay_PayMentBillSub Where 1=0", "Pay_PayMentBillSub");
            if (Ds.Tables[0].Columns.Contains(sColumnName)) return;
            // Only type names containing char take the length: nvarchar with 50 gives
            // nvarchar(50), while decimal(18,2) passes through unchanged.
            string sType = sDataType.ToLower().Contains("char") ? sDataType + "(" + sLength + ")" : sDataType;
            if (!Regex.IsMatch(sType, @"^[A-Za-z][A-Za-z0-9]*(\s*\(\s*(\d+|max)\s*(,\s*\d+)?\s*\))?$", RegexOptions.IgnoreCase))
                throw new ArgumentException("Invalid data type", "sDataType");
            oCn.RunProc("Alter table Pay_PayMentBillSub add [" + sColumnName.Replace("]", "]]") + "] " + sType);
        }
    }
}
