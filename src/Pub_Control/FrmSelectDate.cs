/*
 * A small modal date-range picker. After showing it, the caller reads isSelected and MC1's
 * SelectionStart and SelectionEnd. isSelected becomes true only through the OK button, so closing
 * the window any other way leaves it false.
 */
using System;
using System.Windows.Forms;

namespace Pub_Control
{
    /// <summary>
    /// 日期范围选择窗口：在 MC1 中选定起止日期，确定后 isSelected 为真
    /// </summary>
    public class FrmSelectDate : Form
    {
        public MonthCalendar MC1 = new MonthCalendar();
        public bool isSelected;

        public FrmSelectDate()
        {
            Text = "选择日期";
            StartPosition = FormStartPosition.CenterParent;
            // A limit of 366 days lets one selection span a full leap year.
            MC1.MaxSelectionCount = 366;
            MC1.Dock = DockStyle.Top;
            Button cmdOK = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            cmdOK.Click += (s, e) => { isSelected = true; Close(); };
            Controls.Add(cmdOK);
            Controls.Add(MC1);
            AcceptButton = cmdOK;
            ClientSize = new System.Drawing.Size(MC1.Width + 20, MC1.Height + cmdOK.Height + 10);
        }
    }
}
