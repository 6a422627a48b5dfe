/*
 * A contract for an async CallScribe taking any object, plus CloseApp and OpenURL.
 */
using System.Threading.Tasks;

namespace Melvano.TabletV3
{
    public interface IBaseAppIntegration
    {
        Task<string> CallScribe(object prm);
        void CloseApp();
        void OpenURL(string Address);
    }
}
