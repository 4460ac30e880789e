// Stand-in for Kno2.ApiTestClient.Core: the API settings and the addresses of the Kno2 REST resources.
using System;

namespace Kno2.ApiTestClient.Core
{
    public enum FileType
    {
        Native = 0,
        Pdf = 1,
    }

    public class ApiConfig
    {
        /// <summary>Connection settings: the service address and the client credentials.</summary>
        public class Settings
        {
            public string baseUri;
            public string clientId;
            public string clientSecret;
            public string appId;
            public string authUri = "oauth/token";
            public string emrSessionValue;

            /// <summary>Relative address of the message search (inbound, unprocessed messages first).</summary>
            public static Uri getMessageSearchUri(bool isIntake, bool isProcessed, int pageSize, int pageStart)
            {
                string query = "api/messages/search?isIntake=" + isIntake.ToString().ToLowerInvariant()
                    + "&isProcessed=" + isProcessed.ToString().ToLowerInvariant()
                    + "&pageSize=" + pageSize + "&pageStart=" + pageStart;
                return new Uri(query, UriKind.Relative);
            }
        }

        private readonly Settings settings;

        public ApiConfig(Settings settings)
        {
            this.settings = settings ?? new Settings();
        }

        public Uri BaseUri { get { return new Uri(EnsureSlash(settings.baseUri)); } }
        public string ClientId { get { return settings.clientId; } }
        public string ClientSecret { get { return settings.clientSecret; } }
        public string AppId { get { return settings.appId; } }
        public Uri AuthUri { get { return new Uri(settings.authUri, UriKind.RelativeOrAbsolute); } }
        public string EmrSessionValue { get { return settings.emrSessionValue; } }

        public bool credentialsEqual(ApiConfig other)
        {
            if (other == null) return false;
            return string.Equals(settings.baseUri, other.settings.baseUri)
                && string.Equals(settings.clientId, other.settings.clientId)
                && string.Equals(settings.clientSecret, other.settings.clientSecret)
                && string.Equals(settings.appId, other.settings.appId)
                && string.Equals(settings.authUri, other.settings.authUri)
                && string.Equals(settings.emrSessionValue, other.settings.emrSessionValue);
        }

        public Uri ReleaseTypes() { return Rel("api/releasetypes"); }
        public Uri DocumentSources() { return Rel("api/documentsources"); }
        public Uri MessagesUri() { return Rel("api/messages"); }
        public Uri MessageSendUri(string messageId) { return Rel("api/messages/" + Esc(messageId) + "/send"); }
        public Uri MessageReadEventUri(string messageId) { return Rel("api/messages/" + Esc(messageId) + "/read"); }
        public Uri MessageStatusUri(string messageId) { return Rel("api/messages/" + Esc(messageId) + "/status"); }
        public Uri AttachmentsUri(string messageId) { return Rel("api/messages/" + Esc(messageId) + "/attachments"); }
        public Uri AttachmentsUri(string messageId, string attachmentId) { return Rel("api/messages/" + Esc(messageId) + "/attachments/" + Esc(attachmentId)); }
        public Uri AttachmentReadUri(string messageId, string attachmentId) { return Rel("api/messages/" + Esc(messageId) + "/attachments/" + Esc(attachmentId) + "/read"); }

        private static Uri Rel(string path) { return new Uri(path, UriKind.Relative); }
        private static string Esc(string s) { return Uri.EscapeDataString(s ?? ""); }
        private static string EnsureSlash(string s)
        {
            if (string.IsNullOrEmpty(s)) throw new InvalidOperationException("Kno2 base address is not set");
            return s.EndsWith("/") ? s : s + "/";
        }
    }
}
