// Stand-in for GrapeCity InputMan for Windows Forms (GrapeCity.Win.Editors): keyboard shortcuts
// per control (GcShortcut) and the shared input checks (GcCommonValidator).
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Win.Editors
{
    public class Shortcut
    {
        public Keys Keys;
        public object Target;
        public string Action;
    }

    public class ShortcutCollection : IEnumerable<Shortcut>
    {
        readonly List<Shortcut> m_items = new List<Shortcut>();

        public ShortcutCollection() { }

        public ShortcutCollection(Keys[] keys, object[] targets, string[] actions)
        {
            for (int i = 0; i < keys.Length; i++)
                Add(keys[i], targets[i], actions[i]);
        }

        public int Count => m_items.Count;

        public void Add(Keys keys, object target, string action)
        {
            m_items.Add(new Shortcut { Keys = keys, Target = target, Action = action });
        }

        public void Clear() => m_items.Clear();

        public IEnumerator<Shortcut> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Runs the actions "NextControl" and "PreviousControl" (move the focus) when their keys are
    /// pressed in the control they are set on or in a control inside it; other actions are kept
    /// but do nothing.
    /// </summary>
    public class GcShortcut : Component
    {
        readonly Dictionary<Control, ShortcutCollection> m_shortcuts = new Dictionary<Control, ShortcutCollection>();

        public GcShortcut() { }

        public GcShortcut(IContainer container) { container?.Add(this); }

        public ShortcutCollection GetShortcuts(Control control)
        {
            ShortcutCollection shortcuts;
            if (!m_shortcuts.TryGetValue(control, out shortcuts))
                SetShortcuts(control, shortcuts = new ShortcutCollection());
            return shortcuts;
        }

        public void SetShortcuts(Control control, ShortcutCollection shortcuts)
        {
            if (!m_shortcuts.ContainsKey(control))
                Watch(control);
            m_shortcuts[control] = shortcuts;
        }

        void Watch(Control control)
        {
            control.KeyDown += OnKeyDown;
            foreach (Control child in control.Controls)
                Watch(child);
        }

        void OnKeyDown(object sender, KeyEventArgs e)
        {
            var control = (Control)sender;
            while (!m_shortcuts.ContainsKey(control))
                control = control.Parent;
            foreach (var s in m_shortcuts[control])
                if (s.Keys == e.KeyData && (s.Action == "NextControl" || s.Action == "PreviousControl"))
                {
                    var form = (Control)control.FindForm() ?? control.Parent;
                    form?.SelectNextControl(control, s.Action == "NextControl", true, true, true);
                    e.Handled = e.SuppressKeyPress = true;
                    return;
                }
        }
    }

    /// <summary>What a control shows when its check passes or fails.</summary>
    public abstract class ValidateAction
    {
        internal abstract void Notify(Control control, bool valid, string message);
    }

    public class ColorNotify : ValidateAction
    {
        public Color InvalidBackColor { get; set; }
        public Color ValidBackColor { get; set; }

        internal override void Notify(Control control, bool valid, string message)
        {
            control.BackColor = valid ? ValidBackColor : InvalidBackColor;
        }
    }

    /// <summary>Shows the failed check's message beside the control (an ErrorProvider icon).</summary>
    public class ThreeStateIconNotify : ValidateAction
    {
        readonly ErrorProvider m_provider = new ErrorProvider();

        public ErrorIconAlignment IconAlignment { get; set; } = ErrorIconAlignment.MiddleRight;
        public ErrorBlinkStyle BlinkStyle { get => m_provider.BlinkStyle; set => m_provider.BlinkStyle = value; }

        internal override void Notify(Control control, bool valid, string message)
        {
            m_provider.SetIconAlignment(control, IconAlignment);
            m_provider.SetError(control, valid ? "" : message);
        }
    }

    /// <summary>The check "some text has been entered".</summary>
    public class EmptyText
    {
        public string InvalidMessage { get; set; } = "";
    }

    /// <summary>
    /// Runs each control's checks when it has been validated and hands the result to its actions.
    /// </summary>
    public class GcCommonValidator : Component
    {
        readonly Dictionary<Control, List<ValidateAction>> m_actions = new Dictionary<Control, List<ValidateAction>>();
        readonly Dictionary<Control, List<object>> m_items = new Dictionary<Control, List<object>>();

        public GcCommonValidator() { }

        public GcCommonValidator(IContainer container) { container?.Add(this); }

        public List<ValidateAction> GetValidateActions(Control control)
        {
            Watch(control);
            return m_actions[control];
        }

        public List<object> GetValidateItems(Control control)
        {
            Watch(control);
            return m_items[control];
        }

        void Watch(Control control)
        {
            if (m_actions.ContainsKey(control))
                return;
            m_actions[control] = new List<ValidateAction>();
            m_items[control] = new List<object>();
            control.Validated += (s, e) => Validate(control);
        }

        void Validate(Control control)
        {
            string message = null;
            foreach (var item in m_items[control])
                if (item is EmptyText empty && message == null && string.IsNullOrEmpty(control.Text))
                    message = empty.InvalidMessage;
            foreach (var action in m_actions[control])
                action.Notify(control, message == null, message);
        }
    }
}
