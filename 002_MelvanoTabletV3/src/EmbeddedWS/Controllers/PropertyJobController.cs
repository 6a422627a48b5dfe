/*
 * Serves GET /PropertyJob/GetPropertyJobs, returning every PropertyJob row whose Status is 0 from
 * the database at AppLocalServer.BoundDatabasePath, the path that SQLController.SelectDatabase
 * sets.
 */
using Melvano.TabletV3.Data;
using Melvano.TabletV3.EmbeddedWS.Controllers;
using Melvano.TabletV3.Models;
using EmbedIO;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Linq;

namespace Melvano.TabletV3.EmbeddedWS.Controllers
{
    public sealed class PropertyJobController : WebApiController
    {
        [Route(HttpVerbs.Get, "/PropertyJob/GetPropertyJobs")]
        public async Task<List<PropertyJob>> GetPropertyJobs()
        {
            // Awaiting Task.Delay(0) completes at once, so the query below runs synchronously.
            await Task.Delay(0).ConfigureAwait(false);

            List<PropertyJob> resp = new List<PropertyJob>();

            // A new context is opened per request and disposed before returning; ToList runs
            // inside the using so the rows exist after disposal.
            using (MelvanoDBContext db = new MelvanoDBContext(AppLocalServer.BoundDatabasePath))
            {
                resp = db.PropertyJobs.Where(row => row.Status == 0).ToList();
            }

            return resp;
        }
    }
}
