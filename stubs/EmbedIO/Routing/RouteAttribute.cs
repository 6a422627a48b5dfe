// Replacement (stand-in) for EmbedIO's [Route] attribute, written from the controllers in 002's EmbeddedWS.
using System;

namespace EmbedIO.Routing
{
    /// <summary>Marks a controller method as answering the verb on the template (relative to the
    /// Web API's base route); {name} segments bind to the parameter of that name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RouteAttribute : Attribute
    {
        public RouteAttribute(HttpVerbs verb, string route)
        {
            Verb = verb;
            Route = route;
        }

        public HttpVerbs Verb { get; }
        public string Route { get; }
    }
}
