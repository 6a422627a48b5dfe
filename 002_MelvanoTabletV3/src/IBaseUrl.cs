/*
 * A contract with two string-returning methods, Get and GetAbsolute, for implementers to supply.
 */
namespace Melvano.TabletV3
{
    public interface IBaseUrl
    {
        string Get();
        string GetAbsolute();
    }
}
