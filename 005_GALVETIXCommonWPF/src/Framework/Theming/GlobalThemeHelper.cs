using System.ComponentModel;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace GALVETIX.Common.WPF.Framework.Theming
{
   /// <summary>
   /// This class enables DataBinding.
   /// </summary>
   public class GlobalThemeHelper: DependencyObject, INotifyPropertyChanged
   {
      public delegate void ThemeChangedDelegate();

      /// <summary>
      /// This event is raised when current theme is changed.
      /// </summary>
      public event ThemeChangedDelegate ThemeChanged;

      /// <summary>
      /// This list will include all registered themes.
      /// He will be the datasource of the ComboBox
      /// </summary>
      static List<Theme> s_themesInternal = new List<Theme>();

      /// <summary>
      /// This list will be the datasource of the ComboBox
      /// </summary>
      public static ReadOnlyCollection<Theme> Themes { get { return s_themesInternal.AsReadOnly(); } }

      /// <summary>
      /// Selecting new ThemeType will set it as current theme.
      /// </summary>
      public ThemeType SelectedThemeType 
      {
         get
         {
            return m_selectedThemeType;
         }
         set
         {
            // FindThemeCore throws for an unregistered type before any state changes, so the
            // previous selection stays intact.
            m_currentTheme = FindThemeCore(value);
            // Dictionaries are loaded only on the first selection of each theme.
            m_currentTheme.Initialize();

            m_selectedThemeType = value;
            // Raised before PropertyChanged, and raised even when the same type is selected again.
            ThemeChanged?.Invoke();

            OnPropertyChanged("SelectedThemeType");
         }
      }
      /// <summary>
      /// Singilion
      /// </summary>
      static GlobalThemeHelper s_instance = new GlobalThemeHelper();
      /// <summary>
      /// Singilion
      /// </summary>
      public static GlobalThemeHelper Instance
      {
         get
         {
            if (s_instance == null) s_instance = new GlobalThemeHelper();
            return s_instance;
         }
      }

      /// <summary>
      /// Holds default(ThemeType), and CurrentTheme is null, until the first assignment.
      /// </summary>
      ThemeType m_selectedThemeType;

      /// <summary>
      /// Register a theme so he can be added to the List of Themes
      /// </summary>
      public static void RegisterTheme(Theme theme)
      {
         // Themes are unique by ThemeType; a second registration of the same type throws.
         if (s_themesInternal.FirstOrDefault(t => t.ThemeType == theme.ThemeType) != null) 
            throw new System.ArgumentException("A theme with the same name already exists");

         s_themesInternal.Add(theme);
      }

      /// <summary>
      /// Gets the registered theme
      /// </summary>
      public static Theme FindThemeCore(ThemeType themeType)
      {
         foreach (Theme item in s_themesInternal)
            if (item.ThemeType == themeType) return item;

         throw new System.ArgumentException("Theme Type doesn't exist!");
      }

      Theme m_currentTheme;

      /// <summary>
      /// Get current theme 
      /// </summary>
      public Theme CurrentTheme { get { return m_currentTheme; } }

      /// <summary>
      /// In ComboBox we have only DropDownList, the user cannot type the wanted theme.
      /// this method will switch to the next theme.
      /// </summary>
      public void SelectNextTheme()
      {
         // IndexOf returns -1 before any selection, which leads to index 0. With three themes,
         // index 2 wraps to 0. An empty list throws on s_themesInternal[0].
         int currentThemeIndex = s_themesInternal.IndexOf(m_currentTheme);
         if (currentThemeIndex < s_themesInternal.Count - 1)
            SelectedThemeType = s_themesInternal[currentThemeIndex + 1].ThemeType;
         else
            SelectedThemeType = s_themesInternal[0].ThemeType;
      }

      public event PropertyChangedEventHandler PropertyChanged;

      protected void OnPropertyChanged(string propertyName)
      {
         if (this.PropertyChanged != null)
         {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
         }
      }
   }
}
