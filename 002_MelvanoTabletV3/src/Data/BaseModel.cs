/*
 * Empty model class that derives from ModelMethods and adds only a public parameterless
 * constructor.
 */
namespace Melvano.TabletV3.Data
{
    public class BaseModel : ModelMethods
    {
        public BaseModel()
        {
        }
    }
}
