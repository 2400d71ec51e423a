/*
 * Shows one shared popup tooltip at the mouse point after a delay and closes it after a longer
 * one. Show stores the object and the cursor position and starts a one-shot 500 ms timer. When
 * that timer fires, the popup opens only if the cursor has left a 4-pixel box around the stored
 * point but is still inside a 29-pixel box, and a one-shot 10 s timer is then armed to close it.
 * Hide cancels both timers and closes the popup at once. Timer callbacks run their popup work
 * through the dispatcher, since System.Timers.Timer raises Elapsed off the UI thread.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GALVETIX.Common.Helpers.UIHelpers;
using System.Windows.Threading;
using DataTemplateSelector = System.Windows.Controls.DataTemplateSelector;

namespace GALVETIX.Controls.ToolTipProvider
{
    public class ToolTipProvider
    {
        private Timer m_showDelayTimer;
        private Timer m_hideDelayTimer;
        private object m_toolTipObject;
        /// <summary>
        /// Created on first access to Instance, so the constructor's FindResource call needs
        /// Application.Current and its "ToolTipTemplateSelector" resource to exist by then, or WPF
        /// throws.
        /// </summary>
        private static readonly Lazy<ToolTipProvider> s_toolTipProvider =
            new Lazy<ToolTipProvider>(() => new ToolTipProvider());

        private Popup m_popup = new Popup();
        protected PopupContentControl m_popupContent = new PopupContentControl();

        private readonly int m_showToolTipInterval = 500;
        private readonly int m_hideToolTipInterval = 10000;
        /// <summary>
        /// Reference point for both distance checks, reset on each Show that starts the show timer.
        /// </summary>
        private System.Drawing.Point m_cursorLocation = System.Windows.Forms.Cursor.Position;
        public static ToolTipProvider Instance => s_toolTipProvider.Value;

        public bool IsMouseOver { get => m_popup.IsMouseOver; }

        protected ToolTipProvider()
        {
            InitializeTemplateSelector();
            ToolTipStyle();
            SetShowDelayTimer();
            SetHideDelayTimer();
        }

        protected void InitializeTemplateSelector()
        {
            m_popupContent.TooltipTemplateSelector =
                System.Windows.Application.Current.FindResource("ToolTipTemplateSelector");
        }
        
        private void SetShowDelayTimer()
        {
            m_showDelayTimer = new Timer();
            m_showDelayTimer.Interval = m_showToolTipInterval;
            m_showDelayTimer.Elapsed += ShowToolTip;
            // One-shot, so Enabled stays true only while a show is pending, which Show uses to
            // skip repeat calls.
            m_showDelayTimer.AutoReset = false;
            m_showDelayTimer.Enabled = false;
        }

        private void SetHideDelayTimer()
        {
            m_hideDelayTimer = new Timer();
            m_hideDelayTimer.Interval = m_hideToolTipInterval;
            m_hideDelayTimer.Elapsed += HideToolTip;
            m_hideDelayTimer.AutoReset = false;
            m_hideDelayTimer.Enabled = false;
        }
        
        private void ToolTipStyle()
        {
            m_popup.AllowsTransparency = true;
            m_popup.PopupAnimation = PopupAnimation.Fade;
            m_popup.Placement = PlacementMode.MousePoint;
            m_popup.Child = m_popupContent;
        }

        private void ShowToolTip(object source, ElapsedEventArgs e)
        {
            // Send priority runs the delegate ahead of other queued dispatcher work.
            SyncContextExtensions.InvokeInDispatcherThread(
                new Action(delegate
                {
                    // Example with stored point (100,100): cursor at (110,100) is outside the
                    // 4-pixel box and inside the 29-pixel box, so it opens; at (102,100) or
                    // (140,100) it does not.
                    if (!CheckCursorPosition(System.Windows.Forms.Cursor.Position, m_cursorLocation) && CheckToolTipShowArea(System.Windows.Forms.Cursor.Position, m_cursorLocation))//cursor moved
                    {
                        m_popupContent.DataObject = m_toolTipObject;
                        m_popup.IsOpen = true;
                        m_hideDelayTimer.Start();
                    }
                    m_showDelayTimer.Stop();
                }), DispatcherPriority.Send);    
        }                       
        
        private void HideToolTip(object source, ElapsedEventArgs e)
        {
            SyncContextExtensions.InvokeInDispatcherThread(
                new Action(delegate
                {
                    // If the mouse is over the popup it stays open, and since neither timer is
                    // re-armed here, it then closes only through Hide.
                    if (!m_popup.IsMouseOver)
                    {
                        m_popupContent.DataObject = null;
                        m_popup.IsOpen = false;
                    }
                    m_hideDelayTimer.Stop();
                    m_showDelayTimer.Stop();
                }), DispatcherPriority.Send);    
        }

        private bool CheckCursorPosition(System.Drawing.Point currentCursorLocation, System.Drawing.Point lastCursorLocation)
        {
            // Strict comparisons make this true only when both axes differ by at most 4 pixels.
            if (currentCursorLocation.X < lastCursorLocation.X + 5 && currentCursorLocation.X > lastCursorLocation.X - 5 &&
                currentCursorLocation.Y < lastCursorLocation.Y + 5 && currentCursorLocation.Y > lastCursorLocation.Y - 5)
                return true; 
            else
                return false;
        }

        private bool CheckToolTipShowArea(System.Drawing.Point currentCursorLocation, System.Drawing.Point lastCursorLocation)
        {
            // Same test with a 29-pixel limit on each axis.
            if (currentCursorLocation.X < lastCursorLocation.X + 30 && currentCursorLocation.X > lastCursorLocation.X - 30 &&
                currentCursorLocation.Y < lastCursorLocation.Y + 30 && currentCursorLocation.Y > lastCursorLocation.Y - 30)
                return true; 
            else
                return false;
        }

        public virtual void Show(object toolTipObject)
        {
            // Stored before the checks, so a call that is skipped still replaces the object a
            // pending show timer will display.
            m_toolTipObject = toolTipObject;
            // Skips when the object is null, a show is already pending, the popup is open, or the
            // cursor is within 4 pixels of the last stored point.
            if (m_toolTipObject == null || m_showDelayTimer.Enabled || m_popup.IsOpen || CheckCursorPosition(System.Windows.Forms.Cursor.Position, m_cursorLocation))
            {
                //nothing to do
            }
            else
            {
                m_cursorLocation = System.Windows.Forms.Cursor.Position;
                m_showDelayTimer.Start();
            }
        }

        public void Hide()
        {
            // Stops both timers first so a pending Elapsed cannot reopen or close the popup after
            // this call.
            m_showDelayTimer.Stop();
            m_hideDelayTimer.Stop();
            m_popupContent.DataObject = null;
            m_popup.IsOpen = false;
        }
    }

    class ToolTipTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTooltipTemplate
        {
            get;
            set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item gets no template; any other item gets DefaultTooltipTemplate regardless
            // of its type.
            if (item == null)
                return null;

            return DefaultTooltipTemplate;
        }
    }
}
