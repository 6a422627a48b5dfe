/*
 * Handles a POST that passes a `ThirdPartyApp` request body to the platform's
 * `IBaseAppIntegration` service and returns that service's reply as text.
 */
using System;
using System.Threading.Tasks;
using System.IO;
using EmbedIO;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using Xamarin.Forms;
using Melvano.TabletV3.Models;
using Melvano.TabletV3.Shared;
using Melvano.TabletV3.Utilities;
namespace Melvano.TabletV3.EmbeddedWS.Controllers
{
    public sealed class DeviceController : WebApiController
    {
        public static DeviceController Instance;

        public DeviceController()
        {
            Instance = this;
        }

        [Route(EmbedIO.HttpVerbs.Post, "/Device/CallScribe")]
        public async Task<string> CallScribe(object scribeParams)
        {
            String resp = "NOACTION";
		    try
		    {
                // The body is read from the request context; the `scribeParams` argument is not
                // read.
                var data = await HttpContext.GetRequestDataAsync<ThirdPartyApp>();
				IBaseAppIntegration integration = DependencyService.Get<IBaseAppIntegration>();
                // On UWP the data reaches the integration through a `params.txt` file in device
                // storage, and `CallScribe` gets null. If `MelvanoApp.Instance` is null, the
                // response stays `NOACTION`.
                if (Device.RuntimePlatform == "UWP") 
                {
                    // there is Scribe handler on the Device
                    if (MelvanoApp.Instance != null) {
						File.WriteAllText(MelvanoApp.Instance.Device.StoragePath + "/params.txt", data.ToJSON());
						resp = await integration.CallScribe(null);
					}
                }
                // On iOS the data is passed directly, and the reply is also shown through the
                // progress UI. Platforms other than UWP and iOS return `NOACTION`.
                if (Device.RuntimePlatform == Device.iOS)
                {
                     resp = await integration.CallScribe(data);
                    HybridApp.Instance.UIProgressNotify(resp);
                }
            }
            catch (Exception e)
		    {
                // An exception becomes the response text instead of an HTTP error.
                resp = e.Message + " " + e.StackTrace;
            }
            return resp;
        }

    }
}
