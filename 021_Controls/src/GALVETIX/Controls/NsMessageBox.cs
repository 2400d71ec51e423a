/*
 * Static front end for the application's message dialogs. Initialize must run first: it stores the
 * message provider that turns message ids into dialog content, plus an optional permanent owner
 * form. Every Show, Info, Error, Warning, Question and Select call builds a message form and hands
 * it to PopUpDialog. PopUpDialog places a semi-transparent blind over the owner, shows the blind
 * and then the message, and afterwards restores the owner's border style, reactivates the owner
 * and disposes the blind. The blind, the message window and the saved border style are held in
 * static fields, and each dialog overwrites the previous dialog's values.
 */
using System; using System.Collections.Generic; using System.Drawing; using System.IO; using System.Linq; using System.Net.Http; using System.Threading; using System.Threading.Tasks; using System.Windows.Forms; // implicit usings of the .NET 6 Windows Forms SDK
using Galvetix.Common.Enums;
using Galvetix.Common.Interface;
using Galvetix.Controls.UI.MessageBox;
using Ns.Spread.Utility;
using System.Windows.Forms.VisualStyles;

namespace Galvetix.Controls
{
    public static class NsMessageBox
    {
        private static IMessageProvider? _messageProvider;
        /// <summary>
        /// Reading this before Initialize throws ArgumentNullException, so every id-based dialog
        /// and GetSystemMessage depend on Initialize having run.
        /// </summary>
        private static IMessageProvider messageProvider =>
            _messageProvider ?? throw new ArgumentNullException(nameof(messageProvider));

        public static Form? ModalBlind { get; private set; }
        public static RoundedForm? MessageWindow { get; private set; }

        private static Form? parmanentOwner;
        /// <summary>
        /// This throws when Initialize was called without an owner.
        /// </summary>
        public static Form MainForm => parmanentOwner ?? throw new InvalidOperationException("NsMessageBox Owner is null");
        /// <summary>
        /// This owner is used by the next ShowDialog call only. Each ShowDialog overload clears it
        /// after the dialog closes, even if it was null.
        /// </summary>
        public static Form? OnetimeOwner;

        /// <summary>
        /// SetUpWindow saves the owner's border style here and CleanUpWindow restores it. There is
        /// a single slot, so the two calls must pair up around each dialog.
        /// </summary>
        private static FormBorderStyle _windowStyle;

        public static void Initialize(IMessageProvider provider, Form? owner = null)
        {
            parmanentOwner = owner;
            _messageProvider = provider;
            // The provider's own Initialize runs here, before any message lookup.
            _messageProvider.Initialize();
        }

        public static int ShowCustomDialog(Form? parent, string id,
            Dictionary<string, string>? parameters = null, string? detailMessage = null)
        {
            return PopUpDialog(parent, new MessagingForm(messageProvider.GetMessageType(id, parameters, detailMessage)));
        }

        public static int ShowCustomDialog(Form? parent, string message, string caption,
            NsMessageBoxIcon iconType, List<ucButton> buttons, int defaultButton = 0, string? detailMessage = null)
        {
            return PopUpDialog(parent,
                new MessagingForm(message, caption, iconType, buttons, defaultButton, detailMessage));
        }

        public static int ShowCustomDialog(Form? parent, string message, string caption, NsMessageBoxIcon iconType,
            NsMessageButtons buttonType = NsMessageButtons.OK, string? detailMessage = null)
        {
            return PopUpDialog(parent, new MessagingForm(message, caption, iconType, buttonType, detailMessage));
        }

        /// <summary>
        /// The blind is shown before the message form, and cleanup runs only after ShowMessageForm
        /// has returned its result.
        /// </summary>
        private static int PopUpDialog(Form? parent, MessagingForm messageForm)
        {
            SetUpWindow(parent, messageForm);

            ModalBlind?.Show();

            var result = messageForm.ShowMessageForm();
            
            CleanUpWindow(parent);                              //Clean up Windows (Set to former size, activate)  

            return result;      //Return the result of the message form
        }

