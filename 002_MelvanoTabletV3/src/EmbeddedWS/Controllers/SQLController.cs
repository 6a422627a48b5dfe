/*
 * Exposes HTTP endpoints for the embedded server that bind the app to a database file and pass SQL
 * requests on to DatabaseManager. SelectDatabase stores the chosen path in AppLocalServer's static
 * fields, which other controllers read when they open a context, so it must run before queries are
 * sent against a newly chosen file. The other POST handlers each deserialize an SQLRequest body
 * and return DatabaseManager's result. On any exception they log it and return the message and
 * stack trace as the response body instead of failing the request.
 */
using EmbedIO;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using Melvano.TabletV3.Models;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

using Melvano.TabletV3.EmbeddedWS;
using Melvano.TabletV3.Shared;

using ICSharpCode.SharpZipLib.Zip;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using SQLite;
using System.IO;

using Melvano.TabletV3.Data;

using Xamarin.Forms;
using Melvano.TabletV3.EmbeddedWS.Controllers;

namespace Melvano.TabletV3.EmbeddedWS.Controllers
{
    public sealed class SQLController : WebApiController
    {
        /// <summary>
        /// Refers to the most recently constructed controller; each constructor call overwrites it.
        /// </summary>
        public static SQLController Instance;

        private DatabaseManager DBMngr = null;

        public SQLController()
        {
            // Each controller instance gets its own DatabaseManager, which every SQL handler below
            // calls.
            DBMngr = new DatabaseManager();

            Instance = this;

        }

        [Route(HttpVerbs.Post, "/SQL/SelectDatabase")]
        public async Task<string> SelectDatabase()
        {
            String resp = "";

            try
            {
                // The body is deserialized into a string dictionary; a missing DatabaseName or
                // DatabasePath key throws KeyNotFoundException, which the catch turns into error
                // text.
                var data = await HttpContext.GetRequestDataAsync<Dictionary<String, String>>();
                String DBName = data["DatabaseName"];
                String DBPath = data["DatabasePath"];

                // Both static fields change before the file write below, so if the write fails the
                // new database is still bound while the caller receives error text.
                AppLocalServer.BoundDatabasePath = DBPath + "/" + DBName;
                AppLocalServer.BoundDatabaseName = DBName;

                // Overwrites DBN.txt under BoundFilePath with only the database name.
                File.WriteAllText(AppLocalServer.BoundFilePath + "/DBN.txt", DBName);

                // Only the returned copy has backslashes swapped for forward slashes: for
                // DatabasePath C:\data and DatabaseName m.db, BoundDatabasePath stays C:\data/m.db
                // and the response is C:/data/m.db.
                resp = AppLocalServer.BoundDatabasePath.Replace(@"\", "/");
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                // Errors come back as the response body rather than being thrown to the web
                // server.
                resp = ex.Message + " \n " + ex.StackTrace;
            }

            return resp;
        }

        [Route(HttpVerbs.Post, "/SQL/ExecuteQuery")]
        public async Task<object> ExecuteQuery()
        {
            object resp = new object();

            try
            {
                SQLRequest req = await HttpContext.GetRequestDataAsync<SQLRequest>();
                // Returns whatever DatabaseManager.ExecuteQuery produces for the request,
                // serialized by the Web API layer.
                resp = DBMngr.ExecuteQuery(req);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                // Because the catch returns text, a caller has to tell an error string apart from
                // a real result; every handler below follows the same pattern.
                return ex.Message + " \n " + ex.StackTrace;
            }

            return resp;
        }


        [Route(HttpVerbs.Post, "/SQL/ExecuteNonQuery")]
        public async Task<object> ExecuteNonQuery()
        {
            object resp = -1;

            try
            {
                SQLRequest req = await HttpContext.GetRequestDataAsync<SQLRequest>();
                // Same flow as ExecuteQuery, with the work handed to
                // DatabaseManager.ExecuteNonQuery.
                resp = DBMngr.ExecuteNonQuery(req);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                return ex.Message + " \n " + ex.StackTrace;
            }

            return resp;
        }

        [Route(HttpVerbs.Post, "/SQL/InsertRecord")]
        public async Task<object> InsertRecord()
        {
            object resp = -1;

            try
            {
                SQLRequest req = await HttpContext.GetRequestDataAsync<SQLRequest>();
                resp = DBMngr.InsertRecord(req);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                return ex.Message + " \n " + ex.StackTrace;
            }

            return resp;
        }

        [Route(HttpVerbs.Post, "/SQL/UpdateRecord")]
        public async Task<object> UpdateRecord()
        {
            object resp = -1;

            try
            {
                SQLRequest req = await HttpContext.GetRequestDataAsync<SQLRequest>();
                resp = DBMngr.UpdateRecord(req);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                return ex.Message + " \n " + ex.StackTrace;
            }

            return resp;
        }

        [Route(HttpVerbs.Post, "/SQL/DeleteRecord")]
        public async Task<object> DeleteRecord()
        {
            object resp = -1;

            try
            {
                SQLRequest req = await HttpContext.GetRequestDataAsync<SQLRequest>();
                resp = DBMngr.DeleteRecord(req);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                return ex.Message + " \n " + ex.StackTrace;
            }

            return resp;
        }

        [Route(HttpVerbs.Post, "/SQL/SelectRecords")]
        public async Task<object> SelectRecords()
        {
            object resp;

            try
            {
                SQLRequest req = await HttpContext.GetRequestDataAsync<SQLRequest>();
                resp = DBMngr.SelectRecords(req);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + " " + ex.StackTrace);
                return ex.Message + " \n " + ex.StackTrace;
            }

            return resp;
        }


    }
}
