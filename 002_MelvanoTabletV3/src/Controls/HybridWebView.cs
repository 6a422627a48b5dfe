using System;
using Xamarin.Forms;

namespace Melvano.TabletV3.Controls
{
    /// <summary>
    /// A web view whose page can post messages to native code; the platform renderer hands each
    /// message to InvokeAction.
    /// </summary>
    public class HybridWebView : WebView
    {
        private Action<string> action;

        public void RegisterAction(Action<string> callback)
        {
            action = callback;
        }

        public void InvokeAction(string data)
        {
            action?.Invoke(data);
        }
    }
}