        private static void SetUpWindow(Form? parent, RoundedForm? messageForm)
        {
            if (parent != null)
            {
                _windowStyle = parent.FormBorderStyle;
                parent.FormBorderStyle = FormBorderStyle.FixedSingle;               //Temporarily set to a fixed single border to match the size of the modal blind with the main form
            }

            // With no parent there is no blind, so the callers' ModalBlind?.Show and
            // ModalBlind?.Dispose do nothing.
            if (parent == null)
            {
                ModalBlind = null;
            }
            else if (OSVersionHelper.IsWindows10())
            {
                ModalBlind = new Form();
            }
            else
            {
                ModalBlind = new RoundedForm();
            }


            if (parent != null)
            {
                ModalBlind = OSVersionHelper.IsWindows10() ?
                new Form() 
                : new RoundedForm(); 
                ModalBlind.Owner = parent;
                ModalBlind.ShowInTaskbar = false;
                ModalBlind.FormBorderStyle = FormBorderStyle.None;
                ModalBlind.BackColor = ColorTranslator.FromHtml("#555353");
                ModalBlind.Opacity = 0.9;
                ModalBlind.StartPosition = FormStartPosition.Manual;
                ModalBlind.Bounds = parent.Bounds;
                // The blind is inset from the owner's bounds: moved 8 px right, 16 px narrower and
                // 8 px shorter. For example, an owner at (100, 50) sized 800×600 gives a blind at
                // (108, 50) sized 784×592.
                ModalBlind.Location = new System.Drawing.Point(ModalBlind.Location.X + 8, parent.Location.Y);
                ModalBlind.Size = new System.Drawing.Size(parent.Width - 16, parent.Height - 8);
            }

            if (messageForm != null)
            {
                MessageWindow = messageForm;
                MessageWindow.ShowInTaskbar = false;
                MessageWindow.FormBorderStyle = FormBorderStyle.None;
                MessageWindow.BackColor = Color.White;
                MessageWindow.Opacity = 1;
                MessageWindow.StartPosition = FormStartPosition.Manual;

                if (parent != null)
                {
                    MessageWindow.Owner = parent;
                    MessageWindow.StartPosition = FormStartPosition.Manual;
                    // The message is centred on the blind. With the blind above and a 400×200
                    // message, Left = 108 + (784 − 400) / 2 = 300 and Top = 50 + (592 − 200) / 2 =
                    // 246.
                    MessageWindow.Location = new System.Drawing.Point(
                        ModalBlind.Left + (ModalBlind.Width - MessageWindow.Width) / 2,
                        ModalBlind.Top + (ModalBlind.Height - MessageWindow.Height) / 2);

                    return;
                }

                // Without a parent, the message is centred in the working area of the screen
                // holding the first open form, or of the primary screen when no form is open.
                var screen = (Application.OpenForms.Count > 0
                    ? Screen.FromControl(Application.OpenForms[0])
                    : Screen.PrimaryScreen).WorkingArea;

                MessageWindow.Location = new System.Drawing.Point(
                    screen.Left + (screen.Width - MessageWindow.Width) / 2,
                    screen.Top + (screen.Height - MessageWindow.Height) / 2
                );
            }
        }

        private static void CleanUpWindow(Form? parent)
        {
            if (parent != null)
            {
                parent.FormBorderStyle = _windowStyle;                              //Return to the original size
                parent.Activate();
            }

            // The blind is disposed after every dialog, so each dialog builds a new one.
            ModalBlind?.Dispose();
        }

        public static int ShowDialog(string id,
            Dictionary<string, string>? parameters = null, string? detailMessage = null)
        {
            // When OnetimeOwner is null this falls back to the permanent owner. If both are null,
            // the dialog has no blind and is centred on the screen.
            var result = PopUpDialog(OnetimeOwner != null ? OnetimeOwner : parmanentOwner, new MessagingForm(messageProvider.GetMessageType(id, parameters, detailMessage)));
            OnetimeOwner = null;
            return result;
        }

        public static int ShowDialog(string message, string caption,
            NsMessageBoxIcon iconType, List<ucButton> buttons, int defaultButton = 0)
        {
            var result = PopUpDialog(OnetimeOwner != null ? OnetimeOwner : parmanentOwner, new MessagingForm(message, caption, iconType, buttons, defaultButton));
            OnetimeOwner = null;
            return result;
        }

        public static int ShowDialog(string message, string caption, NsMessageBoxIcon iconType,
            NsMessageButtons buttonType = NsMessageButtons.OK, string? detailMessage = null)
        {
            var result = PopUpDialog(OnetimeOwner != null ? OnetimeOwner : parmanentOwner, new MessagingForm(message, caption, iconType, buttonType, detailMessage));
            OnetimeOwner = null;
            return result;
        }
        /// <summary>
        /// Info, Error, Warning and Question only fix the icon and default buttons, then call
        /// ShowCustomDialog with the parent passed in, so they never read OnetimeOwner.
        /// </summary>
        public static int Info(Form? parent, string message, string caption = "", string details = "")
        {
            return ShowCustomDialog(parent, message, caption, NsMessageBoxIcon.Information, NsMessageButtons.OK, details);
        }

        public static int Error(Form? parent, string message, string caption = "", string details = "")
        {
            return ShowCustomDialog(parent, message, caption, NsMessageBoxIcon.Error, NsMessageButtons.OK, details);
        }

        public static int Warning(Form? parent, string message, string caption = "",
            NsMessageButtons buttons = NsMessageButtons.OKCancel, string details = "")
        {
            return ShowCustomDialog(parent, message, caption, NsMessageBoxIcon.Warning, buttons, details);
        }

        /// <summary>
        /// Defaults to the No/Yes buttons, unlike Warning, which defaults to OKCancel.
        /// </summary>
        public static int Question(Form? parent, string message, string caption = "",
            NsMessageButtons buttons = NsMessageButtons.Yes, string details = "")
        {
            return ShowCustomDialog(parent, message, caption, NsMessageBoxIcon.Question, buttons, details);
        }

        /// <summary>
        /// The chosen entry comes back through selected. The return value is the button result, as
        /// with the other dialogs.
        /// </summary>
        public static int Select(Form? parent, out int selected, List<string> selections, string caption = "")
        {
            return PopUpDialog(parent, new SelectableMessageForm(selections, caption, NsMessageBoxIcon.Question, NsMessageButtons.Yes), out selected);
        }

        private static int PopUpDialog(Form? parent, SelectableMessageForm messageForm, out int selected)
        {
            SetUpWindow(parent, messageForm);

            ModalBlind?.Show();

            var result = messageForm.ShowMessageForm(out selected);

            CleanUpWindow(parent);                              //Clean up Windows (Set to former size, activate)  

            return result;      //Return the result of the message form
        }

        #region StaticMethods

        public static string GetSystemMessage(string id, Dictionary<string, string>? param)
        {
            // This returns only the "message" entry of the provider's result for the id and shows
            // nothing.
            return messageProvider.GetMessageType(id, param)["message"];
        }

        #endregion
    }
}
