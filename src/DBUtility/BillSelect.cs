/*
 * Plain holders for one picked source-bill row. Both carry the same five fields, but BillSelect_A3
 * keeps the main and sub IDs as strings rather than long.
 */
namespace DBUtility
{
    /// <summary>
    /// 源单选择列表中选中的一行
    /// </summary>
    public class BillSelect
    {
        public string BillNo;
        public long BillMainID;
        public long BillSubID;
        public string BillTitle;
        public string BillType;
    }

    /// <summary>
    /// A3 源单选择列表中选中的一行（内码为字符）
    /// </summary>
    public class BillSelect_A3
    {
        public string BillNo;
        public string BillMainID;
        public string BillSubID;
        public string BillTitle;
        public string BillType;
    }
}
