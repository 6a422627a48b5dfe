/*
 * A contract with one method, Get, that returns a string.
 */
namespace Melvano.TabletV3
{
    public interface IBaseAppDataUrl
    {
        string Get();
    }
}
