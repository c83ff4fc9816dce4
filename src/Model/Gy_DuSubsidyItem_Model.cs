/*
 * Describes one configurable item: caption, type strings, default value, length, order number, a
 * required flag, a system flag, and text naming a SQL column, table and search table.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_DuSubsidyItem_Model  扣补资料设置
    /// </summary>
    public class ClsGy_DuSubsidyItem_Model : ClsGy_Base_Model
    {
        #region Model

        public string HCaption { get; set; }
        public string HDataType { get; set; }
        public string HDefaultValue { get; set; }
        /// <summary>
        /// HLength is an int, unlike the long HSno beside it, and HMustSave and HSys default to
        /// false.
        /// </summary>
        public int HLength { get; set; }
        public bool HMustSave { get; set; }
        public string HSQLColumnName { get; set; }
        public string HSearch { get; set; }
        public string HSearchTable { get; set; }
        public long HSno { get; set; }
        public bool HSys { get; set; }
        public string HTable { get; set; }
        public string HType { get; set; }

        #endregion Model
    }
}
