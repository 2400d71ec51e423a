/*
 * Shows a hover border on a RadGridView's group panel while a grid cell is dragged over it, and
 * the attached IsEnabled property switches this on and off. Setting the property fetches the
 * grid's instance. It then either registers drag-drop handlers on the grid together with a Loaded
 * handler, or removes the drag-drop handlers. When the grid loads, its group panel is looked up in
 * the template and given drag enter, leave and drop handlers. These handlers swap visibility
 * between the panel's normal and hover borders.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using System.Windows;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid
{
    /// <summary>
    /// Keeps one instance per grid in a static weak table, so the same object is reused for every
    /// toggle of IsEnabled and its handlers can be removed again. The table does not keep a grid
    /// alive; an entry goes away once its grid is collected.
    /// </summary>
    public class HighlightDropPanelBehavior
    {
        RadGridView m_associatedObject;
        /// <summary>
        /// The grid whose events this instance handles. The table factory sets it, and SetIsEnabled
        /// assigns it again on every call.
        /// </summary>
        public RadGridView AssociatedObject
        {
            get { return m_associatedObject; }
            set
            {
                m_associatedObject = value;
            }
        }

        static readonly ConditionalWeakTable<RadGridView, HighlightDropPanelBehavior> s_instances;
        /// <summary>
        /// No default is given, so the value starts as false. The change callback calls
        /// SetIsEnabled, which is how a value set in XAML or by binding subscribes the grid.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty =
             DependencyProperty.RegisterAttached(
                 "IsEnabled",
                 typeof(bool),
                 typeof(HighlightDropPanelBehavior),
                 new PropertyMetadata(OnIsEnabledPropertyChanged));

        static HighlightDropPanelBehavior()
        {
            s_instances = new ConditionalWeakTable<RadGridView, HighlightDropPanelBehavior>();
        }
        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            // A non-grid DependencyObject reaches the table as a null key, and the table
            // throws on a null key.
            var behavior = GetAttachedBehavior(obj as RadGridView);
            behavior.AssociatedObject = obj as RadGridView;

            if (value)
            {
                behavior.Initialize();
            }
            else
            {
                behavior.CleanUp();
            }

            // Inside the change callback the value is already stored, so this SetValue raises no
            // second callback. Called directly with a new value, it raises the callback, which
            // runs the same subscribe or unsubscribe a second time.
            obj.SetValue(IsEnabledProperty, value);
        }

        public static void OnIsEnabledPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            SetIsEnabled(dependencyObject, (bool)e.NewValue);
        }

        /// <summary>
        /// GetValue runs the factory only when the grid has no entry yet; otherwise it returns the
        /// stored instance.
        /// </summary>
        static HighlightDropPanelBehavior GetAttachedBehavior(RadGridView grid)
        {
            return s_instances.GetValue(grid, g => new HighlightDropPanelBehavior { AssociatedObject = g });
        }

        /// <summary>
        /// Removing before adding lets this run twice in a row, as happens on a direct SetIsEnabled
        /// call, while each drag-drop handler stays registered once.
        /// </summary>
        protected virtual void Initialize()
        {
            UnsubscribeFromDragDropEvents();
            SubscribeToDragDropEvents();
        }

        /// <summary>
        /// Only the four grid-level drag-drop handlers are removed here.
        /// </summary>
        protected virtual void CleanUp()
        {
            UnsubscribeFromDragDropEvents();
        }

        private void SubscribeToDragDropEvents()
        {
            DragDropManager.AddDragInitializeHandler(this.AssociatedObject, OnDragInitialize);
            DragDropManager.AddGiveFeedbackHandler(this.AssociatedObject, OnGiveFeedback);
            DragDropManager.AddDropHandler(this.AssociatedObject, OnDrop);
            DragDropManager.AddDragDropCompletedHandler(this.AssociatedObject, OnDragDropCompleted);
            // The group panel lives in the grid's template, which FindName can search only once
            // the template is applied, so the lookup waits for Loaded.
            AssociatedObject.Loaded += associatedObject_Loaded;
        }

        private void associatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            // A template without PART_GroupPanel yields null, and the next call then returns at
            // once.
            GridViewGroupPanel panel = this.AssociatedObject.Template.FindName("PART_GroupPanel", this.AssociatedObject) as GridViewGroupPanel;
            InitializeGroupPanelDragAndDrop(panel);
        }

        private void UnsubscribeFromDragDropEvents()
        {
            DragDropManager.RemoveDragInitializeHandler(this.AssociatedObject, OnDragInitialize);
            DragDropManager.RemoveGiveFeedbackHandler(this.AssociatedObject, OnGiveFeedback);
            DragDropManager.RemoveDropHandler(this.AssociatedObject, OnDrop);
            DragDropManager.RemoveDragDropCompletedHandler(this.AssociatedObject, OnDragDropCompleted);
        }

        private void InitializeGroupPanelDragAndDrop(GridViewGroupPanel panel)
        {
            if (panel is null)
            {
                return;
            }
            // Each Remove before Add keeps one registration of that handler when Loaded fires
            // again, such as after the grid is reloaded.
            DragDropManager.RemovePreviewDragOverHandler(panel, OnPanelDragOver);
            DragDropManager.AddPreviewDragOverHandler(panel, OnPanelDragOver);
            DragDropManager.RemovePreviewDragEnterHandler(panel, OnPanelDragEnter);
            DragDropManager.AddPreviewDragEnterHandler(panel, OnPanelDragEnter);
            DragDropManager.RemovePreviewDragLeaveHandler(panel, OnPanelDragLeave);
            DragDropManager.AddPreviewDragLeaveHandler(panel, OnPanelDragLeave);
            DragDropManager.RemoveDropHandler(panel, OnPanelDrop);
            // As a preview handler it runs while the drop is still tunnelling down, before any
            // bubbling Drop handlers inside the panel.
            DragDropManager.AddPreviewDropHandler(panel, OnPanelDrop);
        }

        private void OnPanelDrop(object sender, DragEventArgs e)
        {
            NormalizeGroupPanel(sender as GridViewGroupPanel);
        }

        private void OnPanelDragEnter(object sender, DragEventArgs e)
        {
            // Only drags whose data carries a DraggedCell entry switch the panel to its hover
            // border.
            if (CanHighlight(e))
            {
                HighlightGroupPanel(sender as GridViewGroupPanel);
            }
        }

        private void OnPanelDragLeave(object sender, DragEventArgs e)
        {
            // Leave restores the panel without checking the payload. Restoring a panel that is
            // already normal changes nothing.
            NormalizeGroupPanel(sender as GridViewGroupPanel);
        }

        private void OnPanelDragOver(object sender, DragEventArgs e)
        {
        }

        private bool CanHighlight(DragEventArgs e)
        {
            return DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedCell", true) != null;
        }

        private void HighlightGroupPanel(GridViewGroupPanel panel)
        {
            if (panel is null)
            {
                return;
            }

            var normal = panel.Template.FindName("PART_GroupPanelBorder_Normal", panel) as System.Windows.Controls.Border;
            if (normal != null)
            {
                // Hidden rather than Collapsed keeps the border's layout space, so swapping the
                // two borders does not resize the panel.
                normal.Visibility = Visibility.Hidden;
            }

            var over = panel.Template.FindName("PART_GroupPanelBorder_Over", panel) as System.Windows.Controls.Border;
            if (over != null)
            {
                over.Visibility = Visibility.Visible;
            }
        }

        private void NormalizeGroupPanel(GridViewGroupPanel panel)
        {
            if (panel is null)
            {
                return;
            }

            var normal = panel.Template.FindName("PART_GroupPanelBorder_Normal", panel) as System.Windows.Controls.Border;
            if (normal != null)
            {
                normal.Visibility = Visibility.Visible;
            }

            var over = panel.Template.FindName("PART_GroupPanelBorder_Over", panel) as System.Windows.Controls.Border;
            if (over != null)
            {
                over.Visibility = Visibility.Hidden;
            }
        }

        private void OnDragInitialize(object sender, DragInitializeEventArgs e)
        {
        }

        private void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // With Handled set, the arrow replaces the default drag cursor while the grid is the
            // drag source.
            e.SetCursor(System.Windows.Input.Cursors.Arrow);
            e.Handled = true;
        }

        private void OnDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
        }
    }
}
