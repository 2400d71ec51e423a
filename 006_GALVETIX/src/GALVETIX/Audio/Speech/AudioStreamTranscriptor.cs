/*
 * Turns a stream of audio packets into text. Each packet is recoded to PCM and checked for voice,
 * then appended to a memory stream through an AudioWriter, along with a margin of trailing
 * silence. When enough silence follows enough written audio, or the block grows too long, the
 * block is queued, and transcriptInternalAsync posts it as a multipart request with a bearer key
 * to the configured URL. Recognised text is added to a rolling prompt that is sent with later
 * requests, and it is raised through Transcripted with the block's start timestamp. Dispose sends
 * the last block and puts off cleanup while requests are still pending.
 */
using Newtonsoft.Json.Linq;
using GALVETIX.Audio.Filters;
using GALVETIX.Audio.Utils;
using GALVETIX.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace GALVETIX.Audio.Speech
{
    /// <summary>
    /// Represents an audio transcriptor of stream type for converting audio to text.
    /// </summary>
	public class AudioStreamTranscriptor
	{ 
		/// <summary>
		/// Initialize a new instance of this object.
		/// </summary>
		/// <param name="ssrc">The source identity.</param>
		public AudioStreamTranscriptor(uint ssrc)
		{
            m_ssrc = ssrc;
            m_stream = new MemoryStream();
            m_writer = new AudioWriter(m_stream, false);
            // Records the stream length once the writer exists, so each block reset keeps whatever
            // bytes the writer wrote at creation.
            m_headerLength = (int)m_stream.Length;

			// Audio of any incoming codec is recoded to the PCM codec at the writer's sample rate,
			// so the writer and the voice detector see one format.
			m_recoder = new AudioRecoder(AudioCodecInfo.GetBestPcmCodec(m_writer.Codec.SampleRate));
            m_voiceDetector = new Filters.AudioVoiceDetector(m_recoder.Codec.SampleRate);

            // Transcript only enqueues blocks; the HTTP request runs later in the queue callback.
            m_queue = new WQueueAsync<(uint Timestamp, byte[] Data)>(transcriptInternalAsync);
            m_queue.StartQueue();
        }

        /// <summary>
        /// Free the object resources.
        /// </summary>
        public void Dispose()
		{
			// The first call pushes null data through Transcript to force the pending block out.
			// Later calls skip this because m_disposed is already set.
			if (!m_disposed)
				Transcript(null, null, 0);
			m_disposed = true;

			// While a request is pending, cleanup is left to the finally block of
			// transcriptInternalAsync, which calls Dispose again once the queue is empty.
			if (m_inProgress)
				return;
            Transcriptor.ReleaseClient(m_client);
            m_client = null;

			try { m_queue?.StopForce(); }
			catch { }
			try { m_recoder?.Dispose(); }
			catch { }
			try { m_voiceDetector?.Dispose(); }
			catch { }

            m_client = null;
			m_queue = null;
			m_recoder = null;
            m_voiceDetector = null;
        }


        /// <summary>
        /// Raised when a text has been changed.
        /// </summary>
        public event EventHandler<SrtDataEventArgs> Transcripted
		{
			add { e_transcripted += value; }
			remove { e_transcripted -= value; }
		}


        /// <summary>
        /// Adds the sample audio data for transcript.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="timestamp">The sample index timestamp.</param>
        public void Transcript(AudioCodecInfo codec, byte[] data, uint timestamp)
        {
            if (m_disposed)
                return;

			var config = Transcriptor.Config;
			if (!config.IsEnabled)
				return;

            if (data != null)
            {
				var d = m_recoder.Recode(codec, data);
                if (d == null || d.Length == 0)
					return;

				// t is the frame's duration. m_totalTime counts every frame of the block, voiced
				// or silent, while m_blockTime counts only the frames that were written.
				var t = m_recoder.Codec.GetFrameTime(d);
				m_totalTime += t;

                if (m_voiceDetector.Detect(d))
                {
                    m_writer.Write(m_recoder.Codec, d);
                    m_blockTime += t;
                    m_novoiceTime = TimeSpan.Zero;

                    // A timestamp of 0 means no frame has been written to this block yet, so the
                    // first written frame sets the block start.
                    if (m_timestamp == 0)
                        m_timestamp = timestamp;
                }
                else
                {
                    // Silence is still written until 1200 ms of it has built up since the last
                    // voiced frame, so short pauses stay inside the block. m_novoiceTime grows
                    // either way.
                    if (m_novoiceTime.TotalMilliseconds < e_novoiceMargin)
                    {
                        m_writer.Write(m_recoder.Codec, d);
                        m_blockTime += t;

                        if (m_timestamp == 0)
                            m_timestamp = timestamp;
                    }
                    m_novoiceTime += t;
                }
            }

            //---------
            if (data == null || (m_novoiceTime.TotalMilliseconds >= e_novoiceMinDuration && m_blockTime >= config.StreamMinBlock || m_totalTime >= config.StreamMaxBlock))
            {
                // Reached on null data, or when at least 300 ms of silence follows at least
                // StreamMinBlock of written audio (&& binds before ||), or once StreamMaxBlock of
                // total audio has passed. With the defaults, 1800 ms written followed by 300 ms of
                // silence ends a block, and so does 3600 ms in total.
                m_writer.Flush();
				var d = m_stream.ToArray();

                //---------
                if ((m_totalTime - m_novoiceTime).TotalMilliseconds >= e_minBlockDuration)
                {
                    // A block is sent only if its audio up to the last voiced frame lasts at least
                    // 600 ms. For example, 900 ms in total with 400 ms of trailing silence gives
                    // 500 ms, so it is dropped, yet the stream is still reset below.
                    m_inProgress = true;

                    m_queue?.EnqueueItem((m_timestamp, d));
                }

                //---------
                m_stream.SetLength(m_headerLength);
                // Truncating back to the header lets the next block reuse it. The counters and
                // start timestamp are then cleared for that block.
                m_stream.Position = m_headerLength;

                m_novoiceTime = TimeSpan.Zero;
                m_blockTime = TimeSpan.Zero;
                m_totalTime = TimeSpan.Zero;

                m_timestamp = 0;
            }
        }

        //--------------
        private async Task transcriptInternalAsync((uint Timestamp, byte[] Data) item)
        {
            try
            {
				// The config is read again for each item, so a block queued while enabled is
				// dropped if the config is disabled by send time.
				var config = Transcriptor.Config;
				if (!config.IsEnabled)
				{
					return;
                }

                // The client is created on first use and kept until Dispose releases it.
                if (m_client == null)
					m_client = Transcriptor.CreateClient();

                // Headers are reset on every request so the key currently in the config is used.
                m_client.DefaultRequestHeaders.Clear();
                m_client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", config.OpenAIKey);
				using (var form = new MultipartFormDataContent())
				{
                    form.Add(new StringContent(config.Model), "model");
                    if (config.Language != null)
                        form.Add(new StringContent(config.Language.TwoLetterISOLanguageName), "language");
                    // The prompt carries up to 500 characters of earlier recognised text as
                    // context for this block.
                    if (!string.IsNullOrWhiteSpace(m_prompt))
                        form.Add(new StringContent(m_prompt), "prompt");

                    form.Add(new StringContent("0"), "temperature");
					form.Add(new ByteArrayContent(item.Data), "file", "Audio.wav");

                    // Non-success responses and any exception are ignored, so that block yields no
                    // text and no event.
                    var response = await m_client.PostAsync(config.Url, form);

					if (response.IsSuccessStatusCode)
					{
						var result = JObject.Parse(await response.Content.ReadAsStringAsync());
						if (result.ContainsKey("text"))
						{
							var newText = result["text"]?.ToString();
                            if (!string.IsNullOrWhiteSpace(newText))
							{
                                // New text is appended to the prompt. Each pass of the loop cuts
                                // up to and including the first separator until the prompt fits
                                // 500 characters, and a prompt with no separator keeps only its
                                // last 500 characters.
                                m_prompt = $"{m_prompt} {newText.Trim()}";
								while (m_prompt.Length > e_promptMaxLength)
								{
                                    var i = m_prompt.IndexOfAny(new char[] { ' ', '\t', '.', ',', '?', '!', ':', ';' });
									if (i >= 0)
										m_prompt = m_prompt.Substring(i + 1).Trim();
                                    else
                                        m_prompt = m_prompt.Substring(m_prompt.Length - e_promptMaxLength);
                                }

                                // The event carries only the new text, with a sequence number that
                                // wraps after 65535 and the start timestamp of the block.
                                e_transcripted?.Invoke(this, new SrtDataEventArgs(new SrtDataInfo(string.Empty, newText), m_ssrc, ++m_seqNumber, item.Timestamp));
							}
						}
                    }
                }
			}
			catch
			{
			}
			finally
			{
                // This is false when the queue is already null. When nothing is left and Dispose
                // was called, this completes the deferred cleanup.
                m_inProgress = m_queue?.ItemCount > 0;
				if (!m_inProgress && m_disposed)
					Dispose();
			}
		}

        //-----------
        private const int e_novoiceMargin = 1200;
        /// <summary>
        /// Milliseconds of silence needed before a block may end early.
        /// </summary>
        private const int e_novoiceMinDuration = 300;
        /// <summary>
        /// Minimum milliseconds of audio, up to the last voiced frame, for a block to be sent.
        /// </summary>
        private const int e_minBlockDuration = 600;
        private const int e_promptMaxLength = 500;

        private bool m_disposed;
        private HttpClient m_client;
        private MemoryStream m_stream;
        private AudioWriter m_writer;
        private int m_headerLength;
        private WQueueAsync<(uint Timestamp, byte[] Data)> m_queue;
        private AudioRecoder m_recoder;
        private AudioVoiceDetector m_voiceDetector;
        private bool m_inProgress;
        /// <summary>
        /// Start timestamp of the current block; 0 means unset.
        /// </summary>
        private uint m_timestamp;
        private ushort m_seqNumber;
        private uint m_ssrc;
        private EventHandler<SrtDataEventArgs> e_transcripted;
        private TimeSpan m_totalTime = TimeSpan.Zero;
        private TimeSpan m_blockTime = TimeSpan.Zero;
        private TimeSpan m_novoiceTime = TimeSpan.Zero;
        private string m_prompt = string.Empty;

        //-----------
        private class TranscriptMergeHelper
		{
			/// <summary>
			/// Prompt holds the merged text, LockedText all words but the tail, and MutableText the
			/// last few words.
			/// </summary>
			public class TranscriptState
			{
				public string Prompt { get; set; } = string.Empty;
				public string LockedText { get; set; } = string.Empty;
				public string MutableText { get; set; } = string.Empty;
			}

			public TranscriptState State { get; } = new TranscriptState();

			private readonly Queue<string[]> m_recentWindows = new Queue<string[]>();

			public void Update(string newText)
			{
				// Blank text locks the whole prompt and clears the mutable tail.
				if (string.IsNullOrWhiteSpace(newText))
				{
					State.LockedText = State.Prompt;
					State.MutableText = string.Empty;
					return;
				}

				var prevPrompt = State.Prompt;

                int minMutableWords = 5;
				int windowSize = 3;
                int maxPromptLength = 500;

                // The merge uses the previous prompt, and Prompt takes the merged string rather
                // than the voted words.
                var merged = MergeOverlapSmart(prevPrompt, newText);
                var words = SplitWords(merged);

				ApplyVoting(words, windowSize);

				int mutableWords = AdaptiveMutableWords(prevPrompt, words, minMutableWords);
				// With 12 words and 5 mutable, the first 7 are locked.
				int splitIndex = Math.Max(0, words.Length - mutableWords);

				var locked = string.Join(" ", words.Take(splitIndex));
				var mutable = string.Join(" ", words.Skip(splitIndex));

                var prompt = merged;
                // Only the last 500 characters of the prompt are kept.
                if (prompt.Length > maxPromptLength)
                    prompt = prompt.Substring(prompt.Length - maxPromptLength);

                State.Prompt = prompt;
				State.LockedText = locked;
				State.MutableText = mutable;
			}

			private static string[] SplitWords(string text)
			{
				return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			}

			/// <summary>
			/// Returns 5 mutable words, or 3 when more than 5 words overlap between the previous
			/// prompt's end and the new words' start.
			/// </summary>
			private int AdaptiveMutableWords(string prompt, string[] words, int minMutableWords)
			{
				if (string.IsNullOrWhiteSpace(prompt))
					return minMutableWords;

				var prevWords = SplitWords(prompt);
				int overlap = CountCommonSuffixPrefix(prevWords, words);
				if (overlap > minMutableWords)
					return Math.Max(2, minMutableWords - 2);
				return minMutableWords;
			}

			/// <summary>
			/// Keeps the last three word arrays and does nothing until three are held. At each
			/// position the most frequent word, compared without case, replaces that position in
			/// every held array, including the caller's words array.
			/// </summary>
			private void ApplyVoting(string[] words, int windowSize)
			{
				m_recentWindows.Enqueue(words);
				while (m_recentWindows.Count > windowSize)
					m_recentWindows.Dequeue();

				if (m_recentWindows.Count < windowSize)
					return;

				int maxLen = m_recentWindows.Max(w => w.Length);

				for (int i = 0; i < maxLen; i++)
				{
					var counts = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
					foreach (var window in m_recentWindows)
					{
						if (i >= window.Length)
							continue;

						var word = window[i];
						if (!counts.ContainsKey(word))
							counts[word] = 0;
						counts[word]++;
					}

					if (counts.Count == 0)
						continue;

					// For example, "cat", "Cat" and "hat" count as cat 2 and hat 1, so "cat" is
					// written to all three arrays.
					var best = counts.OrderByDescending(c => c.Value).First().Key;

					foreach (var window in m_recentWindows)
						if (i < window.Length)
							window[i] = best;
				}
			}

			/// <summary>
			/// Overlap is tried by whole words first. When that finds none it falls back to
			/// characters, for example "hello big wor" and "world is" give "hello big world is".
			/// </summary>
			private static string MergeOverlapSmart(string oldText, string newText)
			{
				if (string.IsNullOrWhiteSpace(oldText))
					return newText;

				if (string.IsNullOrWhiteSpace(newText))
					return oldText;

				var wordMerge = MergeByWords(oldText, newText);
				if (wordMerge != oldText + " " + newText)
					return wordMerge;

				return MergeByCharacters(oldText, newText);
			}

			/// <summary>
			/// Tries the longest overlap first. For example, "the quick brown" and "brown fox"
			/// match on "brown" and give "the quick brown fox". When all the new words overlap, the
			/// result ends with a space.
			/// </summary>
			private static string MergeByWords(string oldText, string newText)
			{
				var oldWords = SplitWords(oldText);
				var newWords = SplitWords(newText);

				var minLen = Math.Min(oldWords.Length, newWords.Length);
				for (int i = minLen; i > 0; i--)
				{
					bool match = true;
					for (int j = 0; j < i; j++)
					{
						if (!string.Equals(oldWords[oldWords.Length - i + j], newWords[j], StringComparison.OrdinalIgnoreCase))
						{
							match = false;
							break;
						}
					}
					if (match)
						return oldText + " " + string.Join(" ", newWords.Skip(i));
				}

				return oldText + " " + newText;
			}

			/// <summary>
			/// Finds the longest prefix of newText that ends oldText, ignoring case, and appends
			/// only the rest.
			/// </summary>
			private static string MergeByCharacters(string oldText, string newText)
			{
				int minLen = Math.Min(oldText.Length, newText.Length);
				for (int i = minLen; i > 0; i--)
				{
					if (oldText.EndsWith(newText.Substring(0, i), StringComparison.OrdinalIgnoreCase))
						return oldText + newText.Substring(i);
				}
				return oldText + " " + newText;
			}
			
			/// <summary>
			/// Returns how many words end prev and also begin current, ignoring case, or 0 when
			/// none do.
			/// </summary>
			private static int CountCommonSuffixPrefix(string[] prev, string[] current)
			{
				int maxCheck = Math.Min(prev.Length, current.Length);
				for (int i = maxCheck; i > 0; i--)
				{
					bool match = true;
					for (int j = 0; j < i; j++)
					{
						if (!string.Equals(prev[prev.Length - i + j], current[j], StringComparison.OrdinalIgnoreCase))
						{
							match = false;
							break;
						}
					}
					if (match)
						return i;
				}
				return 0;
			}
		}
	}
}
