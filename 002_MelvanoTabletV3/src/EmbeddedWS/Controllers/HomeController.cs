using System;
using EmbedIO;
using EmbedIO.WebApi;
using EmbedIO.Routing;
using System.Reflection;

namespace  Melvano.TabletV3.EmbeddedWS.Controllers
{
    /// <summary>
    /// A controller that reports the assembly version.
    /// </summary>
    /// <seealso cref="EmbedIO.WebApi.WebApiController" />
    public sealed class HomeController : WebApiController
    {
        [Route(EmbedIO.HttpVerbs.Get, "/version")]
        public object GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }
    }
}
