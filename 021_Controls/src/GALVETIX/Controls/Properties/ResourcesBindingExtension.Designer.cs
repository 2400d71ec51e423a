namespace GALVETIX.Controls.Properties
{
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizationTool2.LocalizationCore", "1.0.0.0")]
    public class ResourcesBindingExtension : global::System.Windows.Markup.MarkupExtension
    {

        /// <summary>
        /// Gets or sets resource key.
        /// </summary>
        public string ResourceKey { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var binding = ProvideBinding();
            var targetObject = serviceProvider.GetService(typeof(System.Windows.Markup.IProvideValueTarget))
                                    as System.Windows.Markup.IProvideValueTarget;
            if (targetObject != null)
            {
                if (targetObject.TargetObject is System.Windows.Setter)
                {
                    return binding;
                }
            }
            return binding.ProvideValue(serviceProvider);
        }

        /// <summary>
        /// Provide binding value.
        /// </summary>
        public System.Windows.Data.Binding ProvideBinding()
        {
            return new System.Windows.Data.Binding(ResourceKey)
            {
                Source = Resources.Instance
            };
        }

        /// <summary>
        /// Set binding of localized resource to property of <see cref="System.Windows.DependencyObject"/>.
        /// </summary>
        /// <param name="target"><see cref="System.Windows.DependencyObject"/> for bind.</param>
        /// <param name="targetProperty">Target <see cref="System.Windows.DependencyProperty"/>/</param>
        public void SetBinding(System.Windows.DependencyObject target, System.Windows.DependencyProperty targetProperty)
        {
            System.Windows.Data.BindingOperations.SetBinding(
                target, targetProperty, this.ProvideBinding());
        }

        public string Value
        {
            get
            {
                return global::GALVETIX.Controls.Properties.Resources.ResourceManager.GetString(ResourceKey, global::GALVETIX.Controls.Properties.Resources.Culture);
            }
        }
    }
}
