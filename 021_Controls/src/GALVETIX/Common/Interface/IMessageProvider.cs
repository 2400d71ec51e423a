using System.Collections.Generic;

namespace Galvetix.Common.Interface
{
    /// <summary>Message definitions by message ID, supplied by the application.</summary>
    public interface IMessageProvider
    {
        void Initialize();

        /// <summary>
        /// The message with the parameters filled in, as entries "icon", "caption", "message",
        /// "detail" and "buttons" (icon and buttons as the numbers of NsMessageBoxIcon and
        /// NsMessageButtons).
        /// </summary>
        Dictionary<string, string> GetMessageType(string id, Dictionary<string, string>? parameters, string? detailMessage = null);
    }
}
