using System.Collections.Generic;
using System.Windows.Forms;
using Galvetix.Common.Enums;

namespace Galvetix.Common.Interface
{
    /// <summary>Message dialogs as screens call them; each returns the button pressed.</summary>
    public interface IMessageBoxProvider
    {
        int ShowDialog(string id, Dictionary<string, string>? parameters = null, string? detailMessage = null);
        int ShowDialog(string message, string caption, NsMessageBoxIcon iconType, List<UserControl> buttons, int defaultButton = 0, string? detailMessage = null);
        int Error(string message, string caption = "システム", string details = "");
        int Info(string message, string caption = "システム", string details = "");
        int Question(string message, string caption = "システム", NsMessageButtons buttons = NsMessageButtons.OkCancel, string details = "");
        int Warning(string message, string caption = "システム", NsMessageButtons buttons = NsMessageButtons.OkCancel, string details = "");
    }
}
