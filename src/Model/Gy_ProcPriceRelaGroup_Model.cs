using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ProcPriceRelaGroup_Model  定额归集组设置
    /// </summary>
    public class ClsGy_ProcPriceRelaGroup_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
