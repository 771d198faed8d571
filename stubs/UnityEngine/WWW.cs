// Stands in for the Unity engine's WWW and WWWForm; with no network here, a request goes to the handler a stand-in registered for the URL's host.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine {
    public class WWW : YieldInstruction {
        /// <summary>The servers on this machine's network, by host: each takes the URL and the posted body and answers the text.</summary>
        public static readonly Dictionary<string, Func<string, byte[], string>> hosts = new Dictionary<string, Func<string, byte[], string>>();

        public string error;
        public string text;
        public bool isDone;

        public WWW(string url) : this(url, null, null) {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, null) {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
            Func<string, byte[], string> server;
            if (hosts.TryGetValue(new Uri(url).Host, out server)) {
                text = server(url, postData);
            } else {
                error = "Cannot resolve destination host";
            }
            isDone = true;
        }

        internal override bool done { get { return isDone; } }
    }

    public class WWWForm {
        private readonly List<string> fields = new List<string>();

        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }

        public void AddField(string fieldName, string value) {
            fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
        }

        public void AddField(string fieldName, int i) {
            AddField(fieldName, i.ToString());
        }
    }
}
