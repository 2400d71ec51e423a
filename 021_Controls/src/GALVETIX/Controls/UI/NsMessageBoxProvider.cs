/*
 * Adapts IMessageBoxProvider to the static NsMessageBox methods, so callers can show dialogs
 * without holding a form. The form given to the constructor is passed to every NsMessageBox call,
 * and each method returns NsMessageBox's integer result unchanged.
 */
using System; using System.Drawing; using System.IO; using System.Net.Http; using System.Threading; using System.Threading.Tasks; // implicit usings of the .NET 6 Windows Forms SDK
namespace Galvetix.Controls.UI
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using Galvetix.Common.Enums;
    using Galvetix.Common.Interface;

    /// <summary>
    /// NsMessageBox を使用して IMessageBoxProvider を実装したクラス
    /// </summary>
    public class NsMessageBoxProvider : IMessageBoxProvider
    {
        /// <summary>
        /// Set once in the constructor and shared by every dialog method.
        /// </summary>
        private readonly Form _mainForm;

        public NsMessageBoxProvider(Form from)
        {
            _mainForm = from;
        }

        public int ShowDialog(string id, Dictionary<string, string>? parameters = null, string? detailMessage = null)
        {
            return NsMessageBox.ShowCustomDialog(_mainForm, id, parameters, detailMessage);
        }

        public int ShowDialog(string message, string caption, NsMessageBoxIcon iconType, List<UserControl> buttons, int defaultButton = 0, string? detailMessage = null)
        {
            // OfType keeps only ucButton instances, in their original order, and drops other
            // controls; given three controls where one is not a ucButton, NsMessageBox receives
            // two buttons while defaultButton is passed unchanged.
            var buttonList = buttons.OfType<ucButton>().ToList();
            return NsMessageBox.ShowCustomDialog(_mainForm, message, caption, iconType, buttonList, defaultButton, detailMessage);
        }

        public int Error(string message, string caption = "システム", string details = "")
        {
            return NsMessageBox.Error(_mainForm, message, caption, details);
        }

        public int Info(string message, string caption = "システム", string details = "")
        {
            return NsMessageBox.Info(_mainForm, message, caption, details);
        }

        /// <summary>
        /// Unlike Error and Info, Question and Warning let callers choose the button set.
        /// </summary>
        public int Question(string message, string caption = "システム", NsMessageButtons buttons = NsMessageButtons.OkCancel, string details = "")
        {
            return NsMessageBox.Question(_mainForm, message, caption, buttons, details);
        }

        public int Warning(string message, string caption = "システム", NsMessageButtons buttons = NsMessageButtons.OkCancel, string details = "")
        {
            return NsMessageBox.Warning(_mainForm, message, caption, buttons, details);
        }

    }
}
