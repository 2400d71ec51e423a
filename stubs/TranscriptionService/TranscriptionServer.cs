// Stands in for an OpenAI-compatible transcription service (POST multipart model/language/
// temperature/prompt/file, Bearer key; answers {"text": ...}). It recognises the posted file with
// Debian's sox (to 16 kHz mono 16-bit WAV) and pocketsphinx (US English model) and answers the
// words found; it keeps the last request's fields for the caller to look at.
// It listens on 127.0.0.1 only; point TranscriptorConfig.Url at Url.
using System;
using System.Collections.Generic;
using System.Diagnostics;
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
        public string Url { get; }
        /// <summary>The form fields of the last request, but the file.</summary>
        public Dictionary<string, string> LastFields { get; private set; } = new Dictionary<string, string>();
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
                var file = parse(ctx.Request.ContentType, body.ToArray());
                Interlocked.Increment(ref Requests);
                try { json = "{\"text\":\"" + recognise(file) + "\"}"; }
                catch (Exception e)
                {
                    ctx.Response.StatusCode = 500;
                    json = "{\"error\":{\"message\":\"" + e.Message + "\"}}";
                }
            }
            var bytes = Encoding.UTF8.GetBytes(json);
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        const string Model = "/usr/share/pocketsphinx/model/en-us/";

        /// <summary>The words pocketsphinx finds in the sound file (empty for silence).</summary>
        static string recognise(byte[] file)
        {
            var name = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(name, file);
                run("sox", $"-V1 -D {name} -r 16000 -c 1 -b 16 -e signed-integer {name}.wav");
                var words = run("pocketsphinx_continuous", $"-infile {name}.wav -hmm {Model}en-us -lm {Model}en-us.lm.bin -dict {Model}cmudict-en-us.dict -logfn /dev/null");
                return string.Join(" ", words.Split(new[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            finally { File.Delete(name); File.Delete(name + ".wav"); }
        }

        /// <summary>Runs a tool; gives back its output, or throws when it fails.</summary>
        static string run(string tool, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                var output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException(tool + " failed: " + p.ExitCode);
                return output;
            }
        }

        /// <summary>Splits a multipart/form-data body into its named parts; gives back the file.</summary>
        byte[] parse(string contentType, byte[] body)
        {
            byte[] file = null;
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
                    file = Encoding.GetEncoding(28591).GetBytes(value);
                else
                    fields[name] = value;
            }
            LastFields = fields;
            return file;
        }
    }
}
