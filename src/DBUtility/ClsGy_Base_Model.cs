/*
 * Common property set for code-style master records (inner ID, number, name, help and short codes,
 * tree position, stop flag and remark), which the model subclasses inherit.
 */
namespace DBUtility
{
    /// <summary>
    /// 基础资料（编码资料）实体基类
    /// </summary>
    public class ClsGy_Base_Model
    {
        public long HItemID { get; set; }
        public string HNumber { get; set; }
        public string HName { get; set; }
        public string HHelpCode { get; set; }
        public string HShortNumber { get; set; }
        public long HParentID { get; set; }
        public long HLevel { get; set; }
        /// <summary>
        /// HEndflag below reads and writes this same property, so both spellings always share one
        /// value.
        /// </summary>
        public bool HEndFlag { get; set; }
        /// <summary>
        /// 同 HEndFlag（部分调用方的写法）
        /// </summary>
        public bool HEndflag { get { return HEndFlag; } set { HEndFlag = value; } }
        public bool HStopflag { get; set; }
        public string HRemark { get; set; }
    }
}
