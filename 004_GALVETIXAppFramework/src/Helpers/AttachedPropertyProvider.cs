/*
 * Registers sixteen general-purpose attached properties, P1 to P16, so XAML can place any value on
 * any DependencyObject and bind to it elsewhere, as in the class summary's NiceStyle example. Each
 * public GetPn and SetPn pair forwards through the private GetP and SetP helpers to the target
 * element's own GetValue and SetValue. Values therefore live on each target element, not on this
 * class, which has no instance members and serves only as the registration owner. The sixteen
 * slots are independent and differ only by name.
 */
using System.Windows;

namespace GALVETIX.AppFramework.Helpers
{
    /// <summary>
    /// Clase que proporciona una serie de DependencyProperty para que se puedan utilizar como propiedades auxiliares e independientes.
    /// Por ejemplo se puede utilizar la prop como un DynamicResource.
    /// <use>
    /// Estilo.
    /// <Style x:Key="NiceStyle" TargetType="Button">
    ///     <Setter Property="local:AttachedPropertyProvider.P1" Value="250"/>
    ///     <Setter Property="Width" Value="{Binding Path=(local:AttachedPropertyProvider.P1), 
    ///         RelativeSource={x:Static RelativeSource.Self}}"/>
    ///  </Style>
    /// 
    ///<Button Content="Test 2" Style="{StaticResource NiceStyle}"/>
    ///<Button Content="Test 1" 
    ///        Style="{StaticResource NiceStyle}" 
    ///        local:AttachedPropertyProvider.P1="{DynamicResource GridLengthLarge}"/>
    ///</use>
    /// </summary>
    public class AttachedPropertyProvider : DependencyObject
    {
        #region Data Members / Statics

        /// <summary>
        /// Reads the effective value of p on d through the dependency property system, so a local
        /// value, binding, style setter or dynamic resource all surface here. With nothing set, it
        /// returns the default of null, because no metadata is registered. A null d throws
        /// NullReferenceException.
        /// </summary>
        private static object GetP(DependencyObject d, DependencyProperty p) { return d.GetValue(p); }
        /// <summary>
        /// Stores a local value, which outranks style setters; in the summary, Test 1 overrides
        /// NiceStyle's 250 this way. Calling SetValue from a thread other than the element's
        /// dispatcher thread throws InvalidOperationException.
        /// </summary>
        private static void SetP(DependencyObject d, DependencyProperty p, object value) { d.SetValue(p, value); }

        /// <summary>
        /// Typed as object with no metadata: any value is accepted without a check, the default is
        /// null and no change callback runs. A consumer such as the Width binding in the summary
        /// relies on the binding to convert the stored value to its own target type. The name "P1"
        /// must match the GetP1 and SetP1 accessors for XAML to resolve
        /// AttachedPropertyProvider.P1.
        /// </summary>
        public static readonly DependencyProperty P1Property =
            DependencyProperty.RegisterAttached("P1", typeof(object), typeof(AttachedPropertyProvider));

