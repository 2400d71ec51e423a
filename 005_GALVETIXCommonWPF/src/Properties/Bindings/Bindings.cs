/*
 * Each class is a markup extension that fixes ResourceKey to one localized string. Markup can then
 * use the class name alone, and the base class turns it into a binding on Resources.Instance that
 * refreshes when the culture changes.
 */
namespace GALVETIX.Common.WPF.Properties.Bindings {
    public class err_EnLocalization : ResourcesBindingExtension {

        public err_EnLocalization()
            : base() {
            // The key becomes the binding path, so it must match a property name on the resources
            // object.
            ResourceKey = "err_EnLocalization";
        }
    }

    public class err_OvrLocalization : ResourcesBindingExtension {

        public err_OvrLocalization()
            : base() {
            ResourceKey = "err_OvrLocalization";
        }
    }

    public class txtDateTimeCommonConverter_Today : ResourcesBindingExtension {

        public txtDateTimeCommonConverter_Today()
            : base() {
            ResourceKey = "txtDateTimeCommonConverter_Today";
        }
    }

    public class txtDateTimeCommonConverter_Yesterday : ResourcesBindingExtension {

        public txtDateTimeCommonConverter_Yesterday()
            : base() {
            ResourceKey = "txtDateTimeCommonConverter_Yesterday";
        }
    }

}
