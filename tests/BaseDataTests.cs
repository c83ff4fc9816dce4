/*
 * Database-backed xUnit tests for the base data classes. Two sweeping tests use reflection to find
 * the concrete subclasses of ClsGy_Base_Ctl (maintenance) and ClsGy_Base_View (lookup) in the
 * assembly of ClsUser, outside DBUtility. They drive each class through add, read back and modify
 * with sample values, and gather per-class failure messages into one assertion instead of stopping
 * at the first. Some facts cannot be found by reflection, so the helpers scan the project's .cs
 * and .sql files with regular expressions: which columns AddNew writes, whether a class renumbers
 * children, and which table and columns a view reads. Two further tests cover employee signing and
 * operator maintenance. The tests share the "db" collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DBUtility;
using Pub_Class;
using SQLHelper;
using Xunit;
using Xunit.Abstractions;

namespace DAL.Tests
{
    /// <summary>
    /// 基础资料：维护（job 1）、查询（job 2）、操作员（job 6）
    /// </summary>
    [Collection("db")]
    public class BaseDataTests
    {
        /// <summary>
        /// Shared by all tests and incremented on every fill, so each filled record gets different
        /// sample values.
        /// </summary>
        static int iSeed = 5000;
        readonly ITestOutputHelper oOut;
        public BaseDataTests(ITestOutputHelper o) { oOut = o; }

        static IEnumerable<Type> Subclasses(Type oBase)
        {
            Type[] oTypes;
            // If some types fail to load, the ones that did load are still tested.
            try { oTypes = typeof(ClsUser).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { oTypes = e.Types.Where(t => t != null).ToArray(); }
            // The types are sorted by full name, so each class gets the same iNo on every run; the
            // codes such as JB3 and the IDs such as 800003 depend on that number.
            return oTypes.Where(t => oBase.IsAssignableFrom(t) && !t.IsAbstract && t.Namespace != "DBUtility").OrderBy(t => t.FullName);
        }

        /// <summary>
        /// Each query opens a new ClsCN and returns only the first table of the result.
        /// </summary>
        static DataTable Query(string sSQL) { return new ClsCN().RunProcReturn(sSQL, "t").Tables[0]; }
        /// <summary>
        /// Quotes a SQL literal, e.g. a'b becomes 'a''b'.
        /// </summary>
        static string Q(string s) { return "'" + s.Replace("'", "''") + "'"; }
        /// <summary>
        /// Returns the first public instance field found among the given names, because some
        /// classes call their model oModel and others omodel; returns null if none exists.
        /// </summary>
        static object Field(object o, params string[] sNames)
        {
            foreach (string s in sNames)
            {
                FieldInfo f = o.GetType().GetField(s, BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }
        static void Set(object o, string sName, object v)
        {
            PropertyInfo p = o.GetType().GetProperty(sName);
            // A missing or read-only property is skipped without error, so FillModel can set
            // HDataType or HParentID on models that have no such property.
            if (p == null || !p.CanWrite) return;
            if (p.PropertyType == typeof(bool)) v = ClsPub.isBool(v);
            else if (p.PropertyType == typeof(string)) v = Convert.ToString(v);
            else if (p.PropertyType != typeof(DateTime)) v = Convert.ChangeType(ClsPub.isDoule(v), p.PropertyType);
            p.SetValue(o, v, null);
        }
        static object Get(object o, string sName)
        {
            PropertyInfo p = o.GetType().GetProperty(sName);
            return p == null ? null : p.GetValue(o, null);
        }
        static object Invoke(object o, string sMethod, params object[] oArgs)
        {
            // Chooses the overload by the runtime types of the arguments, so no argument may be
            // null. The inner exception is rethrown so the caller sees the method's own error.
            try { return o.GetType().GetMethod(sMethod, oArgs.Select(a => a.GetType()).ToArray()).Invoke(o, oArgs); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        static Dictionary<string, string> oSources;
        /// <summary>
        /// 类的源码段（判断该类是否调用 h_p_Gy_UpdateNumber）
        /// </summary>
        static string Source(Type t)
        {
            // The map is built once, on first use, and covers every class in every .cs file under
            // src.
            if (oSources == null)
            {
                oSources = new Dictionary<string, string>();
                foreach (string sFile in Directory.GetFiles(Path.Combine(DbFixture.Root, "src"), "*.cs", SearchOption.AllDirectories))
                {
                    string sText = File.ReadAllText(sFile);
                    MatchCollection oMatches = Regex.Matches(sText, @"\bclass\s+(\w+)");
                    for (int i = 0; i < oMatches.Count; i++)
                    {
                        // Each class's text runs from its class keyword to the next class keyword
                        // in the same file, or to the end of the file. Nested or following classes
                        // in one file therefore cut the text short. If a name appears in two
                        // files, the file read last wins.
                        int iEnd = i + 1 < oMatches.Count ? oMatches[i + 1].Index : sText.Length;
                        oSources[oMatches[i].Groups[1].Value] = sText.Substring(oMatches[i].Index, iEnd - oMatches[i].Index);
                    }
                }
            }
            string s;
            // Unknown classes give an empty string, so Contains checks on it are false.
            return oSources.TryGetValue(t.Name, out s) ? s : "";
        }

        /// <summary>
        /// 样例值填实体；HItemID 由库生成（K3/A3 扩展表的内码取自 K3，给定一个），不禁用，无上级
        /// </summary>
        static void FillModel(object oModel, string sNumber, long lngItemID)
        {
            // The generic fill runs first, and the identity fields are then overwritten so the
            // code, name, parent and stop flag are known values.
            BillRoundTrip.Fill(oModel, ++iSeed, null);
            Set(oModel, "HItemID", lngItemID);
            Set(oModel, "HNumber", sNumber);
            Set(oModel, "HName", "名" + sNumber);
            Set(oModel, "HParentID", 0);
            Set(oModel, "HStopflag", false);
            // 工资项目的数据类型用作列的类型，须是 SQL Server 的类型名
            Set(oModel, "HDataType", "decimal");
        }

        static long IdOf(string sTable, string sNumber)
        {
            DataTable t = Query("select HItemID from " + sTable + " where HNumber=" + Q(sNumber));
            // Returns -1 when no row has that code.
            return t.Rows.Count == 0 ? -1 : ClsPub.isLong(t.Rows[0][0]);
        }

        static string NumberOf(string sTable, long lngID)
        {
            DataTable t = Query("select HNumber from " + sTable + " where HItemID=" + lngID);
            return t.Rows.Count == 0 ? "(无)" : ClsPub.isStrNull(t.Rows[0][0]);
        }

        static long Count(string sTable) { return ClsPub.isLong(Query("select count(*) from " + sTable).Rows[0][0]); }

        /// <summary>
        /// 按源码：AddNew 方法体（到下一个方法为止）
        /// </summary>
        static string AddNewSource(Type t)
        {
            // Takes the text lazily from bool AddNew() up to the next line that starts with an
            // access modifier or #region, or to the end of the class text.
            Match m = Regex.Match(Source(t), @"bool\s+AddNew\s*\(\s*\)[\s\S]*?(?=\n\s*(public|private|protected|internal|#region)\b|$)");
            return m.Success ? m.Value : "";
        }

        /// <summary>
        /// 一个维护类：新增、读回内码、重码判断、建下级、改上级代码后下级随之改码；
        /// 不记代码的类（AddNew 不写 HNumber，或只有明细集合）只查新增了一行
        /// </summary>
        static string RunCtl(Type t, int iNo)
        {
            // Returns null when every check passes, and otherwise a message describing the first
            // check that failed.
            ClsGy_Base_Ctl oCtl = (ClsGy_Base_Ctl)Activator.CreateInstance(t);
            string sTable = oCtl.MvarItemKey;
            string[] oSkip;
            // Classes that have AddBill(ref string) are bill-style and are checked by the bill
            // round trip instead, with any members listed in BillSkips left out of the comparison.
            if (t.GetMethod("AddBill", new[] { typeof(string).MakeByRefType() }) != null)
                return BillRoundTrip.Run(t, BillSkips.TryGetValue(t.Name, out oSkip) ? oSkip : null);
            object oModel = Field(oCtl, "oModel", "omodel");
            IList oDetail = Field(oCtl, "DetailColl") as IList;
            if (oModel == null && oDetail == null) return "没有 oModel/omodel 也没有 DetailColl";
            // Without a model, or when AddNew never mentions HNumber, there is no code to look a
            // record up by, so the only check is that exactly one row was added.
            if (oModel == null || !AddNewSource(t).Contains("HNumber"))
            {
                if (oModel == null)
                {
                    // Creates one detail item of the list's element type and fills it.
                    object oSub = Activator.CreateInstance(oDetail.GetType().GetGenericArguments()[0]);
                    BillRoundTrip.Fill(oSub, ++iSeed, null);
                    oDetail.Add(oSub);
                }
                else FillModel(oModel, "JC" + iNo, 600000 + iNo);
                long lngBefore = Count(sTable);
                oCtl.AddNew();
                long lngAfter = Count(sTable);
                return lngAfter == lngBefore + 1 ? null : "AddNew 后 " + sTable + " 行数 " + lngBefore + " -> " + lngAfter;
            }
            // K3/A3 扩展表的内码取自 K3，由调用方给出；自增表的 AddNew 不写内码
            string sNumber = "JB" + iNo;
            FillModel(oModel, sNumber, 800000 + iNo);
            oCtl.AddNew();
            long lngID = IdOf(sTable, sNumber);
            if (lngID <= 0) return "AddNew 后按代码 " + sNumber + " 读不到记录（HItemID=" + lngID + "）";
            // A code that is already in use must be reported as taken when the ID passed is 0.
            if (!oCtl.HavParentCode(sNumber, 0)) return "HavParentCode(已用代码, 0) 为 false";
            // The model field is fetched again, so later fills go to the object the control holds
            // at this point.
            oModel = Field(oCtl, "oModel", "omodel");
            // Passing the record's own ID must exclude that record, so its own code is not
            // reported as taken.
            if (oCtl.HavParentCode(sNumber, lngID)) return "HavParentCode(代码, 本身内码) 为 true";

            FieldInfo fOld = t.GetField("HOldNumber");
            // Renumbering is tested only when the class has a public HOldNumber field and its
            // source calls h_p_Gy_UpdateNumber.
            bool bRenumber = fOld != null && Source(t).Contains("h_p_Gy_UpdateNumber");
            if (bRenumber)
            {
                // For iNo 4 this adds child JB4.1 under parent JB4; after the parent is modified
                // to JN4, the child is expected to be JN4.1.
                FillModel(oModel, sNumber + ".1", 900000 + iNo);
                Set(oModel, "HParentID", lngID);
                oCtl.AddNew();
                if (IdOf(sTable, sNumber + ".1") <= 0) return "下级 " + sNumber + ".1 没有加上";
            }
            string sNew = "JN" + iNo;
            FillModel(oModel, sNew, lngID);
            // HOldNumber is set to the old code so that ModifyByID can rename the children that
            // start with it.
            if (fOld != null) fOld.SetValue(oCtl, sNumber);
            oCtl.ModifyByID(lngID);
            if (NumberOf(sTable, lngID) != sNew) return "ModifyByID 后代码为 " + NumberOf(sTable, lngID) + "，应为 " + sNew;
            if (bRenumber && IdOf(sTable, sNew + ".1") <= 0) return "改上级代码后下级没有改为 " + sNew + ".1";
            return null;
        }

        /// <summary>
        /// 按单据方式维护的类不往返比较的成员
        /// </summary>
        static readonly Dictionary<string, string[]> BillSkips = new Dictionary<string, string[]>
        {
            // 班次的起止只存时刻（ToShortTimeString）
            { "ClsGy_WorkShift_Ctl", new[] { "HStartDate", "HEndDate" } },
        };

        [Fact]
        public void EveryBaseCtlAddsFindsTakenNumbersAndRenumbersChildren()
        {
            List<string> oFails = new List<string>();
            int iNo = 0, iCount = 0;
            // Classes that are also ClsGy_Base_View are left to the view test.
            foreach (Type t in Subclasses(typeof(ClsGy_Base_Ctl)).Where(t => !typeof(ClsGy_Base_View).IsAssignableFrom(t)))
            {
                iCount++;
                string sFail;
                // Skipped classes are logged and counted in iCount, but they are not failures.
                if (Cannot.ContainsKey(t.Name)) { oOut.WriteLine("不测 " + t.Name + "：" + Cannot[t.Name]); continue; }
                // An exception becomes this class's failure message, so the sweep goes on to the
                // next class.
                try { sFail = RunCtl(t, ++iNo); }
                catch (Exception e) { sFail = e.GetType().Name + ": " + e.Message; }
                if (sFail != null) oFails.Add(t.Name + ": " + sFail);
            }
            oOut.WriteLine(iCount + " 个维护类，失败 " + oFails.Count + " 个");
            foreach (string s in oFails) oOut.WriteLine(s);
            Assert.True(oFails.Count == 0, string.Join("\n", oFails));
        }

        static string sScripts;
        /// <summary>
        /// Words that may follow the table name after FROM. When one of them comes second, the view
        /// has no table alias.
        /// </summary>
        static readonly string[] Keywords = { "where", "left", "right", "inner", "join", "cross", "full", "group", "order", "union", "on", "go" };

        /// <summary>
        /// 视图所读的（第一个）表，及视图各列在该表中的列名、where 中“列 = 常量”的条件；找不到视图的定义返回 null
        /// </summary>
        static Dictionary<string, string> ViewBase(string sView)
        {
            // Joins all the .sql files under sql and stubs/K3 with GO lines between them, so every
            // view definition ends at a GO line, as the pattern below needs.
            if (sScripts == null)
                sScripts = string.Join("\nGO\n", new[] { "sql", Path.Combine("stubs", "K3") }.SelectMany(d => Directory.GetFiles(Path.Combine(DbFixture.Root, d), "*.sql")).Select(File.ReadAllText));
            // Captures the text after "as select" up to the next line that holds only GO; a dbo.
            // prefix on the view name is optional.
            Match m = Regex.Match(sScripts, @"create\s+view\s+(?:dbo\.)?" + sView + @"\s+as\s+select\s+([\s\S]*?)\n\s*GO\s*\n", RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            // 第 0 层的 from、where 分出列表、表与条件
            string sBody = m.Groups[1].Value;
            int iDepth = 0, iFrom = -1, iWhere = -1;
            for (int i = 0; i < sBody.Length; i++)
            {
                // Tracks the parenthesis depth, so a from or where inside a subquery or a function
                // call is ignored. Only words at depth 0 that do not follow a letter, a digit or
                // an underscore are tested.
                if (sBody[i] == '(') iDepth++;
                else if (sBody[i] == ')') iDepth--;
                else if (iDepth == 0 && (i == 0 || !char.IsLetterOrDigit(sBody[i - 1]) && sBody[i - 1] != '_'))
                {
                    if (iFrom < 0 && Regex.IsMatch(sBody.Substring(i), @"^from\b", RegexOptions.IgnoreCase)) iFrom = i;
                    else if (iFrom >= 0 && iWhere < 0 && Regex.IsMatch(sBody.Substring(i), @"^where\b", RegexOptions.IgnoreCase)) iWhere = i;
                }
            }
            if (iFrom < 0) return null;
            string[] oFrom = Regex.Split(sBody.Substring(iFrom + 4).Trim(), @"\s+");
            // For "Gy_Dept d where ..." the alias is d; for "Gy_Dept where ..." the alias is the
            // table name itself.
            string sAlias = oFrom.Length > 1 && !Keywords.Contains(oFrom[1].ToLower()) ? oFrom[1] : oFrom[0];
            // The empty key holds the name of the table or view that is read.
            Dictionary<string, string> oMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "", oFrom[0] } };
            // For select * every column of that table maps to itself.
            if (sBody.Substring(0, iFrom).Trim() == "*")
                foreach (DataColumn c in Query("select * from " + oFrom[0] + " where 1=0").Columns) oMap[c.ColumnName] = c.ColumnName;
            // Splits on commas that are not inside parentheses. A plain column, such as d.HName as
            // HDeptName, maps HDeptName to HName; expressions do not match and are left out.
            foreach (string sItem in Regex.Split(sBody.Substring(0, iFrom), @",(?![^(]*\))"))
            {
                Match c = Regex.Match(sItem.Trim(), @"^(?:(\w+)\.)?([A-Za-z_]\w*)(?:\s+(?:as\s+)?(\w+))?$", RegexOptions.IgnoreCase);
                if (c.Success && (c.Groups[1].Value == "" || c.Groups[1].Value == sAlias))
                    oMap[c.Groups[3].Success ? c.Groups[3].Value : c.Groups[2].Value] = c.Groups[2].Value;
            }
            if (iWhere >= 0)
                foreach (Match c in Regex.Matches(sBody.Substring(iWhere), @"(?<![\w.])(?:" + sAlias + @"\.)?(\w+)\s*=\s*('[^']*'|-?\d+)(?!\w)"))
                    oMap["=" + c.Groups[1].Value] = c.Groups[2].Value;
            // 视图读的是视图：换成里层视图所读的表与列
            Dictionary<string, string> oInner = ViewBase(oFrom[0]);
            // When the source has no view definition it is a table and the map is final; otherwise
            // the two maps are combined, repeating down to a table.
            if (oInner == null) return oMap;
            Dictionary<string, string> oNew = oInner.Where(p => p.Key.StartsWith("=")).ToDictionary(p => p.Key, p => p.Value, StringComparer.OrdinalIgnoreCase);
            oNew[""] = oInner[""];
            foreach (KeyValuePair<string, string> p in oMap.Where(p => p.Key != ""))
            {
                // Outer conditions and columns are renamed through the inner view's column map;
                // outer columns the inner view does not expose are dropped.
                if (p.Key.StartsWith("=") && oInner.ContainsKey(p.Key.Substring(1))) oNew["=" + oInner[p.Key.Substring(1)]] = p.Value;
                else if (!p.Key.StartsWith("=") && oInner.ContainsKey(p.Value)) oNew[p.Key] = oInner[p.Value];
            }
            return oNew;
        }

        /// <summary>
        /// 帮助列表语句 SQLName 的前三列（内码、代码、名称）与 where 中“列 = 常量”的条件
        /// </summary>
        static string[] ListColumns(string sSQL, Dictionary<string, string> oWhere)
        {
            // An empty or unparseable list statement falls back to HItemID, HNumber and HName.
            Match m = Regex.Match(sSQL ?? "", @"^\s*select\s+(?:top\s+\d+\s+)?([\s\S]*?)\s+from\s+\w+([\s\S]*)$", RegexOptions.IgnoreCase);
            if (!m.Success) return new[] { "HItemID", "HNumber", "HName" };
            Match w = Regex.Match(m.Groups[2].Value, @"\bwhere\b([\s\S]*?)(\border\b|$)", RegexOptions.IgnoreCase);
            foreach (Match c in Regex.Matches(w.Groups[1].Value, @"\b(\w+)\s*=\s*('[^']*'|-?\d+)(?!\w)")) oWhere[c.Groups[1].Value] = c.Groups[2].Value;
            // Keeps the text before the first space of each of the first three items, e.g.
            // "HItemID as id" gives HItemID. The split is on every comma, so a function call with
            // commas inside it breaks the count.
            return m.Groups[1].Value.Split(',').Take(3).Select(c => c.Trim().Split(' ')[0]).ToArray();
        }

        /// <summary>
        /// 一个查询类：用同表的维护类（没有时直接在表中，视图则在视图所读的表中）加一条记录，
        /// 按内码、代码（及名称）读回；代码、名称取帮助列表的第二、三列
        /// </summary>
        static string RunView(Type t, int iNo)
        {
            ClsGy_Base_View oView = (ClsGy_Base_View)Activator.CreateInstance(t);
            string sTable = oView.MvarItemKey;
            // The model's type is taken from the omodel field, or else from oModel.
            Type tModel = (Field(oView, "omodel") ?? oView.oModel).GetType();
            Dictionary<string, string> oWhere = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string[] oList = ListColumns(oView.SQLName, oWhere);
            if (ListOverride.ContainsKey(t.Name)) oList = ListOverride[t.Name];
            string sKeyCol = oList[0];
            // A one-column override, such as HEntryID, leaves the number and name columns null.
            string sNumberCol = oList.Length > 1 ? oList[1] : null, sNameCol = oList.Length > 2 ? oList[2] : null;
            try { Query("select * from " + sTable + " where 1=0"); }
            catch (Exception e)
            {
                // A missing h_v_ view with no script defining it is reported with the "缺视图"
                // prefix, which the test logs instead of failing.
                if (sTable.StartsWith("h_v_", StringComparison.OrdinalIgnoreCase) && ViewBase(sTable) == null) return "缺视图 " + sTable;
                return "读不了 " + sTable + "：" + e.Message;
            }
            Func<string, object, object> Value = (sCol, oText) =>
            {
                PropertyInfo p = sCol == null ? null : tModel.GetProperty(sCol);
                // When the model property is not a string, a number is used instead, e.g. 107 for
                // iNo 7; unknown columns keep the text.
                return p == null || p.PropertyType == typeof(string) ? oText : (object)(100 + iNo);
            };
            // 以代码为内码的类，代码取数字
            object oNumber = sNumberCol == sKeyCol ? Convert.ToString(300 + iNo) : Value(sNumberCol, "JV" + iNo), oName = Value(sNameCol, "查" + iNo);
            // The record is found again by its code, or, when there is no number column, by its
            // key set to 200 plus iNo.
            string sMark = sNumberCol ?? sKeyCol;
            object oMark = sNumberCol != null ? oNumber : (object)(200 + iNo);

            // Picks the first maintenance class that has a model, uses the same table, is not in
            // Cannot, and whose AddNew writes the number column.
            Type tCtl = Subclasses(typeof(ClsGy_Base_Ctl)).FirstOrDefault(c => !typeof(ClsGy_Base_View).IsAssignableFrom(c)
                && Field(Activator.CreateInstance(c), "oModel", "omodel") != null && ((ClsGy_Base_Ctl)Activator.CreateInstance(c)).MvarItemKey == sTable
                && !Cannot.ContainsKey(c.Name) && (sNumberCol == null || AddNewSource(c).Contains(sNumberCol)));
            Dictionary<string, string> oMap = tCtl == null ? ViewBase(sTable) : null;
            if (tCtl != null)
            {
                ClsGy_Base_Ctl oCtl = (ClsGy_Base_Ctl)Activator.CreateInstance(tCtl);
                object oModel = Field(oCtl, "oModel", "omodel");
                FillModel(oModel, "JV" + iNo, 700000 + iNo);
                // The list's own where conditions are copied into the model, with their quotes
                // trimmed, so the new record passes the list filter.
                foreach (KeyValuePair<string, string> p in oWhere) Set(oModel, p.Key, p.Value.Trim('\''));
                if (sNumberCol != null) Set(oModel, sNumberCol, oNumber);
                if (sNameCol != null) Set(oModel, sNameCol, oName);
                if (sNumberCol == null) Set(oModel, sKeyCol, oMark);
                oCtl.AddNew();
            }
            else
            {
                string sBase = sTable;
                Dictionary<string, string> oCols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (KeyValuePair<string, string> p in oWhere) oCols[p.Key] = p.Value;
                if (oMap != null)
                {
                    // 视图：列换成所读表的列，加上视图自己的条件
                    sBase = oMap[""];
                    foreach (string sCol in new[] { sKeyCol, sNumberCol, sNameCol }.Where(c => c != null))
                        if (!oMap.ContainsKey(sCol)) return "视图 " + sTable + " 的 " + sCol + " 不是 " + sBase + " 的列";
                    // The conditions are rebuilt under the table's column names, and the view's
                    // own where conditions are added to them.
                    oCols = oWhere.Where(p => oMap.ContainsKey(p.Key)).ToDictionary(p => oMap[p.Key], p => p.Value, StringComparer.OrdinalIgnoreCase);
                    foreach (KeyValuePair<string, string> p in oMap.Where(p => p.Key.StartsWith("="))) oCols[p.Key.Substring(1)] = p.Value;
                }
                Func<string, string> Col = c => oMap == null ? c : oMap[c];
                // When code and name come from the same table column, the name is made equal to
                // the code so that both reads expect the same value.
                if (sNumberCol != null && sNameCol != null && Col(sNumberCol) == Col(sNameCol)) oName = oNumber;
                if (sNumberCol != null) oCols[Col(sNumberCol)] = ClsModelValue(oNumber);
                if (sNameCol != null) oCols[Col(sNameCol)] = ClsModelValue(oName);
                if (sNumberCol == null) oCols[Col(sKeyCol)] = ClsModelValue(oMark);
                // The column list comes from the dictionary keys and the values from its values,
                // in the same order; the values are already SQL literals.
                new ClsCN().RunProc("insert into " + sBase + " (" + string.Join(",", oCols.Keys) + ") values(" + string.Join(",", oCols.Values) + ")");
                // 内码不是自增的表（K3 的表、扩展表）给一个内码
                if (ClsPub.isLong(Query("select " + sKeyCol + " from " + sTable + " where " + sMark + "=" + ClsModelValue(oMark)).Rows[0][0]) <= 0)
                    new ClsCN().RunProc("update " + sBase + " set " + Col(sKeyCol) + "=" + (700000 + iNo) + " where " + Col(sMark) + "=" + ClsModelValue(oMark));
            }
            // Without a number column the highest key is taken as the record just added.
            DataTable oFound = Query(sNumberCol == null ? "select max(" + sKeyCol + ") from " + sTable : "select " + sKeyCol + " from " + sTable + " where " + sMark + "=" + ClsModelValue(oMark));
            if (oFound.Rows.Count == 0) return "加的记录在 " + sTable + " 中按 " + sMark + " 找不到";
            long lngID = ClsPub.isLong(oFound.Rows[0][0]);

            // Each method name is paired with the argument it is called with.
            object[] oCalls = { "GetInfoByID", lngID, "GetInfoByNumber", oNumber, "GetInfoByName", oName };
            for (int i = 0; i < oCalls.Length; i += 2)
            {
                string sMethod = (string)oCalls[i];
                // GetInfoByID is always called. The others are skipped when there is no code
                // column. If the class does not declare a method itself, GetInfoByName is skipped
                // and the inherited GetInfoByNumber runs only for HNumber.
                if (i > 0 && (sNumberCol == null || t.GetMethod(sMethod, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) == null && (i == 4 || sNumberCol != "HNumber"))) continue;
                ClsGy_Base_View oShow = (ClsGy_Base_View)Activator.CreateInstance(t);
                // An int code such as 107 is passed as "107", so the overload chosen takes a
                // string; the ID stays a long.
                if (!(bool)Invoke(oShow, sMethod, oCalls[i + 1] is int ? (object)Convert.ToString(oCalls[i + 1]) : oCalls[i + 1])) return sMethod + "(" + oCalls[i + 1] + ") 返回 false";
                object oModel = Field(oShow, "omodel") ?? oShow.oModel;
                // 比较 GetInfo 由这几列所填的成员（未重写 GetInfo 的按同名列全填）
                Func<string, string> Member = c =>
                {
                    if (c == null) return null;
                    // Without an own GetInfo, the member is the property named like the column.
                    // Otherwise the source is searched for omodel.X = ...["column"] to find the
                    // member that column fills.
                    if (t.GetMethod("GetInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) == null) return tModel.GetProperty(c) != null ? c : null;
                    Match mm = Regex.Match(Source(t), @"omodel\s*\.\s*(\w+)\s*=[^;]*\[\s*""" + c + @"""\s*\]", RegexOptions.IgnoreCase);
                    return mm.Success ? mm.Groups[1].Value : null;
                };
                string sGot = string.Join("/", new[] { sKeyCol, sNumberCol, sNameCol }.Select(c => Member(c) == null ? "" : Convert.ToString(Get(oModel, Member(c)))));
                // Builds a string such as 700007/JV7/查7, with empty parts for columns that fill no
                // member, to compare with what was read.
                string sWant = string.Join("/", new[] { sKeyCol, sNumberCol, sNameCol }.Zip(new[] { lngID, oNumber, oName }, (c, v) => Member(c) == null ? "" : Convert.ToString(v)));
                if (sGot != sWant) return sMethod + " 读回 " + sGot + "，应为 " + sWant;
            }
            return null;
        }

        /// <summary>
        /// Strings become quoted literals and numbers stay bare.
        /// </summary>
        static string ClsModelValue(object o) { return o is string ? Q((string)o) : Convert.ToString(o); }

        /// <summary>
        /// 内码、代码列与帮助列表不同的类：GetInfoByID、GetInfoByNumber 所查的列
        /// </summary>
        static readonly Dictionary<string, string[]> ListOverride = new Dictionary<string, string[]>
        {
            // 月度核算记录以 HEntryID 为内码，不记代码（帮助列表的 HItemID/HNumber/HName 是照抄的）
            { "ClsGy_ClassTimePrjSub_View", new[] { "HEntryID" } },
            // 条码档案按条码 HBarCode 查
            { "ClsGy_BarCodeBill_View", new[] { "HItemID", "HBarCode" } },
            // 另一库的部门：以代码为内码（帮助列表没有内码列）
            { "ClsXF_Department_View", new[] { "HNumber", "HNumber", "HName" } },
        };

        /// <summary>
        /// 这里不测的类及原因（做不了本职，或查的是单据而不是基础资料）：测试列出，不算失败
        /// </summary>
        static readonly Dictionary<string, string> Cannot = new Dictionary<string, string>
        {
            { "ClsGy_BarCodeBill_Ctl", "AddNew、ModifyByID 的方法体是空的（条码由单据生成）" },
            // 按单据列表视图（hmainid、单据号）查单据，不是基础资料：要有单据才能查
            { "ClsK3_ICMOBill_View", "查 K3 生产任务单（h_v_Kf_ICMOBillList_K3 按 hmainid/单据号），要有单据" },
            { "ClsK3_MateOutBill_View", "查 K3 领料单（h_v_Kf_MateOutBillList_K3 按 hmainid/单据号），要有单据" },
            { "ClsKf_MateOutRequestBill_View", "查领料申请单（h_v_Kf_MateOutRequestBillList 按 hmainid/单据号），要有单据" },
        };

        [Fact]
        public void EveryBaseViewReadsARecordBackByIdNumberAndName()
        {
            List<string> oFails = new List<string>();
            int iNo = 0, iCount = 0;
            foreach (Type t in Subclasses(typeof(ClsGy_Base_View)))
            {
                iCount++;
                string sFail;
                if (Cannot.ContainsKey(t.Name)) { oOut.WriteLine("不测 " + t.Name + "：" + Cannot[t.Name]); continue; }
                try { sFail = RunView(t, ++iNo); }
                catch (Exception e) { sFail = e.GetType().Name + ": " + e.Message; }
                // Missing views are logged as not tested and are not counted as failures.
                if (sFail != null && sFail.StartsWith("缺视图")) oOut.WriteLine("不测 " + t.Name + "：" + sFail + "（视图还没有写）");
                else if (sFail != null) oFails.Add(t.Name + ": " + sFail);
            }
            oOut.WriteLine(iCount + " 个查询类，失败 " + oFails.Count + " 个");
            foreach (string s in oFails) oOut.WriteLine(s);
            Assert.True(oFails.Count == 0, string.Join("\n", oFails));
        }

        /// <summary>
        /// 职员：修改签约状态与签约日期后保存，再读出的是改后的值
        /// </summary>
        [Fact]
        public void EmployeeSigningIsSavedWhenTheEmployeeIsModified()
        {
            ClsGy_Employee_Ctl oCtl = new ClsGy_Employee_Ctl();
            oCtl.oModel.HNumber = "QY7701";
            oCtl.oModel.HName = "签约员";
            Assert.True(oCtl.AddNew());
            long lngID = IdOf("Gy_Employee", "QY7701");
            // HOldNumber is set to the unchanged code, as ModifyByID expects.
            oCtl.HOldNumber = "QY7701";
            oCtl.oModel.HSignStatus = true;
            oCtl.oModel.HSignDate = "2026-03-01";
            Assert.True(oCtl.ModifyByID(lngID));
            ClsGy_Employee_View oView = new ClsGy_Employee_View();
            Assert.True(oView.GetInfoByID(lngID));
            Assert.True(oView.omodel.HSignStatus);
            // The date is stored and read back as text, so it is compared after isDate conversion.
            Assert.Equal(new DateTime(2026, 3, 1), ClsPub.isDate(oView.omodel.HSignDate));
        }

        [Fact]
        public void OperatorIsAddedCheckedChangedUpdatedListedAndDeleted()
        {
            ClsUser oUser = new ClsUser { UserCode = "U01", UserName = "zhang", Psd = "pw1" };
            // The operator is added with code U01 and then checked by name and password.
            Assert.True(oUser.AddCzymc());
            Assert.Equal(1, oUser.CheckCzymc("zhang", "pw1").Tables[0].Rows.Count);
            Assert.Equal(0, oUser.CheckCzymc("zhang", "bad").Tables[0].Rows.Count);
            // A name holding quotes and an always-true condition must match no row.
            Assert.Equal(0, oUser.CheckCzymc("zhang' or '1'='1", "x").Tables[0].Rows.Count);

            ClsUser oChange = new ClsUser { UserCode = "U01", Psd = "pw2" };
            Assert.True(oChange.ChangePsd());
            // After the password change by code, the old password no longer matches.
            Assert.Equal(0, oUser.CheckCzymc("zhang", "pw1").Tables[0].Rows.Count);
            Assert.Equal(1, oUser.CheckCzymc("zhang", "pw2").Tables[0].Rows.Count);

            oUser.UserName = "li";
            oUser.Psd = "pw3";
            Assert.True(oUser.UpdateCzymc("U01"));
            Assert.Equal(1, oUser.CheckCzymc("li", "pw3").Tables[0].Rows.Count);
            // The list must show the operator U01 under the new name li.
            Assert.Contains(oUser.GetAllUser().Tables[0].Rows.Cast<DataRow>(), r => (string)r["Czybm"] == "U01" && (string)r["Czymc"] == "li");

            Assert.True(oUser.DeleteCzymc("U01"));
            // After the delete, U01 must no longer appear in the list.
            Assert.DoesNotContain(oUser.GetAllUser().Tables[0].Rows.Cast<DataRow>(), r => (string)r["Czybm"] == "U01");
        }
    }
}
