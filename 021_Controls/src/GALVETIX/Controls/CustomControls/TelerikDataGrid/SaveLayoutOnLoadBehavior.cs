using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interactivity;

using Telerik.Windows.Controls;

namespace GALVETIX.Controls.CustomControls.TelerikDataGrid
{
    public class SaveLayoutOnLoadBehavior
    {
        #region Private Fields

        // -------------------------------------------------
        private Telerik.Windows.Controls.RadGridView m_associatedObject;

        // -------------------------------------------------
        // Weak keys: an entry does not keep its grid alive and goes away once the grid is collected.
        private static readonly ConditionalWeakTable<RadGridView, SaveLayoutOnLoadBehavior> s_instances = new ConditionalWeakTable<RadGridView, SaveLayoutOnLoadBehavior>();

        #endregion Private Fields

        // -------------------------------------------------

        #region Public IsEnabled Property

        public static readonly DependencyProperty IsEnabledProperty = 

            DependencyProperty.RegisterAttached(

            "IsEnabled",  // name of the attached property 

            typeof(bool), // type of the property

            typeof(SaveLayoutOnLoadBehavior), // owner type , ie the class on which you are defining the attached property
 
            new PropertyMetadata(new PropertyChangedCallback(OnIsEnabledPropertyChanged)));

        #endregion  Public IsEnabled Property

        // -------------------------------------------------

        #region Public Properties

        public Telerik.Windows.Controls.RadGridView AssociatedObject 
        {
            get { return m_associatedObject; }
            set { m_associatedObject = value; } 
        }

        #endregion Public Properties

        // -------------------------------------------------

        #region Getter / Setter Method
        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        /// <summary>
        /// Called both from code and from the change callback, which calls back in here; the
        /// SetValue at the end triggers the callback only when the value actually changes, so the
        /// recursion stops after one round.
        /// </summary>
        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            // Set the property setter to the given DependencyObject
            // Attach the behavior to the given Control!

            SaveLayoutOnLoadBehavior attachedBehavior = 
                GetAttachedBehavior(obj as Telerik.Windows.Controls.RadGridView);

            // Also done in GetAttachedBehavior; repeated here so the cast result is always
            // current.
            attachedBehavior.AssociatedObject = obj as Telerik.Windows.Controls.RadGridView;
                
            // Calling this twice with true adds the Loaded handler twice, so the layout would be
            // saved twice per load.
            if (value)
            {
                attachedBehavior.Initialize();
            }
            else
            {
                attachedBehavior.CleanUp();
            }

            // Stored last, after the handler is attached or detached, so the callback sees the
            // same value and only re-runs the same step.
            obj.SetValue(IsEnabledProperty, value);

        } // public static void SetIsEnabled(DependencyObject obj, bool value)
        #endregion Getter / Setter Method

        // -------------------------------------------------

        #region Event Handler

        public static void OnIsEnabledPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            SetIsEnabled(dependencyObject, (bool) e.NewValue);

        } // public static void OnIsEnabledPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        #endregion Event Handler

        // -------------------------------------------------

        #region Non - Public Methods

        // *******************************************
        private static SaveLayoutOnLoadBehavior GetAttachedBehavior(Telerik.Windows.Controls.RadGridView grid)
        {
            // A null grid, which happens when obj is not a RadGridView, makes the dictionary
            // lookup throw.
            // associate object with instance of behavior:
            return s_instances.GetValue(grid, g => new SaveLayoutOnLoadBehavior { AssociatedObject = g });

        } // private static SaveLayoutOnLoadBehavior GetAttachedBehavior(Telerik.Windows.Controls.RadGridView grid)

        // *******************************************
        protected virtual void Initialize()
        {
            // Hooked to Loaded so the layout is saved only once the columns exist; Loaded can fire
            // again after the grid is unloaded and reloaded, saving again.
            this.AssociatedObject.Loaded += associatedObject_Loaded;     
            
        } // protected virtual void Initialize()

        // *******************************************
        protected virtual void CleanUp()
        {
            this.AssociatedObject.Loaded -= associatedObject_Loaded;   

        } // protected virtual void CleanUp()

        #endregion Non - Public Methods

        // -------------------------------------------------

        #region Event Handler
        private void associatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            Telerik.Windows.Controls.RadGridView uiControl = sender as Telerik.Windows.Controls.RadGridView;

            // Runs on every Loaded while enabled, replacing whatever layout was saved earlier for
            // this grid.
            GridLayoutRepository.SaveLayout(uiControl);

        } // private void associatedObject_Loaded(object sender, RoutedEventArgs e)
        #endregion Event Handler

    } // END: class SaveLayoutOnLoadBehavior
}
