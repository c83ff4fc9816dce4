/*
 * Reflection bridge between plain model objects and SQL text. Members are matched to column names
 * ignoring case. Values and the Insert/Update builders turn members into literal SQL, Fill and
 * SetValue convert row values back into member types, and Field/List fetch a named field from an
 * owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Pub_Class;

namespace DBUtility
{
    /// <summary>
    /// 按实体类的公共成员与数据表的列生成 SQL、回填实体（供基类的默认方法使用）
    /// </summary>
    internal static class ClsModelSql
    {
        private static IEnumerable<MemberInfo> Members(object oModel)
        {
            // Public instance fields and writable, non-indexed properties are kept unless their
            // type code is Object, so classes, collections and Nullable types are skipped.
            foreach (MemberInfo oMember in oModel.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                if ((oMember is FieldInfo || (oMember is PropertyInfo && ((PropertyInfo)oMember).CanWrite && ((PropertyInfo)oMember).GetIndexParameters().Length == 0))
                    && Type.GetTypeCode(TypeOf(oMember)) != TypeCode.Object)
                    yield return oMember;
        }

        private static Type TypeOf(MemberInfo oMember)
        {
            return oMember is FieldInfo ? ((FieldInfo)oMember).FieldType : ((PropertyInfo)oMember).PropertyType;
        }

        public static object GetValue(object oModel, string sName)
        {
            // Returns the first member matching the name ignoring case, or null when none does.
            foreach (MemberInfo oMember in Members(oModel))
                if (string.Equals(oMember.Name, sName, StringComparison.OrdinalIgnoreCase))
                    return oMember is FieldInfo ? ((FieldInfo)oMember).GetValue(oModel) : ((PropertyInfo)oMember).GetValue(oModel, null);
            return null;
        }

        /// <summary>
        /// 给实体的同名成员赋值（没有该成员时不做什么）
        /// </summary>
        public static void SetValue(object oModel, string sName, object oValue)
        {
            // Sets every member that matches ignoring case, not just the first.
            foreach (MemberInfo oMember in Members(oModel))
                if (string.Equals(oMember.Name, sName, StringComparison.OrdinalIgnoreCase))
                    SetValue(oModel, oMember, oValue);
        }

        public static void SetValue(object oModel, MemberInfo oMember, object oValue)
        {
            Type oType = TypeOf(oMember);
            object oNew;
            switch (Type.GetTypeCode(oType))
            {
                case TypeCode.String: oNew = ClsPub.isStrNull(oValue); break;
                case TypeCode.Boolean: oNew = ClsPub.isBool(oValue); break;
                case TypeCode.DateTime: oNew = ClsPub.isDate(oValue); break;
                // Enums are read through isLong and cast to their underlying type. Other numbers
                // go through isDoule and Convert.ChangeType, so a double 12.5 becomes 12 for an
                // int member, since Convert rounds halves to even.
                default: oNew = Convert.ChangeType(oType.IsEnum ? ClsPub.isLong(oValue) : (object)ClsPub.isDoule(oValue), oType.IsEnum ? Enum.GetUnderlyingType(oType) : oType, CultureInfo.InvariantCulture); break;
            }
            if (oType.IsEnum) oNew = Enum.ToObject(oType, oNew);
            if (oMember is FieldInfo) ((FieldInfo)oMember).SetValue(oModel, oNew);
            else ((PropertyInfo)oMember).SetValue(oModel, oNew, null);
        }

        /// <summary>
        /// 值转为 SQL 常量
        /// </summary>
        public static string Literal(object oValue)
        {
            // Null becomes an empty quoted string, not SQL null.
            if (oValue == null) return "''";
            if (oValue is bool) return (bool)oValue ? "1" : "0";
            // An unset DateTime, whose year is 1, is written as SQL null rather than a date.
            if (oValue is DateTime && ((DateTime)oValue).Year < 1753) return "null";
            if (oValue is DateTime) return "'" + ((DateTime)oValue).ToString("yyyy-MM-dd HH:mm:ss") + "'";
            if (oValue is string || oValue is char) return "'" + oValue.ToString().Replace("'", "''") + "'";
            if (oValue is Enum) return Convert.ToInt64(oValue).ToString();
            // Invariant culture keeps a dot decimal separator, so 1.5 is written as 1.5 whatever
            // the machine's locale.
            return Convert.ToString(oValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 表中有对应列的实体成员：列名 -> 值
        /// </summary>
        public static Dictionary<string, object> Values(object oModel, DataColumnCollection oCols)
        {
            Dictionary<string, object> oValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (MemberInfo oMember in Members(oModel))
                if (oCols.Contains(oMember.Name) && !oValues.ContainsKey(oMember.Name))
                    oValues[oMember.Name] = oMember is FieldInfo ? ((FieldInfo)oMember).GetValue(oModel) : ((PropertyInfo)oMember).GetValue(oModel, null);
            return oValues;
        }

        public static string InsertSql(string sTable, Dictionary<string, object> oValues)
        {
            List<string> oNames = new List<string>(), oLiterals = new List<string>();
            foreach (KeyValuePair<string, object> oPair in oValues)
            {
                oNames.Add(oPair.Key);
                oLiterals.Add(Literal(oPair.Value));
            }
            // Names and literals follow the same dictionary order, so HNumber A1 and HEndFlag true
            // on table T give Insert into T (HNumber,HEndFlag) Values('A1',1).
            return "Insert into " + sTable + " (" + string.Join(",", oNames) + ") Values(" + string.Join(",", oLiterals) + ")";
        }

        public static string UpdateSql(string sTable, Dictionary<string, object> oValues, string sWhere)
        {
            List<string> oSets = new List<string>();
            foreach (KeyValuePair<string, object> oPair in oValues)
                oSets.Add(oPair.Key + "=" + Literal(oPair.Value));
            // sWhere is appended as given; for example HName B with HItemID=5 gives Update T set
            // HName='B' Where HItemID=5.
            return "Update " + sTable + " set " + string.Join(",", oSets) + " Where " + sWhere;
        }

        /// <summary>
        /// 用数据行回填实体中同名的成员
        /// </summary>
        public static void Fill(object oModel, DataRow oRow)
        {
            foreach (MemberInfo oMember in Members(oModel))
                if (oRow.Table.Columns.Contains(oMember.Name))
                    SetValue(oModel, oMember, oRow[oMember.Name]);
        }

        /// <summary>
        /// 取子类中指定名称的公共字段（实体或明细集合）
        /// </summary>
        public static object Field(object oOwner, params string[] sNames)
        {
            foreach (string sName in sNames)
            {
                FieldInfo oField = oOwner.GetType().GetField(sName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                // The first name found as a field is returned even if its value is null, and later
                // names are not tried.
                if (oField != null) return oField.GetValue(oOwner);
            }
            return null;
        }

        public static IList List(object oOwner, params string[] sNames)
        {
            // Null when no field is found or its value is not an IList.
            return Field(oOwner, sNames) as IList;
        }
    }
}
