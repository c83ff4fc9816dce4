/*
 * Drives a bill class through add, show, modify, show again and delete purely by reflection. Run
 * fills the object in the class's public omodel field and two new objects in its DetailColl list
 * using Fill and Sample, then calls AddBill, ShowBill, ModifyBill and DeleteBill by name through
 * Call. Each show uses a fresh instance, and Compare checks what comes back against what was
 * written, with Text, SameDate and IsDefault smoothing over formatting and empty members. Run
 * returns null on success or a message for the first difference, and a failing call surfaces as an
 * exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace DAL.Tests
{
    /// <summary>
    /// 单据类的新增、显示、修改、删除往返：表头与两条明细按成员类型填入样例值
    /// </summary>
    public static class BillRoundTrip
    {
        /// <summary>
        /// Shared by every Run in the process and raised before use, so the first Run gets seed
        /// 1001 and later runs get new numbers, keeping bill numbers such as NO1001 and NO1002
        /// apart.
        /// </summary>
        static int iSeed = 1000;

        /// <summary>
        /// Chooses a value by TypeCode; any type code not listed gives null. Numbers stay within 1
        /// to 7 or 1.5 to 7.5, and bools are always true, so IsDefault never treats a filled number
        /// or flag as empty.
        /// </summary>
        public static object Sample(Type oType, string sName, int iSeedValue)
        {
            switch (Type.GetTypeCode(oType))
            {
                // Date-named strings get day seed % 9 + 1, for example 2026-01-03 for seed 1010;
                // other strings get their name plus the seed, such as HRemark1008.
                case TypeCode.String: return sName.EndsWith("Date") ? "2026-01-0" + (iSeedValue % 9 + 1) : sName + iSeedValue;
                case TypeCode.Boolean: return true;
                case TypeCode.DateTime: return new DateTime(2026, 1, iSeedValue % 28 + 1);
                case TypeCode.Int32: return (int)(iSeedValue % 7 + 1);
                case TypeCode.Int64: return (long)(iSeedValue % 7 + 1);
                case TypeCode.Int16: return (short)(iSeedValue % 7 + 1);
                case TypeCode.Double: return 1.5 + iSeedValue % 7;
                case TypeCode.Single: return 1.5f + iSeedValue % 7;
                case TypeCode.Decimal: return 1.5m + iSeedValue % 7;
            }
            return null;
        }

        /// <summary>
        /// Lists writable, non-indexed public properties whose TypeCode is not Object, so nested
        /// objects, lists and nullable members are never filled or compared.
        /// </summary>
        static IEnumerable<PropertyInfo> Props(object o)
        {
            foreach (PropertyInfo p in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanWrite && p.GetIndexParameters().Length == 0 && Type.GetTypeCode(p.PropertyType) != TypeCode.Object)
                    yield return p;
        }

        /// <summary>
        /// 按成员类型填样例值；来源单内码、关联量、状态一类留空，免得牵动其他单据
        /// </summary>
        public static void Fill(object o, int iSeedValue, ICollection<string> oSkip)
        {
            foreach (PropertyInfo p in Props(o))
            {
                // 留空的成员如画面所填：文本为 ""，日期为 ClsPub.isDate 的空值 1900-01-01
                if (p.PropertyType == typeof(DateTime)) p.SetValue(o, new DateTime(1900, 1, 1), null);
                // Clearing comes before the skip checks, so skipped members also end up empty
                // rather than null or DateTime.MinValue.
                if (p.PropertyType == typeof(string)) p.SetValue(o, "", null);
                if (oSkip != null && oSkip.Contains(p.Name)) continue;
                // Status, Close, Check and Delete match anywhere in the name, so HCheckMoney,
                // HCheckerID and HEntryCloseDate are skipped too.
                if (p.Name.StartsWith("HSource") || p.Name.StartsWith("HRelation") || p.Name == "HInterID" || p.Name == "HEntryID" || p.Name.Contains("Status") || p.Name.Contains("Close") || p.Name.Contains("Check") || p.Name.Contains("Delete"))
                    continue;
                // Adding the name length to the seed varies members of one type: with seed 1001,
                // HCusID gets 1007 % 7 + 1 = 7 and HDeptID gets 1008 % 7 + 1 = 1. Names of equal
                // length and type still get equal values.
                p.SetValue(o, Sample(p.PropertyType, p.Name, iSeedValue + p.Name.Length), null);
            }
        }

        /// <summary>
        /// Numbers go through double with at most four decimals, so a long 7 and a double 7.0 both
        /// read 7. Text is trimmed, so trailing spaces never cause a mismatch.
        /// </summary>
        static string Text(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString("yyyy-MM-dd");
            if (v is IConvertible && !(v is string) && !(v is bool)) return Convert.ToDouble(v, CultureInfo.InvariantCulture).ToString("0.####", CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
        }

        /// <summary>
        /// 日期写成文本的成员：类按本机区域格式显示（ToShortDateString），按日期比较
        /// </summary>
        static bool SameDate(object a, object b)
        {
            DateTime da, db;
            // Both values must be strings that DateTime.TryParse reads in the current culture and
            // that fall on the same day; the time of day is ignored.
            return a is string && b is string && DateTime.TryParse(Text(a), out da) && DateTime.TryParse(Text(b), out db) && da.Date == db.Date;
        }

        static bool IsDefault(object v)
        {
            if (v == null) return true;
            if (v is string) return ((string)v).Trim() == "" || ((string)v).StartsWith("1900");
            if (v is bool) return !(bool)v;
            if (v is DateTime) return ((DateTime)v).Year <= 1900;
            return Convert.ToDouble(v, CultureInfo.InvariantCulture) == 0;
        }

        /// <summary>
        /// 比较显示回来的成员：显示回来有值的成员须与写入的相同
        /// </summary>
        public static string Compare(object oBefore, object oAfter, string sWhere)
        {
            foreach (PropertyInfo p in Props(oBefore))
            {
                object a = p.GetValue(oBefore, null), b = p.GetValue(oAfter, null);
                // A member empty on either side is not checked, so members the class does not show
                // back, and members Fill left cleared, never fail.
                if (IsDefault(b) || IsDefault(a)) continue;
                // A shown value that begins with the written text also passes, such as 2026-01-03
                // against 2026-01-03 00:00:00. Properties come from oBefore's type, so oAfter must
                // be of that type or derived from it.
                if (Text(a) != Text(b) && !Text(b).StartsWith(Text(a)) && !SameDate(a, b))
                    return sWhere + "." + p.Name + ": 写入 " + Text(a) + "，显示 " + Text(b);
            }
            return null;
        }

        static object Field(object o, string sName)
        {
            FieldInfo f = o.GetType().GetField(sName, BindingFlags.Public | BindingFlags.Instance);
            return f == null ? null : f.GetValue(o);
        }

        static bool Call(object o, string sMethod, params object[] oArgs)
        {
            // String arguments match ref string parameters and the others their own type, so a
            // long key and "" select ShowBill(long, ref string).
            MethodInfo m = o.GetType().GetMethod(sMethod, BindingFlags.Public | BindingFlags.Instance, null, Array.ConvertAll(oArgs, a => a is string ? typeof(string).MakeByRefType() : a.GetType()), null);
            // The method writes its ref message into this copy, and the last element then goes
            // into the error text on false.
            object[] oCall = (object[])oArgs.Clone();
            try
            {
                bool bOK = (bool)m.Invoke(o, oCall);
                if (!bOK) throw new InvalidOperationException(sMethod + " 返回 false：" + oCall[oCall.Length - 1]);
                return true;
            }
            catch (TargetInvocationException e)
            {
                throw new InvalidOperationException(sMethod + "：" + e.InnerException.Message, e.InnerException);
            }
        }

        /// <summary>
        /// 新增一张两条明细的单据、显示、修改、再显示、删除；返回 null 表示通过，否则为出错说明
        /// （oSkip 含 "DetailColl" 时只做表头：类的新增只写表头；含 "ModifyBill" 时不修改：类不许修改；含 "HBillNo" 时用 HRemark 检验修改：类的修改不改单据号）
        /// </summary>
        public static string Run(Type oBillType, ICollection<string> oSkip = null)
        {
            int iSeedValue = ++iSeed;
            object oBill = Activator.CreateInstance(oBillType);
            object oMain = Field(oBill, "omodel");
            IList oDetail = oSkip != null && oSkip.Contains("DetailColl") ? null : Field(oBill, "DetailColl") as IList;
            Fill(oMain, iSeedValue, oSkip);
            // Under the HBillNo flag, the marker goes into HRemark after Fill, overriding its
            // sample; for seed 1001 it is NO1001.
            PropertyInfo pBillNo = oMain.GetType().GetProperty(oSkip != null && oSkip.Contains("HBillNo") ? "HRemark" : "HBillNo");
            if (pBillNo != null && pBillNo.PropertyType == typeof(string)) pBillNo.SetValue(oMain, "NO" + iSeedValue, null);
            List<object> oSubs = new List<object>();
            if (oDetail != null)
            {
                // DetailColl must be a generic list, because the line type is its first generic
                // argument.
                Type oSubType = oDetail.GetType().GetGenericArguments()[0];
                for (int i = 1; i <= 2; i++)
                {
                    object oSub = Activator.CreateInstance(oSubType);
                    Fill(oSub, iSeedValue + i * 10, oSkip);
                    PropertyInfo pEntry = oSubType.GetProperty("HEntryID");
                    if (pEntry != null) pEntry.SetValue(oSub, Convert.ChangeType(i, pEntry.PropertyType), null);
                    oDetail.Add(oSub);
                    oSubs.Add(oSub);
                }
            }
            Call(oBill, "AddBill", "");
            PropertyInfo pInterID = oMain.GetType().GetProperty("HInterID");
            // Reads through the field again rather than from oMain, so a model object that AddBill
            // puts in place of the old one is also seen.
            long lngKey = Convert.ToInt64(pInterID.GetValue(Field(oBill, "omodel"), null));
            if (lngKey == 0) return oBillType.Name + ": AddBill 后 HInterID 为 0";

            object oShow = Activator.CreateInstance(oBillType);
            Call(oShow, "ShowBill", lngKey, "");
            string sDiff = Compare(oMain, Field(oShow, "omodel"), oBillType.Name + ".omodel");
            if (sDiff != null) return sDiff;
            IList oShown = Field(oShow, "DetailColl") as IList;
            if (oDetail != null && oShown != null)
            {
                // If written line i differs from shown line i but matches the other shown line, it
                // passes; otherwise the message for the same index is returned.
                if (oShown.Count != 2) return oBillType.Name + ": 显示明细 " + oShown.Count + " 条，应为 2 条";
                // 明细的顺序不定（没有 order by 的查询）：每条写入的明细须有一条显示回来的与之相同
                for (int i = 0; i < 2; i++)
                    if ((sDiff = Compare(oSubs[i], oShown[i], oBillType.Name + ".DetailColl[" + i + "]")) != null
                        && Compare(oSubs[i], oShown[1 - i], "") != null) return sDiff;
            }

            // 修改单据号（oSkip 含 "HBillNo" 时为备注）
            PropertyInfo pModify = pBillNo;
            if (pModify != null && pModify.PropertyType == typeof(string) && (oSkip == null || !oSkip.Contains("ModifyBill")))
            {
                pModify.SetValue(Field(oShow, "omodel"), "MD" + iSeedValue, null);
                Call(oShow, "ModifyBill", lngKey, "");
                object oAgain = Activator.CreateInstance(oBillType);
                Call(oAgain, "ShowBill", lngKey, "");
                string sNo = (string)pModify.GetValue(Field(oAgain, "omodel"), null);
                if (sNo != "MD" + iSeedValue) return oBillType.Name + ": 修改后" + (pModify.Name == "HBillNo" ? "单据号" : pModify.Name) + "为 " + sNo;
                IList oKept = Field(oAgain, "DetailColl") as IList;
                if (oDetail != null && oKept != null && oKept.Count != 2) return oBillType.Name + ": 修改后显示明细 " + oKept.Count + " 条，应为 2 条";
            }

            object oDelete = Activator.CreateInstance(oBillType);
            MethodInfo mDelete = oBillType.GetMethod("DeleteBill", new[] { typeof(long), typeof(string).MakeByRefType() });
            if (mDelete != null)
            {
                Call(oDelete, "DeleteBill", lngKey, "");
                object oGone = Activator.CreateInstance(oBillType);
                object[] oArgs = { lngKey, "" };
                bool bFound;
                // Invoked directly rather than through Call, because false is the expected result
                // here and Call would throw on it; an exception from ShowBill also counts as not
                // found.
                try { bFound = (bool)oBillType.GetMethod("ShowBill", new[] { typeof(long), typeof(string).MakeByRefType() }).Invoke(oGone, oArgs); }
                catch (TargetInvocationException) { bFound = false; }
                if (bFound) return oBillType.Name + ": 删除后仍能显示";
            }
            return null;
        }
    }
}
