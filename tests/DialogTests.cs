/*
 * Drives the WinForms look-up dialogs from tests. DialogDriver.Run executes each step on its own
 * STA thread. Before a step opens a modal dialog, OnDialog arms a timer that ticks inside that
 * dialog's message loop. The timer finds the new form and acts on it, usually through PickAndOK.
 * It closes any other new form and records that form's text in Errors, which Run then throws. The
 * tests seed K3 reference rows once, then check what F7 and RefreshView hand back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SQLHelper;
using Xunit;

namespace DAL.Tests
{
    /// <summary>
    /// 查询条件窗体（job 7）：条件格按 F7 打开帮助列表，选中的资料填入比较值；帮助列表（job 2）把选中的记录交回 omodel
    /// </summary>
    [Collection("db")]
    public class DialogTests
    {
        /// <summary>
        /// oLock and bData make AddData insert its rows at most once per process, because the
        /// database outlives each test.
        /// </summary>
        static readonly object oLock = new object();
        static bool bData;

        static void AddData()
        {
            lock (oLock)
            {
                if (bData) return;
                ClsCN oCn = new ClsCN();
                oCn.RunProc("insert into t_Stock (FItemID, FNumber, FName) values (9201, 'HV-WH01', '成品仓')");
                oCn.RunProc("insert into t_Stock (FItemID, FNumber, FName) values (9202, 'HV-WH02', '原料仓')");
                oCn.RunProc("insert into t_Supplier (FItemID, FNumber, FName) values (9201, 'HV-KS01', 'K3供应商甲')");
                oCn.RunProc("insert into t_Supplier (FItemID, FNumber, FName) values (9202, 'HV-KS02', 'K3供应商乙')");
                oCn.RunProc("insert into t_MeasureUnit (FMeasureUnitID, FNumber, FName) values (9201, 'HV-U01', '件')");
                oCn.RunProc("insert into t_ICItem (FItemID, FNumber, FName, FModel, FUnitID) values (9201, 'HV-KM01', '轴承', 'B-6204', 9201)");
                oCn.RunProc("insert into t_ICItem (FItemID, FNumber, FName, FModel, FUnitID) values (9202, 'HV-KM02', '齿轮', 'G-40', 9201)");
                bData = true;
            }
        }

        /// <summary>
        /// 条件行“字段名称”为 sField，在比较值格按 F7，帮助列表中选代码为 sPick 的一行
        /// </summary>
        static object PressF7(Pub_Control.frmBillQueryCondition_Base oForm, string sField, string sPick)
        {
            object oValue = null;
            DialogDriver.Run(() =>
            {
                oForm.Show();
                DataGridView grd = oForm.grdCondition;
                // Cell 2 holds the field name, cell 3 the comparison, and cell 4 the value that F7
                // fills.
                grd.Rows.Add("", "", sField, "=", "", "");
                grd.CurrentCell = grd.Rows[0].Cells[4];
                // The handler must be armed before the key press, because the look-up opens
                // modally and the key press does not return until the look-up closes.
                DialogDriver.OnDialog<Pub_Control.frmHlpInfo>(f => DialogDriver.PickAndOK(f, f.grdShow, sPick));
                // OnKeyDown is protected, so it is invoked by reflection to deliver F7 to the grid
                // as if it were typed.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grd, new object[] { new KeyEventArgs(Keys.F7) });
                oValue = grd.Rows[0].Cells[4].Value;
                oForm.Close();
            });
            return oValue;
        }

        [Fact]
        public void F7InAConditionCellFillsItFromTheLookUp()
        {
            AddData();
            // The warehouse-code field receives the picked code. The supplier field receives the
            // name of the row that was picked by the code HV-KS02.
            Assert.Equal("HV-WH02", PressF7(new frmBillQueryCondition_New(), "仓库代码", "HV-WH02"));
            Assert.Equal("K3供应商乙", PressF7(new frm_S_BillQueryCondition_New(), "供应商", "HV-KS02"));
        }

        [Fact]
        public void RefreshViewReturnsThePickedRecord()
        {
            AddData();
            ClsK3_Material_View oView = new ClsK3_Material_View();
            bool bOK = false;
            DialogDriver.Run(() =>
            {
                DialogDriver.OnDialog<Pub_Control.frmHlpInfo>(f => DialogDriver.PickAndOK(f, f.grdShow, "HV-KM02"));
                bOK = oView.RefreshView();
            });
            Assert.True(bOK);
            // The unit name and ID come from unit 9201, which material HV-KM02 refers to.
            Assert.Equal(9202, oView.omodel.HItemID);
            Assert.Equal("齿轮", oView.omodel.HName);
            Assert.Equal("G-40", oView.omodel.HModel);
            Assert.Equal("件", oView.omodel.HUnitName);
            Assert.Equal(9201, oView.omodel.HUnitID);
        }

        /// <summary>
        /// 基类的帮助列表不显示首列的内码 HItemID
        /// </summary>
        [Fact]
        public void BaseHelpListHidesTheItemID()
        {
            new ClsCN().RunProc("insert into Gy_BigArea (HNumber, HName) values ('BA7730', '华东区')");
            ClsGy_BigArea_View oView = new ClsGy_BigArea_View();
            bool bOK = false, bShown = true;
            DialogDriver.Run(() =>
            {
                // Visibility is read before picking, because PickAndOK closes the form.
                DialogDriver.OnDialog<Pub_Control.frmHlpInfo>(f => { bShown = f.grdShow.Columns["HItemID"].Visible; DialogDriver.PickAndOK(f, f.grdShow, "BA7730"); });
                bOK = oView.RefreshView();
            });
            Assert.True(bOK);
            Assert.False(bShown);
            Assert.Equal("华东区", oView.oModel.HName);
        }
    }

    /// <summary>
    /// 在一个界面线程上运行测试步骤；模态对话框由定时器找到后代为操作并关闭
    /// </summary>
    static class DialogDriver
    {
        /// <summary>
        /// Errors is shared by every handler of the step, so it is cleared first. WinForms controls
        /// need an STA thread. A step still running after 90 seconds fails with a timeout, and a
        /// step's exception is rethrown with the original as its inner exception.
        /// </summary>
        public static void Run(Action oStep)
        {
            Errors.Clear();
            Exception oError = null;
            Thread oThread = new Thread(() =>
            {
                try { oStep(); }
                catch (Exception e) { oError = e; }
            });
            oThread.SetApartmentState(ApartmentState.STA);
            oThread.Start();
            if (!oThread.Join(TimeSpan.FromSeconds(90))) throw new TimeoutException("界面线程未结束");
            if (oError != null) throw new Exception(oError.Message, oError);
            if (Errors.Count > 0) throw new Exception("出现了别的对话框：" + string.Join("；", Errors));
        }

        /// <summary>
        /// 等待 T 类型的窗体出现并对它执行 oAct；其他对话框（如出错提示）记下内容后关闭；操作出错时关闭窗体，错误在 Run 结束后抛出
        /// </summary>
        public static void OnDialog<T>(Action<T> oAct) where T : Form
        {
            // A WinForms timer ticks on this thread only while a message loop runs, such as the
            // loop of the modal dialog opened next.
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer { Interval = 200 };
            List<Form> oBefore = new List<Form>();
            // Forms already visible now are ignored, so only forms opened after arming are
            // handled.
            foreach (Form f in Application.OpenForms) if (f.Visible) oBefore.Add(f);
            int iTicks = 0;
            oTimer.Tick += (s, e) =>
            {
                iTicks++;
                // The open forms are copied first, because closing a form changes
                // Application.OpenForms during the loop.
                foreach (Form f in new List<Form>(FormsOpen()))
                {
                    if (!f.Visible || oBefore.Contains(f)) continue;
                    if (f is T)
                    {
                        oTimer.Stop();
                        // The form is closed in finally even when oAct throws, so a failed action
                        // does not leave a modal dialog blocking the thread.
                        try { oAct((T)f); }
                        finally { if (f.Visible) f.Close(); }
                        return;
                    }
                    Errors.Add(f.GetType().Name + "：" + AllText(f));
                    f.Close();
                }
                // After more than 100 ticks, about 20 seconds, the timer stops even if no T
                // appeared.
                if (iTicks > 100) oTimer.Stop();
            };
            oTimer.Start();
        }

        public static readonly List<string> Errors = new List<string>();

        static IEnumerable<Form> FormsOpen()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        static string AllText(Control c)
        {
            string s = c.Text;
            foreach (Control o in c.Controls) s += " " + AllText(o);
            return s.Trim();
        }

        /// <summary>
        /// 在列表中选中含 sValue 的各行（第一行设为当前行），点“确定”
        /// </summary>
        public static void PickAndOK(Form oForm, DataGridView grd, params string[] sValues)
        {
            // Each row is selected once, on the first cell whose text equals any of sValues. The
            // first matching row also becomes the current row, at its first visible column,
            // because DataGridView rejects a hidden current cell.
            grd.ClearSelection();
            bool bFirst = true;
            foreach (DataGridViewRow oRow in grd.Rows)
                foreach (DataGridViewCell oCell in oRow.Cells)
                    if (Array.IndexOf(sValues, Convert.ToString(oCell.Value)) >= 0)
                    {
                        if (bFirst) grd.CurrentCell = oRow.Cells[FirstVisible(grd)];
                        bFirst = false;
                        oRow.Selected = true;
                        break;
                    }
            Click(oForm, "确定");
        }

        static int FirstVisible(DataGridView grd)
        {
            // Columns are scanned in index order. 0 is returned when every column is hidden.
            foreach (DataGridViewColumn c in grd.Columns) if (c.Visible) return c.Index;
            return 0;
        }

        public static bool Click(Control c, string sText)
        {
            // Searches depth-first for the first Button whose text matches exactly, clicks it and
            // stops.
            foreach (Control o in c.Controls)
            {
                if (o is Button && o.Text == sText) { ((Button)o).PerformClick(); return true; }
                if (Click(o, sText)) return true;
            }
            return false;
        }
    }
}
