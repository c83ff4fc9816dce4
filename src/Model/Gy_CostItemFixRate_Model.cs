
/*
 * Holds HFixRate per HCostItemID and process name. The rate is a double with no range check, plus
 * a free-text remark.
 */
namespace Model
{
    /// <summary>
    ///ClsGy_CostItemFixRate_Model  成本项目固定分配率
    /// </summary>
    public class ClsGy_CostItemFixRate_Model
    {
        #region Model

        public long HCostItemID { get; set; }
        public string HCountRemark { get; set; }
        public double HFixRate { get; set; }
        public string HProcName { get; set; }

        #endregion Model
    }
}
