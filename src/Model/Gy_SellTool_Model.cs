using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SellTool_Model  营销工具设置
    /// </summary>
    public class ClsGy_SellTool_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
