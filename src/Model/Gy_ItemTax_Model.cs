using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ItemTax_Model  税目资料设置
    /// </summary>
    public class ClsGy_ItemTax_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
