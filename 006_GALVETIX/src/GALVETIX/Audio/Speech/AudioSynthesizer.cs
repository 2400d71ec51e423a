using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Speech.AudioFormat;
using System.Speech.Synthesis;

namespace GALVETIX.Audio.Speech
{
    /// <summary>
    /// Represents an object for synthesis speech.
    /// </summary>
    public static class AudioSynthesizer
	{
        /// <summary>
        /// Generates a speech for specified text.
        /// </summary>
        /// <param name="text">The text to generate.</param>
        /// <param name="pauseBeforeMs">The delay (in milliseconds) before to generate an speech.</param>
        /// <param name="pauseAfterMs">The delay (in milliseconds) after to generate a speech.</param>
        /// <param name="voiceName">The name of the synthesizer voice. If it is not specified, then it uses the default voice.</param>
        public static AudioDataInfo GenerateSpeech(string text, int pauseBeforeMs = 0, int pauseAfterMs = 0, string voiceName = null)
		{
			// The speech is rendered as 16-bit mono PCM and then converted to the memory storage
			// codec.
			var codec = AudioCodecInfo.GetBestPcmCodec(AudioCodecInfo.StoreMemory.SampleRate);
            using (var soundStream = new MemoryStream())
            {
                if (pauseBeforeMs > 0)
                {
                    // Writes silence at 16 bytes per millisecond, which is 16-bit mono at 8000 Hz,
                    // independent of the chosen codec.
                    var len = pauseBeforeMs * 16;
                    soundStream.Write(new byte[len], 0, len);
                }

                using (var syntz = new SpeechSynthesizer())
                {
                    if (!string.IsNullOrWhiteSpace(voiceName))
                    {
                        var name = syntz.GetInstalledVoices().FirstOrDefault(b => b.VoiceInfo.Name == voiceName);
                        if (name != null)
                            syntz.SelectVoice(name.VoiceInfo.Name);
                    }

                    syntz.SetOutputToAudioStream(soundStream, new SpeechAudioFormatInfo(EncodingFormat.Pcm, codec.SampleRate, 16, 1, codec.SampleRate * 2, 2, new byte[0]));
                    syntz.Speak(text);
                }

				//-----------
				const int frameSize = 320;
				var tail = (int)(soundStream.Length % frameSize);
				if (tail > 0)
					soundStream.Write(new byte[frameSize - tail], 0, frameSize - tail);


                if (pauseAfterMs > 0)
                {
                    var len = codec.GetFrameSize(pauseAfterMs);
                    soundStream.Write(new byte[len], 0, len);
                }

                var res = new AudioDataInfo(codec, soundStream.ToArray());
                res.ChangeCodec(AudioCodecInfo.StoreMemory);
                return res;
            }
		}

        /// <summary>
        /// Gets a list of all voices.
        /// </summary>
        /// <returns>The voices.</returns>
        public static IEnumerable<string> GetAllVoices()
        {
            // The synthesizer stays alive until enumeration finishes or the enumerator is
            // disposed.
            using (var syntz = new SpeechSynthesizer())
                foreach (var t in syntz.GetInstalledVoices().Where(v => v.Enabled).OrderBy(v => v.VoiceInfo.Name))
                    yield return t.VoiceInfo.Name;
        }
    }
}
