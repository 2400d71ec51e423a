using GALVETIX.WPFExtensions.Helpers;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace GALVETIX.Common.WPF.AttachedBehaviours
{

    /// <summary>
    /// The debugger treats this class as non-user code and steps over it.
    /// </summary>
    [DebuggerNonUserCode]
    public class TreeViewSelectionBehaviour : FrameworkElementAttachedBehaviourBase<TreeView>
    {
        /// <summary>
        /// Attach creates instances through this one-argument constructor, so its signature must
        /// stay.
        /// </summary>
        public TreeViewSelectionBehaviour(TreeView treeView):base(treeView)
        {

        }

        #region "BringIntoViewSelectedItem"

        /// <summary>
        /// Gets the value of the AutomaticBringIntoViewSelectedItem property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> on which
        ///  to query the property value.</param>
        /// <returns>The value of the property.</returns>
        public static bool GetAutomaticBringIntoViewSelectedItem(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutomaticBringIntoViewSelectedItemProperty);
        }

        /// <summary>
        /// Sets the value of the AutomaticBringIntoViewSelectedItem property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> on which to
        ///  set the property value.</param>
        /// <param name="value">The value to set.</param>
        public static void SetAutomaticBringIntoViewSelectedItem(DependencyObject obj, bool value)
        {
            obj.SetValue(AutomaticBringIntoViewSelectedItemProperty, value);
        }

        /// <summary>
        /// Identifies the AutomaticBringIntoViewSelectedItem property.
        /// </summary>
        public static readonly DependencyProperty AutomaticBringIntoViewSelectedItemProperty =
           DependencyProperty.RegisterAttached(
              "AutomaticBringIntoViewSelectedItem",
              typeof(bool),
              typeof(TreeViewSelectionBehaviour),
              new UIPropertyMetadata(false, AutomaticBringIntoViewSelectedItem_PropertyChanged));

        /// <summary>
        /// Changing either flag re-evaluates whether the behaviour should be attached.
        /// </summary>
        private static void AutomaticBringIntoViewSelectedItem_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ManageAttach(obj);
        }

        #endregion

        #region "ManageSelectedItemRoute"

        /// <summary>
        /// Gets the value of the ManageSelectedItemRoute property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> on which
        ///  to query the property value.</param>
        /// <returns>The value of the property.</returns>
        [AttachedPropertyBrowsableForType(typeof(TreeView))]
        public static bool GetManageSelectedItemRoute(DependencyObject obj)
        {
            return (bool)obj.GetValue(ManageSelectedItemRouteProperty);
        }

        /// <summary>
        /// Sets the value of the ManageSelectedItemRoute property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> on which to
        ///  set the property value.</param>
        /// <param name="value">The value to set.</param>
        public static void SetManageSelectedItemRoute(DependencyObject obj, bool value)
        {
            obj.SetValue(ManageSelectedItemRouteProperty, value);
        }

        /// <summary>
        /// Identifies the ManageSelectedItemRoute property.
        /// </summary>
        public static readonly DependencyProperty ManageSelectedItemRouteProperty =
           DependencyProperty.RegisterAttached(
              "ManageSelectedItemRoute",
              typeof(bool),
              typeof(TreeViewSelectionBehaviour),
              new UIPropertyMetadata(false, ManageSelectedItemRoute_PropertyChanged));

        private static void ManageSelectedItemRoute_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ManageAttach(obj);
        }
        #endregion

        #region "SelectedItemRoute"

        /// <summary>
        /// Gets the value of the SelectedItemRoute property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> on which
        ///  to query the property value.</param>
        /// <returns>The value of the property.</returns>
        public static IEnumerable<object> GetSelectedItemRoute(DependencyObject obj)
        {
            // Null until a selected item's container has been found while the behaviour is
            // attached.
            return (IEnumerable<object>)obj.GetValue(SelectedItemRouteProperty);
        }

        /// <summary>
        /// Sets the value of the SelectedItemRoute property.
        /// </summary>
        /// <param name="obj">The <see cref="DependencyObject"/> on which to
        ///  set the property value.</param>
        /// <param name="value">The value to set.</param>
        public static void SetSelectedItemRoute(DependencyObject obj, IEnumerable<object> value)
        {
            obj.SetValue(SelectedItemRouteProperty, value);
        }

        /// <summary>
        /// Identifies the SelectedItemRoute property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemRouteProperty =
           DependencyProperty.RegisterAttached(
              "SelectedItemRoute",
              typeof(IEnumerable<object>),
              typeof(TreeViewSelectionBehaviour),
              new UIPropertyMetadata(null, null, SelectedItemRoute_Coerce));

        /// <summary>
        /// Makes the property one-way: null is always accepted, and other values only while
        /// SelectedItemChanged sets the gate flag. Without an attached behaviour every value is
        /// coerced back to null. Only valid on a TreeView, because of the cast.
        /// </summary>
        private static object SelectedItemRoute_Coerce(DependencyObject d, object baseValue)
        {
            TreeViewSelectionBehaviour behavior = TreeViewSelectionBehaviour.Get<TreeViewSelectionBehaviour>((TreeView)d);
            if (behavior == null)
                return SelectedItemRouteProperty.DefaultMetadata.DefaultValue;

            if (behavior.allowSelectedItemRouteChange ||
                SelectedItemRouteProperty.DefaultMetadata.DefaultValue ==
                    baseValue)
                return baseValue;
            else
                throw new System.NotSupportedException(
                    "This is a one-way dependency property (it behaves like a read-only dependency property, " +
                    "but it can be bound with [Mode=OneWayToSource]).");
        }
        #endregion

        /// <summary>
        /// Non-TreeView objects are ignored. Attach and Detach are both idempotent, so repeated
        /// toggling leaves at most one instance.
        /// </summary>
        private static void ManageAttach(DependencyObject d)
        {
            TreeView treeView = d as TreeView;
            if (treeView == null) return;

            // Stays attached while either flag is true and detaches only when both are false.
            if (GetAutomaticBringIntoViewSelectedItem(treeView) ||
                GetManageSelectedItemRoute(treeView))
                Attach<TreeViewSelectionBehaviour>(treeView);
            else
                Detach<TreeViewSelectionBehaviour>(treeView);
        }

        protected override void OnAttach ()
        {
            Element.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(SelectedItemChanged);
        }

        protected override void OnDetach ()
        {
            // A new delegate still removes the one added in OnAttach, since delegates compare by
            // target and method.
            Element.SelectedItemChanged -= new RoutedPropertyChangedEventHandler<object>(SelectedItemChanged);
        }

        /// <summary>
        /// True only for the duration of the SetSelectedItemRoute call below, so outside writes
        /// fail coercion.
        /// </summary>
        private bool allowSelectedItemRouteChange;

        private void SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Retrieve the TreeViewItem which is being represented by the NavItem VM.
            TreeViewItem treeViewItem = TreeViewHelper.FindContainerHierarchically<TreeViewItem>(this.Element, this.Element.SelectedItem);

            // If no container is found for the selected item, the tree is neither scrolled nor the
            // route updated, so the route keeps its previous value.
            if (treeViewItem != null)
            {
                if (GetAutomaticBringIntoViewSelectedItem(this.Element))
                {
                    // This will give focus to parents(recursively) and to the item itself.
                    // Also works if the previously-selected item is no longer in the tree.
                    treeViewItem.BringIntoView();
                }

                // The route is published when either flag is set, so bring-into-view alone also
                // updates it.
                if (GetAutomaticBringIntoViewSelectedItem(this.Element) ||
                    GetManageSelectedItemRoute(this.Element))
                {
                    // Replace our "returned value" with the new route.
                    // This should no longer throw an exception.
                    this.allowSelectedItemRouteChange = true;
                    SetSelectedItemRoute(this.Element, TreeViewHelper.GetItemRouteFromTreeViewItem(treeViewItem));
                    // Reset at once so later external writes throw again.
                    this.allowSelectedItemRouteChange = false;
                }
            }
        }

    }
}
