// Replacement (stand-in) for the EmbedIO package's web server, written from its callers in 002's EmbeddedWS.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace EmbedIO
{
    /// <summary>
    /// WebServer accepts requests from a System.Net.HttpListener on the configured prefix and hands
    /// each one, on its own task, to the handlers added through AddHandler, in the order they were
    /// added. The first handler that returns true ends the search, and if none does the request
    /// gets a 404. A thrown HttpException, or any other exception as a 500, becomes a plain-text
    /// error response unless the response stream is already open.
    /// </summary>
    public enum HttpListenerMode { EmbedIO }

    public enum WebServerState { Created, Loading, Listening, Stopped }

    public class WebServerStateChangedEventArgs : EventArgs
    {
        public WebServerStateChangedEventArgs(WebServerState newState) => NewState = newState;
        public WebServerState NewState { get; }
    }

    public class WebServerOptions
    {
        internal string UrlPrefix { get; private set; }

        public WebServerOptions WithUrlPrefix(string urlPrefix)
        {
            // In this stub each call replaces the single stored prefix, whereas EmbedIO's options
            // keep a list of URL prefixes and add to it.
            UrlPrefix = urlPrefix.EndsWith("/") ? urlPrefix : urlPrefix + "/";
            return this;
        }

        // Only the HttpListener-based mode exists here.
        public WebServerOptions WithMode(HttpListenerMode mode) => this;
    }

    /// <summary>Serves the URL prefix with System.Net.HttpListener; each request goes through the
    /// registered handlers in order until one takes it, else 404.</summary>
    public class WebServer : IDisposable
    {
        private readonly WebServerOptions _options = new WebServerOptions();
        private readonly List<Func<HttpContext, Task<bool>>> _handlers = new List<Func<HttpContext, Task<bool>>>();
        private HttpListener _listener;
        private volatile bool _disposed;

        public WebServer(Action<WebServerOptions> configure) => configure(_options);

        public event EventHandler<WebServerStateChangedEventArgs> StateChanged;

        public WebServerState State { get; private set; } = WebServerState.Created;

        // Sessions are accepted but nothing reads them.
        public WebServer WithLocalSessionManager() => this;

        internal WebServer AddHandler(Func<HttpContext, Task<bool>> handler)
        {
            _handlers.Add(handler);
            return this;
        }

        public async Task RunAsync(CancellationToken cancellationToken = default)
        {
            if (_disposed) throw new ObjectDisposedException(nameof(WebServer));
            SetState(WebServerState.Loading);
            for (var attempt = 1; ; attempt++)
            {
                _listener = new HttpListener();
                _listener.Prefixes.Add(_options.UrlPrefix);
                try
                {
                    _listener.Start();
                    break;
                }
                catch (ArgumentNullException) when (attempt < 10)
                {
                    // .NET's managed HttpListener throws this when a client is already waiting as it
                    // starts, and leaves its socket bound until it is finalized: collect it, then retry.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            SetState(WebServerState.Listening);
            using var registration = cancellationToken.Register(Dispose);
            try
            {
                while (true)
                {
                    HttpListenerContext listenerContext;
                    try
                    {
                        listenerContext = await _listener.GetContextAsync().ConfigureAwait(false);
                    }
                    catch (Exception) when (_disposed)
                    {
                        break;
                    }
                    _ = Task.Run(() => HandleAsync(new HttpContext(listenerContext)));
                }
            }
            finally
            {
                try { _listener.Close(); } catch (ObjectDisposedException) { }
                SetState(WebServerState.Stopped);
            }
        }

        private void SetState(WebServerState state)
        {
            State = state;
            StateChanged?.Invoke(this, new WebServerStateChangedEventArgs(state));
        }

        private async Task HandleAsync(HttpContext context)
        {
            try
            {
                var handled = false;
                foreach (var handler in _handlers)
                {
                    if (await handler(context).ConfigureAwait(false)) { handled = true; break; }
                }
                if (!handled) throw HttpException.NotFound();
            }
            catch (HttpException e)
            {
                WriteError(context, e.StatusCode, e.Message);
            }
            catch (Exception e)
            {
                WriteError(context, 500, e.Message);
            }
            finally
            {
                try { context.Response.Close(); } catch (Exception) { }
            }
        }

        private static void WriteError(HttpContext context, int status, string message)
        {
            if (context.ResponseStreamOpened) return; // too late to change the status
            try
            {
                var body = Encoding.UTF8.GetBytes(message ?? "");
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            if (_disposed) return;
            _disposed = true;
            try { _listener?.Close(); } catch (ObjectDisposedException) { }
        }
    }
}
