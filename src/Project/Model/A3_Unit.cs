/*
 * Declares an empty model class that inherits everything from ClsGy_Base_Model.
 */
using DBUtility;
namespace Model
{
    public class ClsA3_Unit_Model : ClsGy_Base_Model
    {
        public ClsA3_Unit_Model() { }

    }
}
