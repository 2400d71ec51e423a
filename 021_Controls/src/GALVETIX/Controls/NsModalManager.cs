using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    /// <summary>
    /// Opens controls as modal windows over their parent form and keeps the open ones, latest last,
    /// so the latest can be closed from inside its content.
    /// </summary>
    public sealed class NsModalManager
    {
        public static NsModalManager Instance { get; } = new NsModalManager();

        private readonly List<Form> _forms = new List<Form>();

        private NsModalManager() { }

        /// <summary>
        /// Shows the control in a borderless modal window centred on the parent. The window takes
        /// the given share of the parent's size (0 keeps the control's own size); sizable lets the
        /// user resize it; onClosed runs when it has closed.
        /// </summary>
        public void OpenModalWindow(Form parent, Control content, float widthRate, float heightRate, bool sizable, Action onClosed)
        {
            var form = new Form
            {
                FormBorderStyle = sizable ? FormBorderStyle.Sizable : FormBorderStyle.None,
                StartPosition = parent != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                ClientSize = new Size(
                    widthRate > 0 && parent != null ? (int)(parent.ClientSize.Width * widthRate) : content.Width,
                    heightRate > 0 && parent != null ? (int)(parent.ClientSize.Height * heightRate) : content.Height),
            };
            content.Dock = DockStyle.Fill;
            form.Controls.Add(content);
            _forms.Add(form);
            form.FormClosed += (s, e) => { RemoveFromList(form); onClosed?.Invoke(); };
            form.ShowDialog(parent);
        }

        /// <summary>Closes the latest modal window; ownerActivate brings its owner forward again.</summary>
        public void CloseModalWindow(bool ownerActivate)
        {
            if (_forms.Count == 0) return;
            Form form = _forms[_forms.Count - 1];
            Form owner = form.Owner;
            RemoveFromList(form);
            form.Close();
            if (ownerActivate) owner?.Activate();
        }

        public void RemoveFromList(Form form) => _forms.Remove(form);
    }
}
