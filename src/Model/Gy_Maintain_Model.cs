using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_Maintain_Model  保养项目设置
    /// </summary>
    public class ClsGy_Maintain_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
