using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Galvetix.Controls.Util
{
    /// <summary>
    /// Scales a control and everything in it (bounds and fonts) to CurrentScale percent of the
    /// sizes they had when first seen, so scaling again never compounds rounding.
    /// </summary>
    public sealed class ControlTidyUp : IDisposable
    {
        private readonly Control _target;
        private readonly Dictionary<Control, (Rectangle bounds, float fontSize)> _original = new Dictionary<Control, (Rectangle, float)>();
        private float _applied = 1f;

        public ControlTidyUp(Control target)
        {
            _target = target;
            Record(target);
        }

        /// <summary>Scale in percent; 100 is the original size.</summary>
        public int CurrentScale { get; set; } = 100;

        /// <summary>Sets the scale from a factor (1.0 = 100 %); TidyUp applies it.</summary>
        public void SetScaleFactor(float factor) => CurrentScale = (int)Math.Round(factor * 100);

        /// <summary>Applies CurrentScale to the control and all its children.</summary>
        public void TidyUp()
        {
            Record(_target);
            float scale = Math.Max(CurrentScale, 10) / 100f;
            foreach (var pair in _original)
            {
                Control c = pair.Key;
                Rectangle b = pair.Value.bounds;
                if (c != _target || c.Dock == DockStyle.None)
                    c.Bounds = new Rectangle((int)(b.X * scale), (int)(b.Y * scale), (int)(b.Width * scale), (int)(b.Height * scale));
                c.Font = new Font(c.Font.FontFamily, pair.Value.fontSize * scale, c.Font.Style, c.Font.Unit);
            }
            _applied = scale;
        }

        /// <summary>Takes controls not seen before, at the size they would have unscaled.</summary>
        private void Record(Control c)
        {
            if (!_original.ContainsKey(c))
            {
                Rectangle b = c.Bounds;
                _original[c] = (new Rectangle((int)(b.X / _applied), (int)(b.Y / _applied), (int)(b.Width / _applied), (int)(b.Height / _applied)), c.Font.Size / _applied);
            }
            foreach (Control child in c.Controls) Record(child);
        }

        public void Dispose() => _original.Clear();
    }
}
