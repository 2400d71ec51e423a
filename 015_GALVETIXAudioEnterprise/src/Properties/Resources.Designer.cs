using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GALVETIX.Localization;
using System.Windows.Forms;
using System.Threading;

namespace GALVETIX.Audio.Enterprise.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizationTool2.LocalizationCore", "1.0.0.0")]
    internal class Resources
    {
        internal const string localizationFileTemplate = @"Settings\lang.{0}.lxml";
        private static LocalizationReader localizationReader = new LocalizationReader();
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture = new global::System.Globalization.CultureInfo("en");

        internal Resources() { }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new RM(localizationReader);
                }
                return resourceMan;
            }
        }

        private class RM : global::System.Resources.ResourceManager
        {
            public LocalizationReader Reader { get; private set; }
            public RM(LocalizationReader reader) :
                base("GALVETIX.Audio.Enterprise.Properties.Resources", typeof(Resources).Assembly)
            {
                Reader = reader;
            }

            public override object GetObject(string name, CultureInfo culture)
            {
                if (Reader == null)
                    return base.GetObject(name, culture);

                string locString = Reader.GetLocalizationString(typeof(Resources).Namespace + "." + typeof(Resources).Name + "." + name);
                if (locString == null)
                    return base.GetObject(name, culture);
                return locString;
            }

            public override string GetString(string name, CultureInfo culture)
            {
                if (Reader == null)
                    return base.GetString(name, culture);
                string locString = Reader.GetLocalizationString(typeof(Resources).Namespace + "." + typeof(Resources).Name + "." + name);
                if (locString == null)
                    locString = base.GetString(name, culture);
                if (locString == null)
                    locString = "??? ?? ????";
                return locString;
            }
        }

        public delegate void LocalizationCultureChangedDelegate(CultureInfo Culture);
        public static event LocalizationCultureChangedDelegate LocalizationCultureChangedEvent;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                if ((resourceCulture != value))
                {
                    resourceCulture = value;
                    if (resourceCulture == null)
                        resourceCulture = CultureInfo.InvariantCulture;
                    localizationReader.ChangeLocalizationSourceFile(string.Format(localizationFileTemplate, resourceCulture.TwoLetterISOLanguageName));
                    Thread.CurrentThread.CurrentCulture = resourceCulture;
                    Thread.CurrentThread.CurrentUICulture = resourceCulture;

                    foreach (Form form in Application.OpenForms.OfType<Form>())
                    {
                        WinFormsResourceManager formsManager = new WinFormsResourceManager(form.GetType());
                        formsManager.ApplyResources(form, "$this", value);
                        ApplyFormResources(formsManager, form, value);
                        foreach (Control ctl in form.AllUserControls())
                        {
                            UserControl uc = (UserControl)ctl;
                            WinFormsResourceManager userformsManager = new WinFormsResourceManager(uc.GetType());
                            ApplyFormResources(userformsManager, uc, value);
                        }
                    }
                    if (LocalizationCultureChangedEvent != null)
                        LocalizationCultureChangedEvent(value);
                }
            }
        }

        private static void ApplyFormResources(WinFormsResourceManager manager, Control parent, CultureInfo culture)
        {
            foreach (Control ctl in parent.Controls)
            {
                if (ctl is UserControl)
                    continue;
                else if (ctl is ToolStrip)
                {
                    foreach (ToolStripItem tsItem in ((ToolStrip)ctl).AllItems().ToList())
                    {
                        manager.ApplyResources(tsItem, tsItem.Name, culture);
                    }
                }
                manager.ApplyResources(ctl, ctl.Name, culture);
                ApplyFormResources(manager, ctl, culture);
            }
        }

        internal static List<CultureInfo> GetInstalledCultures()
            => LocalizationStorage.GetInstalledCultures(localizationFileTemplate);

        internal static List<CultureInfo> GetInstalledCultures(string folderPath)
            => LocalizationStorage.GetInstalledCultures(Path.Combine(folderPath, localizationFileTemplate));
 

        internal class LocalizationReader
        {
            internal LocalizationReader()
            {
                LocalizationStorage.SetLocalization(string.Format(localizationFileTemplate, "en"));
            }

            internal void ChangeLocalizationSourceFile(string localizationFileName)
            {
                LocalizationStorage.SetLocalization(localizationFileName);
            }

            internal string GetLocalizationString(string resourceName)
            {
                return LocalizationStorage.GetLocalizedString(resourceName);
            }
        }
    }

    public static class ToolStripExtensions
    {
        public static IEnumerable<ToolStripItem> AllItems(this ToolStrip toolStrip)
        {
            return Flatten(toolStrip.Items);
        }

        public static IEnumerable<ToolStripItem> Flatten(this ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripDropDownItem)
                    foreach (ToolStripItem subitem in Flatten(((ToolStripDropDownItem)item).DropDownItems))
                        yield return subitem;
                yield return item;
            }
        }
    }
    public static class ControlExtensions
    {
        public static IEnumerable<Control> AllUserControls(this Control control)
        {
            foreach (Control childControl in control.Controls)
            {
                if (childControl is UserControl)
                    yield return childControl;
                foreach (Control nested in childControl.AllUserControls())
                    yield return nested;
            }
        }

    }

}
