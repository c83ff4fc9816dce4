using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_SupSort_Model  供应类别设置
    /// </summary>
    public class ClsGy_SupSort_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
