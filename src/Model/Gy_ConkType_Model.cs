using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ConkType_Model  故障类别设置
    /// </summary>
    public class ClsGy_ConkType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
