/*
 * Declares an empty class; its instances carry no data.
 */
using Melvano.TabletV3.Data;

namespace Melvano.TabletV3.Models
{
    public class TableModel
    {
        
    }
}
