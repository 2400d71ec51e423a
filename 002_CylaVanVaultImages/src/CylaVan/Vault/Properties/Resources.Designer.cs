using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Security.Permissions;
using System.Windows.Forms;
using BelneLin.Properties;

using Localization = GALVETIX.Localization;
namespace CylaVan.Vault.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("LocalizationTool2.LocalizationCore", "1.0.0.0")]
    internal class Resources {
        /// <summary>Файл локализации для текущей культуры.</summary>
        internal const string localizationFileTemplate = @"Settings\lang.{0}.lxml";

        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static LocalizationReader localizationReader = new LocalizationReader();

        private static global::System.Globalization.CultureInfo resourceCulture = new global::System.Globalization.CultureInfo("en");
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new RM(localizationReader);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        

        /// <summary>Событие вызывается функцией, позволяющей установить культуру для всех форм приложения.</summary>
        public static event LocalizationCultureChangedDelegate LocalizationCultureChangedEvent;

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                if((object)resourceCulture == (object)value)
                {
                    return;
                }
                resourceCulture = value;
                if( resourceCulture == null ) resourceCulture = System.Globalization.CultureInfo.InvariantCulture;
                localizationReader.ChangeLocalizationSourceFile(String.Format(localizationFileTemplate, resourceCulture.TwoLetterISOLanguageName));
                System.Threading.Thread.CurrentThread.CurrentCulture=resourceCulture;
                System.Threading.Thread.CurrentThread.CurrentUICulture=resourceCulture;
                foreach (System.Windows.Forms.Form form in
                    System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>())
                {
                    var WFrm=new WinFormsResourceManager(form.GetType());
                    WFrm.ApplyResources(form, "$this", value );
                    foreach (System.Windows.Forms.Control control in form.AllControls())
                    {
                        if (!(control is System.Windows.Forms.UserControl))
                        {
                            if (control is System.Windows.Forms.ToolStrip)
                            {
                                foreach (System.Windows.Forms.ToolStripItem item in ((System.Windows.Forms.ToolStrip)control).AllItems().ToList())
                                {
                                    WFrm.ApplyResources(item, item.Name, value);
                                }
                            }
                            WFrm.ApplyResources(control, control.Name, value);
                        }

                    }

                    foreach (System.Windows.Forms.UserControl userControl in form.AllUserControls())
                    {
                        WinFormsResourceManager WFUC = new WinFormsResourceManager(userControl.GetType());

                        foreach (System.Windows.Forms.Control control in userControl.AllControls())
                        {
                            if (!(control is System.Windows.Forms.UserControl))
                            {
                                if(control is System.Windows.Forms.ToolStrip)
                                {
                                    foreach (System.Windows.Forms.ToolStripItem item in ((System.Windows.Forms.ToolStrip)control).AllItems().ToList())
                                    {
                                        WFUC.ApplyResources(item, item.Name, value);
                                    }
                                }
                                WFUC.ApplyResources(control, control.Name, value);
                            }
                        }

                    }
                }
                if(LocalizationCultureChangedEvent != null)
                    LocalizationCultureChangedEvent(value);
            }
        }

        internal static string IconSet_Ablution {
            get {
                return ResourceManager.GetString("IconSet_Ablution", resourceCulture);
            }
        }
        
        /// <summary>Велосипед</summary>
        internal static string IconSet_Bicycle {
            get {
                return ResourceManager.GetString("IconSet_Bicycle", resourceCulture);
            }
        }
        
        /// <summary>Катер</summary>
        internal static string IconSet_Boat {
            get {
                return ResourceManager.GetString("IconSet_Boat", resourceCulture);
            }
        }
        
        /// <summary>Автобус</summary>
        internal static string IconSet_Bus {
            get {
                return ResourceManager.GetString("IconSet_Bus", resourceCulture);
            }
        }
        
        /// <summary>Катеринг</summary>
        internal static string IconSet_CateringTruck {
            get {
                return ResourceManager.GetString("IconSet_CateringTruck", resourceCulture);
            }
        }
        
        /// <summary>Большой автобус</summary>
        internal static string IconSet_Coach {
            get {
                return ResourceManager.GetString("IconSet_Coach", resourceCulture);
            }
        }
        
        /// <summary>Доктор</summary>
        internal static string IconSet_Doctor {
            get {
                return ResourceManager.GetString("IconSet_Doctor", resourceCulture);
            }
        }
        
        /// <summary>Самосвал</summary>
        internal static string IconSet_Dumbtrack {
            get {
                return ResourceManager.GetString("IconSet_Dumbtrack", resourceCulture);
            }
        }
        
        /// <summary>Экскаватор</summary>
        internal static string IconSet_Excavator {
            get {
                return ResourceManager.GetString("IconSet_Excavator", resourceCulture);
            }
        }
        
        /// <summary>Ограда</summary>
        internal static string IconSet_Fence {
            get {
                return ResourceManager.GetString("IconSet_Fence", resourceCulture);
            }
        }
        
        internal static string IconSet_Firefighter {
            get {
                return ResourceManager.GetString("IconSet_Firefighter", resourceCulture);
            }
        }
        
        /// <summary>Красная пожарная машина</summary>
        internal static string IconSet_Firefighter2 {
            get {
                return ResourceManager.GetString("IconSet_Firefighter2", resourceCulture);
            }
        }
        
        /// <summary>Машина скорой помощи</summary>
        internal static string IconSet_FirstAid {
            get {
                return ResourceManager.GetString("IconSet_FirstAid", resourceCulture);
            }
        }
        
        /// <summary>Вертолет</summary>
        internal static string IconSet_Helicopter {
            get {
                return ResourceManager.GetString("IconSet_Helicopter", resourceCulture);
            }
        }
        
        /// <summary>Мобильный</summary>
        internal static string IconSet_Mobile {
            get {
                return ResourceManager.GetString("IconSet_Mobile", resourceCulture);
            }
        }
        
        /// <summary>Мотоцикл</summary>
        internal static string IconSet_Moto {
            get {
                return ResourceManager.GetString("IconSet_Moto", resourceCulture);
            }
        }
        
        /// <summary>Объекты</summary>
        internal static string IconSet_Objects {
            get {
                return ResourceManager.GetString("IconSet_Objects", resourceCulture);
            }
        }
        
        /// <summary>полицейский</summary>
        internal static string IconSet_Policeman {
            get {
                return ResourceManager.GetString("IconSet_Policeman", resourceCulture);
            }
        }
        
        /// <summary>портативный</summary>
        internal static string IconSet_Portable {
            get {
                return ResourceManager.GetString("IconSet_Portable", resourceCulture);
            }
        }
        
        /// <summary>Pushback</summary>
        internal static string IconSet_PushBack {
            get {
                return ResourceManager.GetString("IconSet_PushBack", resourceCulture);
            }
        }
        
        /// <summary>Судно</summary>
        internal static string IconSet_Ship {
            get {
                return ResourceManager.GetString("IconSet_Ship", resourceCulture);
            }
        }
        
        /// <summary>Резервуар 1</summary>
        internal static string IconSet_Tank1 {
            get {
                return ResourceManager.GetString("IconSet_Tank1", resourceCulture);
            }
        }
        
        /// <summary>Резервуар 2</summary>
        internal static string IconSet_Tank2 {
            get {
                return ResourceManager.GetString("IconSet_Tank2", resourceCulture);
            }
        }
        
        /// <summary>Поезд 1</summary>
        internal static string IconSet_Train1 {
            get {
                return ResourceManager.GetString("IconSet_Train1", resourceCulture);
            }
        }
        
        /// <summary>Поезд 2</summary>
        internal static string IconSet_Train2 {
            get {
                return ResourceManager.GetString("IconSet_Train2", resourceCulture);
            }
        }
        
        /// <summary>Тележка</summary>
        internal static string IconSet_Truck {
            get {
                return ResourceManager.GetString("IconSet_Truck", resourceCulture);
            }
        }
        
        /// <summary>Вода</summary>
        internal static string IconSet_Water {
            get {
                return ResourceManager.GetString("IconSet_Water", resourceCulture);
            }
        }

        /// <summary>Достаёт список установленных культур.</summary>
        /// <returns>Список установленных культур.</returns>
        internal static System.Collections.Generic.List<System.Globalization.CultureInfo> GetInstalledCultures()
        {
            return Localization.LocalizationStorage.GetInstalledCultures(localizationFileTemplate);
        }

        /// <summary>Достаёт список установленных культур по пути к папке, содержащей файлы локализации.</summary>
        /// <param name="folderPath">Путь к папке с файлами локализации.</param>
        /// <returns>Список установленных культур.</returns>
        internal static System.Collections.Generic.List<System.Globalization.CultureInfo> GetInstalledCultures(string folderPath)
        {
            return Localization.LocalizationStorage.GetInstalledCultures(System.IO.Path.Combine(folderPath, localizationFileTemplate));
        }

        /// <summary>Переопределение стандартного класса System.Resources.ResourceManager, обеспечивает получение локализованного значения из файла локализации.</summary>
        class RM : System.Resources.ResourceManager
        {
            public RM(LocalizationReader reader)
                : base("CylaVan.Vault.Properties.Resources", typeof(Resources).Assembly)
            {
                Reader = reader;
            }
            public LocalizationReader Reader { get; private set; }

            public override object GetObject(string name, System.Globalization.CultureInfo culture)
            {
                if (Reader == null) return base.GetObject(name, culture);
                string value = Reader.GetLocalizationString("CylaVan.Vault.Properties.Resources." + name);
                if (value == null)
                    return base.GetObject(name, culture);
                return value;
            }
            public override string GetString(string name, System.Globalization.CultureInfo culture)
            {
                if (Reader == null) return base.GetString(name, culture);
                string value = Reader.GetLocalizationString("CylaVan.Vault.Properties.Resources." + name);
                if (value == null)
                    value = base.GetString(name, culture);
                if (value == null)
                    return "??? ?? ????";
                return value;
            }
        }        
        /// <summary>Выполняет загрузку указанного файла локализации и предоставляет доступ к его содержимому.</summary>
        internal class LocalizationReader
        {
            internal LocalizationReader()
            {
                Localization.LocalizationStorage.SetLocalization(@"Settings\lang.en.lxml");
            }
            internal void ChangeLocalizationSourceFile(string localizationFileName)
            {
                Localization.LocalizationStorage.SetLocalization(localizationFileName);
            }
            internal string GetLocalizationString(string resourceName)
            {
                return Localization.LocalizationStorage.GetLocalizedString(resourceName);
            }
        }
        public delegate void LocalizationCultureChangedDelegate(System.Globalization.CultureInfo Culture);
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
                // go recursive if the item is a container
                if (item is ToolStripDropDownItem)
                {
                    foreach (ToolStripItem subItem in Flatten(((ToolStripDropDownItem)item).DropDownItems))
                    {
                        yield return subItem;
                    }
                }
                yield return item;
            }
        }
    }

    public static class ControlExtensions
    {
        public static IEnumerable<Control> AllUserControls(this Control control)
        {
            foreach (Control c in control.Controls)
            {
                if (c is UserControl)
                {
                    yield return c;
                }
                foreach (Control nested in c.AllUserControls())
                {
                    yield return nested;
                }
            }
        }
    }
    
    
    /// <summary>
    /// Represents a level of indirection to access resources from a ResourceManager.
    /// </summary>
    /// <remarks>
    /// Use WinFormsResourceManager to access resources from a ResourceManager. This class provides indirection for changing where a 
    /// Control is getting its resources from, the component's ResourceManager or the 
    /// LocalizationStorage.
    /// </remarks>
    /// <seealso cref="System.Resources.ResourceManager"/>
    /// <seealso cref="GALVETIX.Localization.LocalizationStorage"/>
    [HostProtection(SecurityAction.LinkDemand, SharedState = true)]
    class WinFormsResourceManager : System.Resources.ResourceManager
    {
        private Hashtable _resourceSets;
        private CultureInfo _neutralResourcesCulture;


        // We ask for the resource type during ApplyResources, and then
        // loop over the resource set using the type's name as the resource
        // key prefix.  Since we know the length of this prefix, we have 
        // the information we need to extract out just the member access
        // expression after the simple name of the resource.
        private String m_typeNamespace = "";
        private String m_typeName = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="WinFormsResourceManager"/> class.
        /// </summary>
        public WinFormsResourceManager()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WinFormsResourceManager"/> class that looks up resources of the specified type.
        /// </summary>
        public WinFormsResourceManager(Type t)
            : base(t)
        {
            m_typeNamespace = t.Namespace;
            m_typeName = t.Name;
        }


        /// <devdoc>
        ///      Specifies the default language culture.
        /// </devdoc>
        private CultureInfo NeutralResourcesCulture
        {
            get
            {
                if (_neutralResourcesCulture == null && MainAssembly != null)
                {
                    _neutralResourcesCulture = GetNeutralResourcesLanguage(MainAssembly);
                }
                return _neutralResourcesCulture;
            }
        }

        /// <devdoc>
        ///     Applies the resources to all components that are stored in the
        ///     resources object, using the matching names of the objects.
        /// </devdoc>
        public void ApplyResources(object value, string objectName)
        {
            ApplyResources(value, objectName, null);
        }

        /// <devdoc>
        ///     Applies the resources for a particular component or Windows Forms object.
        /// </devdoc>
        public virtual void ApplyResources(object value, string objectName, CultureInfo culture)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (objectName == null)
            {
                throw new ArgumentNullException("objectName");
            }
            if (culture == null)
            {
                culture = CultureInfo.CurrentUICulture;
            }

            SortedList<string, object> values;

            if (_resourceSets == null)
            {
                // First time in, initialize our data
                _resourceSets = new Hashtable();

                ResourceSet resourceSet;
                values = FillResources(culture, out resourceSet);
                Dictionary<string, object> localizedValues = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> kvp in values)
                {
                    string localized = Localization.LocalizationStorage.GetLocalizedString(m_typeNamespace + "." + m_typeName + "." + kvp.Key);
                    if (localized != null)
                        localizedValues.Add(kvp.Key, localized);
                }
                foreach (KeyValuePair<string, object> kvp in localizedValues)
                {
                    values[kvp.Key] = kvp.Value;
                }

                _resourceSets[culture] = values;

            }
            else
            {
                values = (SortedList<string, object>)_resourceSets[culture];
                if (values == null || values.Comparer.Equals(StringComparer.OrdinalIgnoreCase) != IgnoreCase)
                {
                    // This is an uncommon case.
                    ResourceSet resourceSet;
                    values = FillResources(culture, out resourceSet);
                    Dictionary<string, object> localizedValues = new Dictionary<string, object>();
                    foreach (KeyValuePair<string, object> kvp in values)
                    {
                        string localized = Localization.LocalizationStorage.GetLocalizedString(m_typeNamespace + "." + m_typeName + "." + kvp.Key);
                        if (localized != null)
                            localizedValues.Add(kvp.Key, localized);
                    }
                    foreach (KeyValuePair<string, object> kvp in localizedValues)
                    {
                        values[kvp.Key] = kvp.Value;
                    }
                    _resourceSets[culture] = values;
                }
            }


            // We only want public instance members, whether or not they are
            // declared on the current object or on a parent.
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty;
            if (IgnoreCase)
            {
                bindingFlags |= BindingFlags.IgnoreCase;
            }

            bool isDesignMode = false;
            IComponent component = value as IComponent;
            if (component != null)
            {
                ISite site = component.Site;
                if (site != null && site.DesignMode)
                {
                    isDesignMode = true;
                }
            }

            foreach (KeyValuePair<string, object> entry in values)
            {
                string resource = entry.Key;

                if (resource != null &&
                    ((IgnoreCase && String.Compare(resource, 0, objectName, 0, objectName.Length, StringComparison.OrdinalIgnoreCase) == 0) ||
                    String.CompareOrdinal(resource, 0, objectName, 0, objectName.Length) == 0))
                {
                    int resourceIndex = objectName.Length;
                    if ((resource.Length > resourceIndex) && (resource[resourceIndex] == '.'))
                    {
                        string propertyName = resource.Substring(resourceIndex + 1);
                        if (isDesignMode)
                        {
                            PropertyDescriptor prop = TypeDescriptor.GetProperties(value).Find(propertyName, IgnoreCase);
                            if (prop != null && !prop.IsReadOnly && (entry.Value == null || prop.PropertyType.IsInstanceOfType(entry.Value)))
                            {
                                prop.SetValue(value, entry.Value);
                            }
                        }
                        else
                        {
                            PropertyInfo prop = null;
                            try
                            {
                                prop = value.GetType().GetProperty(propertyName, bindingFlags);
                            }
                            catch (AmbiguousMatchException)
                            {
                                // Property with the same name was found with a property with the same name happened to be
                                // in the inheritance hierarchy. Travel the hierarchy looking for the properties declared
                                // only on this type.

                                Type valueType = value.GetType();
                                do
                                {
                                    prop = valueType.GetProperty(propertyName, bindingFlags | BindingFlags.DeclaredOnly);
                                    valueType = valueType.BaseType;
                                } while ((prop == null) && (valueType != null && valueType != typeof(object)));
                            }

                            if (prop != null && prop.CanWrite)
                            {
                                if (entry.Value == null || prop.PropertyType.IsInstanceOfType(entry.Value))
                                {
                                    prop.SetValue(value, entry.Value, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        // The hashtable for the neutral locale needs to not be case sensitive.
        // Once that's changed, we could remove this method.
        private SortedList<string, object> FillResources(CultureInfo culture, out ResourceSet resourceSet)
        {
            SortedList<string, object> values;

            ResourceSet parentSet = null;
            if (!culture.Equals(CultureInfo.InvariantCulture) && !culture.Equals(NeutralResourcesCulture))
            {
                values = FillResources(culture.Parent, out parentSet);
            }
            else if (IgnoreCase)
            {
                values = new SortedList<string, object>(StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                values = new SortedList<string, object>(StringComparer.Ordinal);
            }

            resourceSet = GetResourceSet(culture, true, true);
            if (resourceSet != null && resourceSet != parentSet)
            {
                foreach (DictionaryEntry entry in resourceSet)
                {
                    values[(string)entry.Key] = entry.Value;
                }
            }
            return values;
        }
        /// <summary>
        /// <para>Returns the value of the specified string resource.</para>
        /// </summary>
        /// <param name='name'>
        /// <para> The name of the resource to get.</para>
        /// </param>
        /// <returns>
        /// <para> The string from LocalizationStorage, or the value found by the base ResourceManager.</para>
        /// </returns>
        /// <remarks>
        /// <para>The name is first looked up in LocalizationStorage, prefixed with the namespace and name of the type.</para>
        /// </remarks>
        public override String GetString(String name)
        {
            string result = Localization.LocalizationStorage.GetLocalizedString(m_typeNamespace + "." + m_typeName + "." + name);
            if (result != null) return result;
            return base.GetString(name);
        }
        /// <summary>
        /// <para>Returns the value of the specified string resource.</para>
        /// </summary>
        /// <param name='name'>
        /// <para> The name of the resource to get.</para>
        /// </param>
        /// <param name='culture'>
        /// <para> The culture object for which the resource is localized.</para>
        /// </param>
        /// <returns>
        /// <para> The string from LocalizationStorage, or the value found by the base ResourceManager for the culture.</para>
        /// </returns>
        /// <remarks>
        /// <para>The name is first looked up in LocalizationStorage, prefixed with the namespace and name of the type.</para>
        /// </remarks>
        public override string GetString(string name, CultureInfo culture)
        {
            string result = Localization.LocalizationStorage.GetLocalizedString(m_typeNamespace + "." + m_typeName + "." + name);
            if (result != null) return result;
            return base.GetString(name, culture);
        }
    } 

}
