using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ICBomGroup_Model  BOM组
    /// </summary>
    public class ClsGy_ICBomGroup_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
