/*
 * Serves GET /SystemUser/GetUsers, returning every SystemUser row whose Status is 0 from the
 * database at AppLocalServer.BoundDatabasePath.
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
    public sealed class SystemUserController : WebApiController
    {
        [Route(HttpVerbs.Get, "/SystemUser/GetUsers")]
        public async Task<List<SystemUser>> GetUsers()
        {
            // Awaiting a zero delay completes at once, so the query runs synchronously.
            await Task.Delay(0).ConfigureAwait(false);

            List<SystemUser> resp = new List<SystemUser>();

            // A new context per request; the list is materialized before the using disposes it.
            using (MelvanoDBContext db = new MelvanoDBContext(AppLocalServer.BoundDatabasePath))
            {
                resp = db.SystemUsers.Where(row => row.Status == 0).ToList();
            }

            return resp;
        }
    }
}
