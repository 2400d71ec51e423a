/*
 * Holds one text message in a serializable form for the web client. The constructor sets every
 * value, and ID can be set only there. DateText derives a display string from Date.
 */
using System;

namespace CylaVan.WebConsole.WebObjects
{
    /// <summary>
    /// Одно текстовое сообщение
    /// </summary>
    [Serializable]
    public class TextMessage
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public TextMessage()
        { }

        /// <summary>
        /// Конструктор
        /// </summary>
        public TextMessage(long id, string sender, string recipient, DateTime date, string text)
        {
            ID = id;
            Sender = sender;
            Recipient = recipient;
            Text = text;
            Date = date;
        }


        /// <summary>
        /// The setter is private, so the parameterless constructor leaves ID at 0.
        /// </summary>
        public long ID
        {
            get; private set;
        }

        public string Sender
        {
            get; set;
        }

        public string Recipient
        {
            get; set;
        }

        public string Text
        {
            get; set;
        }

        public DateTime Date
        {
            get; set;
        }

        public string DateText
        {
            get
            {
                // The "d" and "t" formats use the current culture's short date and short time
                // patterns, joined by an HTML line break tag so the client shows them on two
                // lines.
                return Date.ToString("d") + "<br>" + Date.ToString("t");
            }
        }
    }
}
