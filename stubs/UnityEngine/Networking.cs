// Stand-ins for Unity's UnityWebRequest, WWWForm and JsonUtility. A request is a real HTTP POST,
// sent to ServerAddress (this machine's game-server stand-in) in place of the scheme and host the
// game names; with no address set, no request leaves and it ends in a network error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            using (var doc = JsonDocument.Parse(json)) return (T)Read(doc.RootElement, typeof(T));
        }

        static object Read(JsonElement e, Type type)
        {
            if (e.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (type == typeof(int)) return e.GetInt32();
            if (type == typeof(long)) return e.GetInt64();
            if (type == typeof(float)) return e.GetSingle();
            if (type == typeof(double)) return e.GetDouble();
            if (type == typeof(bool)) return e.GetBoolean();
            object result = Activator.CreateInstance(type);
            if (e.ValueKind != JsonValueKind.Object) return result;
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (e.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(result, Read(v, f.FieldType));
            return result;
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler { public string text { get; internal set; } }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        // The scheme and host (with port) of this machine's game-server stand-in, e.g. http://127.0.0.1:5080.
        public static string ServerAddress;
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        string url;
        WWWForm form;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public static UnityWebRequest Post(string uri, WWWForm postData) { return new UnityWebRequest { url = uri, form = postData }; }
        // Unity frees the request's native side here; the stand-in holds nothing to free.
        public void Dispose() { }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            if (string.IsNullOrEmpty(ServerAddress)) isNetworkError = true;
            else
            {
                var target = new Uri(url);
                string local = ServerAddress.TrimEnd('/') + target.PathAndQuery;
                try
                {
                    var response = client.PostAsync(local, new FormUrlEncodedContent(form.fields)).GetAwaiter().GetResult();
                    isHttpError = !response.IsSuccessStatusCode;
                    downloadHandler.text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                }
                catch (Exception) { isNetworkError = true; }
            }
            op.isDone = true;
            return op;
        }
    }
}
