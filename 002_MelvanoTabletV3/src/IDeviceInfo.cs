/*
 * A contract with a single method, UUID, which returns a string.
 */
namespace Melvano.TabletV3
{
    public interface IDeviceInfo
    {
        string UUID();
    }
}
