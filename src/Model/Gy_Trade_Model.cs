using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Trade_Model  所属行业设置
    /// </summary>
    public class ClsGy_Trade_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
