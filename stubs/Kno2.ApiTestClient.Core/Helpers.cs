// Stand-in for Kno2.ApiTestClient.Core: the HTTP calls of the Kno2 REST API (JSON over HttpClient, OAuth2 client credentials).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Kno2.ApiTestClient.Core.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Kno2.ApiTestClient.Core.Helpers
{
    public static class HttpClientHelper
    {
        /// <summary>
        /// A client for the API at baseUri that sends and accepts mediaType, signed in with a bearer
        /// token fetched from authUri with the given grant type and client credentials.
        /// </summary>
        public static HttpClient CreateHttpClient(Uri baseUri, string mediaType, string clientId, string clientSecret, string appId, Uri authUri, string grantType, string emrSessionValue)
        {
            HttpClient client = new HttpClient();
            client.BaseAddress = baseUri;
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));
            if (!string.IsNullOrEmpty(appId)) client.DefaultRequestHeaders.Add("appid", appId);
            if (!string.IsNullOrEmpty(emrSessionValue)) client.DefaultRequestHeaders.Add("emrsession", emrSessionValue);

            Uri tokenUri = authUri.IsAbsoluteUri ? authUri : new Uri(baseUri, authUri);
            var form = new Dictionary<string, string> { { "grant_type", grantType } };
            using (var request = new HttpRequestMessage(HttpMethod.Post, tokenUri))
            {
                string basic = Convert.ToBase64String(Encoding.UTF8.GetBytes((clientId ?? "") + ":" + (clientSecret ?? "")));
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", basic);
                request.Content = new FormUrlEncodedContent(form);
                HttpResponseMessage response = client.SendAsync(request).Result;
                string body = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException("Kno2 token request failed: " + (int)response.StatusCode + " " + body);
                string token = (string)JObject.Parse(body)["access_token"];
                if (string.IsNullOrEmpty(token)) throw new HttpRequestException("Kno2 token response holds no access_token");
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            return client;
        }
    }

    /// <summary>
    /// The API calls. A failed call throws an HttpRequestException; the error tracker of the
    /// caller is passed along untouched.
    /// </summary>
    public static class ApiHelper
    {
        public static ReleasetypeRoot RequestReleaseTypes<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri)
        {
            return Get<ReleasetypeRoot>(client, uri);
        }

        public static DocumentSourceResource[] RequestDocumentSources<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri)
        {
            return Get<DocumentSourceResource[]>(client, uri);
        }

        public static MessageResource RequestMessageDraft<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri)
        {
            return Send<MessageResource>(client, HttpMethod.Post, uri, new StringContent("{}", Encoding.UTF8, "application/json"));
        }

        public static AttachmentResource UploadAttachment<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri, string fileName, AttachmentResource attachment)
        {
            var content = new MultipartFormDataContent();
            var file = new ByteArrayContent(attachment.NativeFileBytes ?? new byte[0]);
            file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            content.Add(file, "file", fileName ?? attachment.NativeFileName ?? "attachment");
            var meta = new AttachmentResource
            {
                NativeFileName = attachment.NativeFileName,
                DocumentType = attachment.DocumentType,
                AttachmentMeta = attachment.AttachmentMeta,
            };
            content.Add(new StringContent(JsonConvert.SerializeObject(meta), Encoding.UTF8, "application/json"), "attachment");
            return Send<AttachmentResource>(client, HttpMethod.Post, uri, content);
        }

        public static AttachmentResource RequestAttachmentMetadata<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri)
        {
            return Get<AttachmentResource>(client, uri);
        }

        public static byte[] RequestAttachment<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri, string mediaType)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                request.Headers.Accept.Clear();
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(mediaType));
                HttpResponseMessage response = client.SendAsync(request).Result;
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException("GET " + uri + " failed: " + (int)response.StatusCode);
                return response.Content.ReadAsByteArrayAsync().Result;
            }
        }

        public static void SendRelease<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri, MessageResource message)
        {
            Send<JToken>(client, HttpMethod.Post, uri, Json(message));
        }

        public static IEnumerable<MessageResource> RequestUnprocessedIntakeMessages<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri)
        {
            JToken result = Get<JToken>(client, uri);
            if (result == null) return null;
            // the search answers with a page object ({ "items": [...] }) or a bare array
            JToken items = result.Type == JTokenType.Object ? (result["items"] ?? result["Items"]) : result;
            if (items == null) return Enumerable.Empty<MessageResource>();
            return items.ToObject<List<MessageResource>>();
        }

        public static void RequesetMessageReadEvent<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri, string messageId, string subject)
        {
            var body = new JObject { { "messageId", messageId }, { "subject", subject } };
            Send<JToken>(client, HttpMethod.Put, uri, new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json"));
        }

        public static void RequestAttachmentReadEvent<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri)
        {
            Send<JToken>(client, HttpMethod.Put, uri, new StringContent("{}", Encoding.UTF8, "application/json"));
        }

        public static MessageDeliveryStatus RequestMessageStatus<TErrorTracker>(ref TErrorTracker errorTracker, HttpClient client, Uri uri, string messageId)
        {
            MessageDeliveryStatus status = Get<MessageDeliveryStatus>(client, uri);
            if (status != null && status.messageId == null) status.messageId = messageId;
            return status;
        }

        private static StringContent Json(object o)
        {
            return new StringContent(JsonConvert.SerializeObject(o), Encoding.UTF8, "application/json");
        }

        private static T Get<T>(HttpClient client, Uri uri)
        {
            return Send<T>(client, HttpMethod.Get, uri, null);
        }

        private static T Send<T>(HttpClient client, HttpMethod method, Uri uri, HttpContent content)
        {
            using (var request = new HttpRequestMessage(method, uri))
            {
                request.Content = content;
                HttpResponseMessage response = client.SendAsync(request).Result;
                string body = response.Content == null ? null : response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException(method + " " + uri + " failed: " + (int)response.StatusCode + " " + body);
                if (string.IsNullOrWhiteSpace(body)) return default(T);
                return JsonConvert.DeserializeObject<T>(body);
            }
        }
    }
}
