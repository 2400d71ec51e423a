/*
 * A message filter that closes the menu when the mouse wheel turns while the menu is shown, unless
 * scrolling is on and the cursor is inside the menu. Every check reads the menu through the
 * constructor's delegates, so it uses the state at the moment the message arrives.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galvetix.Controls
{
    internal class CustomContextMenuMessageFilter : IMessageFilter
    {
        private readonly Func<bool> isMenuVisible;
        private readonly Func<bool> isScrollEnabled;
        private readonly Func<Rectangle> menuBoundsProvider;
        private readonly Action onClose;

        public CustomContextMenuMessageFilter(
            Func<bool> isMenuVisible,
            Func<bool> isScrollEnabled,
            Func<Rectangle> menuBoundsProvider,
            Action onClose)
        {
            this.isMenuVisible = isMenuVisible;
            this.isScrollEnabled = isScrollEnabled;
            this.menuBoundsProvider = menuBoundsProvider;
            this.onClose = onClose;
        }

        public bool PreFilterMessage(ref Message m)
        {
            // While the menu is hidden every message passes straight through.
            if (!isMenuVisible()) return false;

            // WM_MOUSEWHEEL = 522(0x020A)
            if (m.Msg == 0x020A)
            {
                var globalMousePos = Cursor.Position;
                var menuBounds = menuBoundsProvider();
                bool isInMenu = menuBounds.Contains(globalMousePos);

                if (!isScrollEnabled() || !isInMenu)
                {
                    onClose?.Invoke();
                    // It returns false on every path, so the wheel message is still delivered; the
                    // filter only watches.
                    return false;
                }
            }
            return false;
        }
    }
}
