namespace GALVETIX.Common.WPF.Properties {
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;

    /// <summary>
    /// This binding was designed for situation when user changes language resources "on the fly".
    /// There is LocalizationCultureChangedEvent event in Resources.Designer.cs, but it also requires a certain developer's efforts to handle this event. 
    /// This class make all this stuff automatically. You can use it in your xaml-code like follows: 
    /// &lt;newns: Example TooltipText="{normal: Resources Key=SomeStringKeyInYourResx, FallbackValue=DefaultString}"/&gt;
    /// Warning! You cannot use it in the places where object is frozen or static.
    /// For example, TextBlock.Text="{normal: Resources Key=KeyLocalization}" will not work
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizationTool2.LocalizationCore", "1.0.0.0")]
    public class ResourcesBindingExtension : MarkupExtension {
        // Values
        public string      ResourceKey { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
           
            Binding localizationBinding = ProvideBinding();
            IProvideValueTarget provideValueTarget = serviceProvider.GetService(typeof(System.Windows.Markup.IProvideValueTarget)) as IProvideValueTarget;
            if (provideValueTarget != null && provideValueTarget.TargetObject is Setter) {
                // eg used in a Style Setter
                return localizationBinding;
            } else {
                return localizationBinding.ProvideValue(serviceProvider);
            }
        }

        public Binding ProvideBinding() {
            return new Binding(ResourceKey) { Source = Resources.Instance, };
        }

        public void SetBinding(DependencyObject target, DependencyProperty targetProperty) {
            BindingOperations.SetBinding(target, targetProperty, ProvideBinding());
        }

        public string Value {
            get {
                return Resources.ResourceManager.GetString(ResourceKey, Resources.Culture);
            }
        }

    }
}
