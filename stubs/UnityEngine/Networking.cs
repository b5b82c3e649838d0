// Engine stand-in (not Unity): WWWForm, UnityWebRequest as a real HTTP POST, and JsonUtility for public fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
        public void AddField(string name, int value) { AddField(name, value.ToString(CultureInfo.InvariantCulture)); }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            object o = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, o);
            return o;
        }

        // Fills the public fields (and lists of them) found in the JSON; [NonSerialized] fields are left alone.
        public static void FromJsonOverwrite(string json, object target)
        {
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json ?? ""); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                Fill(doc.RootElement, target);
            }
        }

        static void Fill(JsonElement e, object target)
        {
            // Only public fields are filled here. Unity's JsonUtility also fills private fields
            // marked [SerializeField], which this stub leaves unchanged.
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.IsDefined(typeof(NonSerializedAttribute), false) || !e.TryGetProperty(f.Name, out JsonElement v)) continue;
                f.SetValue(target, Value(v, f.FieldType, f.GetValue(target)));
            }
        }

        static object Value(JsonElement v, Type t, object current)
        {
            try
            {
                if (t == typeof(string)) return v.ValueKind == JsonValueKind.Null ? null : v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
                if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
                if (t == typeof(int)) return (int)v.GetDouble();
                if (t == typeof(float)) return (float)v.GetDouble();
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(t);
                    if (v.ValueKind == JsonValueKind.Array)
                        foreach (JsonElement item in v.EnumerateArray()) list.Add(Value(item, t.GetGenericArguments()[0], null));
                    return list;
                }
                // Array, enum, double and long fields end up here and keep their current value in
                // this stub, whereas Unity's JsonUtility reads such fields from the JSON.
                if (v.ValueKind != JsonValueKind.Object) return current;
                object o = current ?? Activator.CreateInstance(t, true);
                Fill(v, o);
                return o;
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is FormatException)
            {
                return current;
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task task;
        public override bool isDone => task == null || task.IsCompleted;
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        readonly string url;
        readonly WWWForm form;
        public int timeout { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(string url, WWWForm form) { this.url = url; this.form = form; }

        public static UnityWebRequest Post(string url, WWWForm form) { return new UnityWebRequest(url, form); }

        // Requests sent and not finished yet.
        internal static int inFlight;

        /// <summary>
        /// Nothing stops a second send, since each call starts another POST. Unity throws when the
        /// same request is sent a second time.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            System.Threading.Interlocked.Increment(ref inFlight);
            return new UnityWebRequestAsyncOperation { task = Task.Run(Send) };
        }

        async Task Send()
        {
            using var cancel = new System.Threading.CancellationTokenSource();
            if (timeout > 0) cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            try
            {
                using var response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields), cancel.Token);
                downloadHandler.text = await response.Content.ReadAsStringAsync(cancel.Token);
                if (response.IsSuccessStatusCode) result = Result.Success;
                else { error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase; result = Result.ProtocolError; }
            }
            catch (OperationCanceledException) { error = "Request timeout"; result = Result.ConnectionError; }
            catch (Exception e) { error = "Cannot connect to destination host (" + e.Message + ")"; result = Result.ConnectionError; }
            finally { System.Threading.Interlocked.Decrement(ref inFlight); }
        }

        /// <summary>
        /// Does nothing in this stub. Unity's Dispose releases the request's resources, and the
        /// request must not be used afterwards.
        /// </summary>
        public void Dispose() { }
    }
}
