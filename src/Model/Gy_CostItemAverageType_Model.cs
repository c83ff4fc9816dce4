
/*
 * Plain link between HCostItemID and HAverageTypeID, with process name and HWIPFlag text. It has
 * no base class, so no shared fields come with it.
 */
namespace Model
{
    /// <summary>
    ///ClsGy_CostItemAverageType_Model  成本项目分配标准
    /// </summary>
    public class ClsGy_CostItemAverageType_Model
    {
        #region Model

        public long HAverageTypeID { get; set; }
        public long HCostItemID { get; set; }
        public string HProcName { get; set; }
        public string HWIPFlag { get; set; }

        #endregion Model
    }
}
