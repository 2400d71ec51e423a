using System;
using System.Globalization;

namespace GALVETIX.Audio.Speech
{
    /// <summary>
    /// Represents the transcriptor configurator object.
    /// </summary>
	public class TranscriptorConfig
	{
		/// <summary>
		/// Gets if transcriptor is enabled.
		/// </summary>
		public bool IsEnabled => !string.IsNullOrWhiteSpace(OpenAIKey) && !string.IsNullOrWhiteSpace(Model) && !string.IsNullOrWhiteSpace(Url);
		
		/// <summary>
		/// Gets or sets the OpenAI Key.
		/// </summary>
		public string OpenAIKey { get; set; }
		/// <summary>
		/// Gets or sets the language.
		/// </summary>
		public CultureInfo Language { get; set; }
		/// <summary>
		/// Gets or sets the AI model name.
		/// </summary>
		public string Model { get; set; }
		/// <summary>
		/// Gets or sets the API URL.
		/// </summary>
		public string Url { get; set; }


        /// <summary>
        /// Gets or sets a maximum block duration.
        /// </summary>
        public TimeSpan MaxBlock { get; set; } = TimeSpan.FromSeconds(60);

        /// <summary>
        /// Gets or sets a stream maximum block duration.
        /// </summary>
        public TimeSpan StreamMaxBlock { get; set; } = TimeSpan.FromMilliseconds(3600);
        /// <summary>
        /// Gets or sets a stream minimum block duration.
        /// </summary>
        public TimeSpan StreamMinBlock { get; set; } = TimeSpan.FromMilliseconds(1800);

        /// <summary>
        /// Gets or sets a value which indicates whether to use voice detection.
        /// </summary>
        public bool UseVoiceDetection { get; set; } = true;
    }
}
