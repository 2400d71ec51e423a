// Stands in for System.Speech (SpeechSynthesizer, InstalledVoice, VoiceInfo, SpeechAudioFormatInfo),
// which Mono lacks: speech is rendered by Debian's espeak-ng (`espeak-ng --stdout`), its 16-bit
// WAV output resampled to the asked PCM rate and written to the output stream without a header.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Speech.AudioFormat;

namespace System.Speech.AudioFormat
{
    public enum EncodingFormat { Pcm = 1 }

    public class SpeechAudioFormatInfo
    {
        public SpeechAudioFormatInfo(EncodingFormat encodingFormat, int samplesPerSecond, int bitsPerSample, int channelCount, int averageBytesPerSecond, int blockAlign, byte[] formatSpecificData)
        {
            EncodingFormat = encodingFormat;
            SamplesPerSecond = samplesPerSecond;
            ChannelCount = channelCount;
        }
        public EncodingFormat EncodingFormat { get; }
        public int SamplesPerSecond { get; }
        public int ChannelCount { get; }
    }
}

namespace System.Speech.Synthesis
{
    public class VoiceInfo
    {
        internal VoiceInfo(string name, string id) { Name = name; Id = id; }
        public string Name { get; }
        public string Id { get; }
    }

    public class InstalledVoice
    {
        internal InstalledVoice(VoiceInfo info) { VoiceInfo = info; }
        public VoiceInfo VoiceInfo { get; }
        public bool Enabled { get; set; } = true;
    }

    public sealed class SpeechSynthesizer : IDisposable
    {
        Stream m_output;
        SpeechAudioFormatInfo m_format;
        string m_voice;

        public void Dispose() { m_output = null; }

        /// <summary>The voices espeak-ng lists: the name is its voice name, the id its language.</summary>
        public ReadOnlyCollection<InstalledVoice> GetInstalledVoices()
        {
            var lines = Text.Encoding.UTF8.GetString(run("--voices", null)).Split('\n').Skip(1);
            return lines.Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(p => p.Length >= 4)
                .Select(p => new InstalledVoice(new VoiceInfo(p[3], p[1]))).ToList().AsReadOnly();
        }

        public void SelectVoice(string name)
        {
            var voice = GetInstalledVoices().FirstOrDefault(v => v.VoiceInfo.Name == name);
            if (voice == null)
                throw new ArgumentException("Voice not installed: " + name);
            m_voice = voice.VoiceInfo.Id;
        }

        public void SetOutputToAudioStream(Stream audioDestination, SpeechAudioFormatInfo formatInfo)
        {
            m_output = audioDestination;
            m_format = formatInfo;
        }

        public void Speak(string textToSpeak)
        {
            var wav = run("--stdout --stdin" + (m_voice == null ? "" : " -v " + m_voice), textToSpeak);
            // RIFF: find the "fmt " and "data" chunks.
            int rate = 22050, pos = 12, dataPos = wav.Length, dataLen = 0;
            while (pos + 8 <= wav.Length)
            {
                var id = Text.Encoding.ASCII.GetString(wav, pos, 4);
                int len = BitConverter.ToInt32(wav, pos + 4);
                if (id == "fmt ") rate = BitConverter.ToInt32(wav, pos + 12);
                if (id == "data") { dataPos = pos + 8; dataLen = Math.Min(wav.Length - dataPos, len < 0 ? int.MaxValue : len); break; }
                pos += 8 + len;
            }
            var src = new short[dataLen / 2];
            Buffer.BlockCopy(wav, dataPos, src, 0, src.Length * 2);
            var dst = new short[(int)((long)src.Length * m_format.SamplesPerSecond / rate)];
            for (int i = 0; i < dst.Length; i++)
            {
                double x = (double)i * rate / m_format.SamplesPerSecond;
                int j = (int)x;
                double f = x - j;
                dst[i] = (short)(src[j] * (1 - f) + (j + 1 < src.Length ? src[j + 1] : 0) * f);
            }
            var bytes = new byte[dst.Length * 2];
            Buffer.BlockCopy(dst, 0, bytes, 0, bytes.Length);
            m_output.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Runs espeak-ng with the text (if any) on its input; gives back its output.</summary>
        static byte[] run(string args, string text)
        {
            var psi = new ProcessStartInfo("espeak-ng", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Write(text ?? "");
                p.StandardInput.Close();
                var ms = new MemoryStream();
                p.StandardOutput.BaseStream.CopyTo(ms);
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new InvalidOperationException("espeak-ng failed: " + p.ExitCode);
                return ms.ToArray();
            }
        }
    }
}
