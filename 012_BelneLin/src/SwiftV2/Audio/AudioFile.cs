/*
 * Base for in-memory audio payloads, with factory methods that choose a concrete wrapper from a
 * file extension or a codec. Create by file name reads the whole file and dispatches on the
 * extension. A .tna payload is opened with TnaAudioReader; its first channel's codec selects
 * either raw AMBE or reader.GetPcm8000X16 output, and the codec-based Create then picks the
 * subclass. Subclasses supply the payload, codec, extension and frame slicing.
 */
using System;
using System.IO;

namespace BelneLin.SwiftV2.Audio
{
    public abstract class AudioFile
    {
        protected AudioFile(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; }

        public abstract byte[] Payload { get; }

        public override string ToString()
        {
            return Filename;
        }


        public static AudioFile Create(string fileName)
        {
            byte[] payload = File.ReadAllBytes(fileName);

            return Create(fileName, payload);
        }

        public static AudioFile Create(string fileName, byte[] payload)
        {
            string fileExt = Path.GetExtension(fileName);
            // A name with no extension is rejected before the switch. The comparison below ignores
            // case and surrounding spaces, so "clip.WAV" matches.
            if (string.IsNullOrEmpty(fileExt))
                throw new ArgumentOutOfRangeException(nameof(fileName), fileName, "Unsupported file type.");

            switch (fileExt.Trim().ToLowerInvariant())
            {
                case ".wav":
                    return WavAudio.ParseWav(fileName, payload);

                case ".tna":
                    {
                        using (var reader = new TnaAudioReader(payload))
                        {
                            // Only the first session's first channel decides the codec; an empty
                            // session list or a session with no channels makes this indexing
                            // throw.
                            AudioCodecInfo codec = reader.GetSessions()[0].Channels[0].Codec;
                            return Create(fileName, codec, codec.Id == AudioCodecInfo.C_AMBE_CODEC ? reader.GetRawAmbe() : reader.GetPcm8000X16());
                        }
                    }

                default:
                    throw new ArgumentOutOfRangeException(nameof(fileName), fileName, "Unsupported file type.");
            }
        }

        public static AudioFile Create(string fileName, AudioCodecInfo codec, byte[] payload)
        {
            switch (codec.Id)
            {
                // All G.711 and PCM ids wrap the payload unchanged in Pcm8K16AudioFile, whose
                // GetAudioCodecInfo reports PCM8k whatever codec came in.
                case AudioCodecInfo.C_PCMU_CODEC:
                case AudioCodecInfo.C_PCMA_CODEC:
                case AudioCodecInfo.C_PCM_CODEC_8000:
                case AudioCodecInfo.C_PCM_CODEC_16000:
                case AudioCodecInfo.C_PCM_CODEC_22050:
                case AudioCodecInfo.C_PCM_CODEC_44100:
                    return new Pcm8K16AudioFile(fileName, payload);

                case AudioCodecInfo.C_AMBE_CODEC:
                    return new SwiftAmbeAudioFile(fileName, payload);

                default:
                    throw new ArgumentOutOfRangeException(nameof(codec), codec, "Unsupported codec");
            }
        }

        public abstract string GetExtention();

        public abstract AudioCodecInfo GetAudioCodecInfo();

        public abstract AudioFile GetFrames(int offset, int frameSizeMs);

        public abstract byte[] GetBytes();
    }
}