        /// <summary>
        /// Same pattern as P1, so one element can hold up to sixteen separate values at once, one
        /// per slot.
        /// </summary>
        public static readonly DependencyProperty P2Property =
            DependencyProperty.RegisterAttached("P2", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P3Property =
            DependencyProperty.RegisterAttached("P3", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P4Property =
            DependencyProperty.RegisterAttached("P4", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P5Property =
            DependencyProperty.RegisterAttached("P5", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P6Property =
            DependencyProperty.RegisterAttached("P6", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P7Property =
            DependencyProperty.RegisterAttached("P7", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P8Property =
            DependencyProperty.RegisterAttached("P8", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P9Property =
            DependencyProperty.RegisterAttached("P9", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P10Property =
            DependencyProperty.RegisterAttached("P10", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P11Property =
            DependencyProperty.RegisterAttached("P11", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P12Property =
            DependencyProperty.RegisterAttached("P12", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P13Property =
            DependencyProperty.RegisterAttached("P13", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P14Property =
            DependencyProperty.RegisterAttached("P14", typeof(object), typeof(AttachedPropertyProvider));

        public static readonly DependencyProperty P15Property =
            DependencyProperty.RegisterAttached("P15", typeof(object), typeof(AttachedPropertyProvider));

        /// <summary>
        /// Last slot. Adding P17 would need a new RegisterAttached field plus matching GetP17 and
        /// SetP17 methods, because XAML finds attached properties through accessors named after the
        /// registration.
        /// </summary>
        public static readonly DependencyProperty P16Property =
            DependencyProperty.RegisterAttached("P16", typeof(object), typeof(AttachedPropertyProvider));
        #endregion

        #region Methods

        /// <summary>
        /// This Get/Set pair, named after the registered "P1", is what makes the attached syntax
        /// AttachedPropertyProvider.P1 available on elements.
        /// </summary>
        public static object GetP1(DependencyObject d)
        {
            return GetP(d, P1Property);
        }

        /// <summary>
        /// Code-side way to set P1. The value becomes local, so it replaces a style setter's value
        /// on that element until the value is cleared.
        /// </summary>
        public static void SetP1(DependencyObject d, object value)
        {
            SetP(d, P1Property, value);
        }

        public static object GetP2(DependencyObject d)
        {
            return GetP(d, P2Property);
        }

        public static void SetP2(DependencyObject d, object value)
        {
            SetP(d, P2Property, value);
        }

        public static object GetP3(DependencyObject d)
        {
            return GetP(d, P3Property);
        }

        public static void SetP3(DependencyObject d, object value)
        {
            SetP(d, P3Property, value);
        }

        public static object GetP4(DependencyObject d)
        {
            return GetP(d, P4Property);
        }

        public static void SetP4(DependencyObject d, object value)
        {
            SetP(d, P4Property, value);
        }

        /// <summary>
        /// Returns the value boxed as object, so callers must cast it; unboxing to the wrong type
        /// throws InvalidCastException.
        /// </summary>
        public static object GetP5(DependencyObject d)
        {
            return GetP(d, P5Property);
        }

        public static void SetP5(DependencyObject d, object value)
        {
            SetP(d, P5Property, value);
        }

        public static object GetP6(DependencyObject d)
        {
            return GetP(d, P6Property);
        }

        public static void SetP6(DependencyObject d, object value)
        {
            SetP(d, P6Property, value);
        }

        public static object GetP7(DependencyObject d)
        {
            return GetP(d, P7Property);
        }

        public static void SetP7(DependencyObject d, object value)
        {
            SetP(d, P7Property, value);
        }

        public static object GetP8(DependencyObject d)
        {
            return GetP(d, P8Property);
        }

        public static void SetP8(DependencyObject d, object value)
        {
            SetP(d, P8Property, value);
        }

        public static object GetP9(DependencyObject d)
        {
            return GetP(d, P9Property);
        }

        public static void SetP9(DependencyObject d, object value)
        {
            SetP(d, P9Property, value);
        }

        public static object GetP10(DependencyObject d)
        {
            return GetP(d, P10Property);
        }

        /// <summary>
        /// Passing null stores null as a local value rather than removing it. Only ClearValue
        /// removes the local value and lets a style setter's value show again.
        /// </summary>
        public static void SetP10(DependencyObject d, object value)
        {
            SetP(d, P10Property, value);
        }

        public static object GetP11(DependencyObject d)
        {
            return GetP(d, P11Property);
        }

        public static void SetP11(DependencyObject d, object value)
        {
            SetP(d, P11Property, value);
        }

        public static object GetP12(DependencyObject d)
        {
            return GetP(d, P12Property);
        }

        public static void SetP12(DependencyObject d, object value)
        {
            SetP(d, P12Property, value);
        }

        public static object GetP13(DependencyObject d)
        {
            return GetP(d, P13Property);
        }

        public static void SetP13(DependencyObject d, object value)
        {
            SetP(d, P13Property, value);
        }

        public static object GetP14(DependencyObject d)
        {
            return GetP(d, P14Property);
        }

        public static void SetP14(DependencyObject d, object value)
        {
            SetP(d, P14Property, value);
        }

        public static object GetP15(DependencyObject d)
        {
            return GetP(d, P15Property);
        }

        public static void SetP15(DependencyObject d, object value)
        {
            SetP(d, P15Property, value);
        }

        public static object GetP16(DependencyObject d)
        {
            return GetP(d, P16Property);
        }

        /// <summary>
        /// Like every setter here, forwards to SetP without a type check, so GetP16 later returns
        /// exactly the object stored.
        /// </summary>
        public static void SetP16(DependencyObject d, object value)
        {
            SetP(d, P16Property, value);
        }
        #endregion
    }
}
