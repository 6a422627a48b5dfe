// Replacement (stand-in) for EmbedIO's Web API module (controllers, WithWebApi, [QueryField]), written from the callers in 002's EmbeddedWS.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using EmbedIO.Routing;
using Newtonsoft.Json;

namespace EmbedIO.WebApi
{
    /// <summary>Base of the controllers; a new instance serves each request.</summary>
    public abstract class WebApiController
    {
        public HttpContext HttpContext { get; internal set; }
        public HttpListenerRequest Request => HttpContext.Request;
        public HttpListenerResponse Response => HttpContext.Response;
    }

    /// <summary>Binds the parameter from the query string field of the same name (as plain parameters are).</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class QueryFieldAttribute : Attribute { }

    public static class WebApiExtensions
    {
        public static WebServer WithWebApi(this WebServer server, string baseRoute, Action<WebApiModule> configure)
        {
            var module = new WebApiModule(baseRoute);
            configure(module);
            return server.AddHandler(module.HandleAsync);
        }
    }

    public sealed class WebApiModule
    {
        private sealed class Endpoint
        {
            public Type Controller;
            public MethodInfo Method;
            public string Verb;
            public string[] Segments;
        }

        private readonly string _basePath;
        private readonly List<Endpoint> _endpoints = new List<Endpoint>();

        internal WebApiModule(string baseRoute) => _basePath = "/" + baseRoute.Trim('/');

        /// <summary>Registers T's public methods that carry [Route], in declaration order.</summary>
        public WebApiModule WithController<T>() where T : WebApiController, new()
        {
            var methods = typeof(T).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .OrderBy(m => m.MetadataToken);
            foreach (var method in methods)
            {
                var route = method.GetCustomAttribute<RouteAttribute>();
                if (route == null) continue;
                _endpoints.Add(new Endpoint
                {
                    Controller = typeof(T),
                    Method = method,
                    Verb = route.Verb.ToString().ToUpperInvariant(),
                    Segments = route.Route.Split('/', StringSplitOptions.RemoveEmptyEntries),
                });
            }
            return this;
        }

        internal async Task<bool> HandleAsync(HttpContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            if (_basePath != "/")
            {
                if (!path.StartsWith(_basePath, StringComparison.OrdinalIgnoreCase)) return false;
                path = path.Substring(_basePath.Length);
                if (path.Length > 0 && path[0] != '/') return false;
            }
            var segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();

            foreach (var endpoint in _endpoints)
            {
                if (endpoint.Verb != context.Request.HttpMethod) continue;
                var routeValues = Match(endpoint.Segments, segments);
                if (routeValues == null) continue;

                var controller = (WebApiController)Activator.CreateInstance(endpoint.Controller);
                controller.HttpContext = context;
                var args = endpoint.Method.GetParameters()
                    .Select(p => Bind(p, routeValues.TryGetValue(p.Name, out var v) ? v : context.Request.QueryString[p.Name]))
                    .ToArray();
                var result = endpoint.Method.Invoke(controller, BindingFlags.DoNotWrapExceptions, null, args, null);
                var returnType = endpoint.Method.ReturnType;
                if (result is Task task)
                {
                    await task.ConfigureAwait(false);
                    result = returnType.IsGenericType ? returnType.GetProperty("Result").GetValue(task) : null;
                }
                if (returnType != typeof(void) && returnType != typeof(Task) && !context.ResponseStreamOpened)
                {
                    var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = body.Length;
                    await context.OpenResponseStream().WriteAsync(body, 0, body.Length).ConfigureAwait(false);
                }
                return true;
            }
            return false;
        }

        private static Dictionary<string, string> Match(string[] template, string[] segments)
        {
            if (template.Length != segments.Length) return null;
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (var i = 0; i < template.Length; i++)
            {
                var t = template[i];
                // In this stub, a {name?} segment is still required and binds under the key
                // "name?", so the parameter named name gets no value. EmbedIO treats {name?} as an
                // optional parameter named name.
                if (t.StartsWith("{") && t.EndsWith("}")) values[t.Substring(1, t.Length - 2)] = segments[i];
                else if (!string.Equals(t, segments[i], StringComparison.OrdinalIgnoreCase)) return null;
            }
            return values;
        }

        // A missing value gives the parameter's declared default, else default(T); one that doesn't convert gives 400.
        private static object Bind(ParameterInfo parameter, string value)
        {
            var type = parameter.ParameterType;
            if (value == null)
            {
                if (parameter.HasDefaultValue) return parameter.DefaultValue;
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string) || type == typeof(object)) return value;
            try
            {
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
            }
            catch (Exception)
            {
                throw HttpException.BadRequest($"Cannot convert '{value}' for parameter {parameter.Name}.");
            }
        }
    }
}
