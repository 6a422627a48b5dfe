/*
 * An empty Web API controller whose constructor stores the most recently created instance in a
 * static field.
 */
using EmbedIO;
using EmbedIO.Routing;
using EmbedIO.WebApi;

namespace Melvano.TabletV3.EmbeddedWS.Controllers
{
    public sealed class CameraController : WebApiController
    {
        public static CameraController Instance;

        public CameraController()
        {
            Instance = this;
        }
    }
}
