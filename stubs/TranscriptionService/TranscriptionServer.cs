// Stands in for an OpenAI-compatible transcription service (POST multipart model/language/
// temperature/prompt/file, Bearer key; answers {"text": ...}). It cannot recognise speech: it
// answers the set Text, and keeps the last request's fields for the caller to look at.
// It listens on 127.0.0.1 only; point TranscriptorConfig.Url at Url.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TranscriptionService
{
    public class TranscriptionServer : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();

        /// <summary>The key the service takes; any other gets 401 with an error message.</summary>
        public string Key { get; set; } = "sk-proj-standin";
        /// <summary>The text every accepted request gets back.</summary>
        public string Text { get; set; } = "transcribed";
        public string Url { get; }
        /// <summary>The form fields of the last request (the file as its byte count).</summary>
        public Dictionary<string, string> LastFields { get; private set; } = new Dictionary<string, string>();
        public byte[] LastFile { get; private set; }
        public int Requests;

        public TranscriptionServer()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Url = "http://127.0.0.1:" + port + "/v1/audio/transcriptions";
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            new Thread(serve) { IsBackground = true }.Start();
        }

        public void Dispose() { try { m_listener.Close(); } catch { } }

        void serve()
        {
            while (m_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_listener.GetContext(); } catch { return; }
                try { answer(ctx); } catch { }
            }
        }

        void answer(HttpListenerContext ctx)
        {
            var body = new MemoryStream();
            ctx.Request.InputStream.CopyTo(body);
            string json;
            if (ctx.Request.Headers["Authorization"] != "Bearer " + Key)
            {
                ctx.Response.StatusCode = 401;
                json = "{\"error\":{\"message\":\"Incorrect API key provided: sk-proj-****\"}}";
            }
            else
            {
                parse(ctx.Request.ContentType, body.ToArray());
                Interlocked.Increment(ref Requests);
                json = "{\"text\":\"" + Text + "\"}";
            }
            var bytes = Encoding.UTF8.GetBytes(json);
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>Splits a multipart/form-data body into its named parts.</summary>
        void parse(string contentType, byte[] body)
        {
            var fields = new Dictionary<string, string>();
            var boundary = contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
            var text = Encoding.GetEncoding(28591).GetString(body);
            foreach (var part in text.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                int head = part.IndexOf("\r\n\r\n");
                int n = part.IndexOf("name=");
                if (head < 0 || n < 0)
                    continue;
                var name = part.Substring(n + 5).Split(';', '\r')[0].Trim('"');
                var value = part.Substring(head + 4, part.Length - head - 6);
                if (name == "file")
                    LastFile = Encoding.GetEncoding(28591).GetBytes(value);
                else
                    fields[name] = value;
            }
            LastFields = fields;
        }
    }
}
