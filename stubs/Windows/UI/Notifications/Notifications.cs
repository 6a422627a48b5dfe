// Stand-in for WinRT Windows.UI.Notifications (toasts and badges): a shown toast prints "toast: <its text>", a badge update "badge: <value>" and a badge clear "badge: clear" on standard output.
using System;
using System.Linq;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    /// <summary>
    /// Only ToastImageAndText01 and BadgeNumber exist here. WinRT's template enums have more
    /// members, such as ToastText01 and BadgeGlyph.
    /// </summary>
    public enum ToastTemplateType
    {
        ToastImageAndText01,
    }

    public enum BadgeTemplateType
    {
        BadgeNumber,
    }

    public static class ToastNotificationManager
    {
        public static XmlDocument GetTemplateContent(ToastTemplateType type) => XmlDocument.Parse(
            "<toast><visual><binding template=\"" + type + "\"><image id=\"1\" src=\"\"/><text id=\"1\"></text></binding></visual></toast>");

        public static ToastNotifier CreateToastNotifier() => new ToastNotifier();
    }

    public sealed class ToastNotification
    {
        public ToastNotification(XmlDocument content) { Content = content; }

        public XmlDocument Content { get; }
    }

    public sealed class ToastNotifier
    {
        internal ToastNotifier() { }

        public void Show(ToastNotification notification)
        {
            var texts = notification.Content.Document.GetElementsByTagName("text").Cast<global::System.Xml.XmlNode>().Select(t => t.InnerText);
            Console.WriteLine("toast: " + string.Join(" ", texts));
        }
    }

    public static class BadgeUpdateManager
    {
        public static XmlDocument GetTemplateContent(BadgeTemplateType type) => XmlDocument.Parse("<badge value=\"\"/>");

        public static BadgeUpdater CreateBadgeUpdaterForApplication() => new BadgeUpdater();
    }

    public sealed class BadgeNotification
    {
        public BadgeNotification(XmlDocument content) { Content = content; }

        public XmlDocument Content { get; }
    }

    public sealed class BadgeUpdater
    {
        internal BadgeUpdater() { }

        public void Update(BadgeNotification notification) =>
            Console.WriteLine("badge: " + notification.Content.Document.DocumentElement.GetAttribute("value"));

        public void Clear() => Console.WriteLine("badge: clear");
    }
}
