using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_DeductItem_Model  扣款设置
    /// </summary>
    public class ClsGy_DeductItem_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
