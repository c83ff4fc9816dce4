
/*
 * Holds grid layout settings per module and user. The header keeps bill type, module name, user id
 * and display sizes such as font size, row heights and frozen columns. Each entry line stores one
 * cell's name, decimals, alignment, edit state and hidden state.
 */
namespace Model
{
    /// <summary>
    ///ClsXt_ModuleParameterMain  模块参数设置 表头
    /// </summary>
    public class ClsXt_ModuleParameterMain
    {
        #region Model

        public string HBillType { get; set; }
        public long HContextHeight { get; set; }
        public long HFontSize { get; set; }
        public long HFreezeCol { get; set; }
        public long HHeadHeight { get; set; }
        public long HInterID { get; set; }
        public string HModuleName { get; set; }
        public string HSelTotal { get; set; }
        public string HSortFlag { get; set; }
        public long HUserID { get; set; }

        #endregion Model
    }

    /// <summary>
    ///ClsXt_ModuleParameterSub  模块参数设置 表体
    /// </summary>
    public class ClsXt_ModuleParameterSub
    {
        #region Model

        public string HCellName { get; set; }
        /// <summary>
        /// HDecimal is a long count of decimal places. HDuiQi and HEditFlag are unrestricted
        /// strings, so their allowed values are set by whichever code reads them.
        /// </summary>
        public long HDecimal { get; set; }
        public string HDuiQi { get; set; }
        public string HEditFlag { get; set; }
        public long HEntryID { get; set; }
        public bool HHideFlag { get; set; }
        public long HInterID { get; set; }

        #endregion Model
    }
}
