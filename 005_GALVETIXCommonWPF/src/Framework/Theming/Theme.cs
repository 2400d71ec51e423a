using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace GALVETIX.Common.WPF.Framework.Theming
{
   /// <summary>
   /// This class will responsible in creating and selecting new Theme.
   /// </summary>
   public class Theme
   {
      /// <summary>
      /// Dictionaries are loaded in this order, and a key repeated across them makes OnInitialize
      /// throw.
      /// </summary>
      List<string> m_uris;
      bool m_isInitialized;

      public Theme(ThemeType themeType, string colorsUri, string iconsUri, bool isDefault)
      {
         ThemeType = themeType;
         m_uris = new List<string>(new string[] { colorsUri, iconsUri });

         // isDefault only loads the dictionaries now; it does not select the theme in
         // GlobalThemeHelper.
         if(isDefault)Initialize();
      }

      public Theme(ThemeType themeType, string colorsUri, bool isDefault)
      {
         ThemeType = themeType;
         m_uris = new List<string>(new string[] { colorsUri });

         if (isDefault) Initialize();
      }

      /// <summary>
      /// An empty uris array yields a theme with no resources.
      /// </summary>
      public Theme(ThemeType themeType, bool isDefault, params string[] uris)
      {
         ThemeType = themeType;
         m_uris = new List<string>(uris);

         if (isDefault) Initialize();
      }

      /// <summary>
      /// A null icons list throws from AddRange.
      /// </summary>
      public Theme(ThemeType themeType, string colorsUri, List<string> icons, bool isDefault)
      {
         ThemeType = themeType;
         m_uris = new List<string>(new string[] { colorsUri });
         m_uris.AddRange(icons);

         if (isDefault) Initialize();
      }

      /// <summary>
      /// Enum value of the current Theme Type
      /// </summary>
      public readonly ThemeType ThemeType;

      ResourceDictionary m_resources = new ResourceDictionary();

      /// <summary>
      /// Get the resouce in the given KeyName
      /// </summary>
      /// <param name="keyName">Resource Key</param>
      public object GetResource(string keyName)
      {
         // ResourceDictionary returns null for a missing key, so this returns null before
         // Initialize or for an unknown key.
         return m_resources[keyName];
      }

      public bool TryGetResource(string keyName, out object resource)
      {
         if(m_resources.Contains(keyName))
         {
            resource = m_resources[keyName];
            return true;
         }
         else
         {
            resource = null;
            return false;
         }
      }

      /// <summary>
      /// Get resource by Key String indexer
      /// </summary>
      public object this[string key]
      {
         get
         {
            return m_resources[key];
         }
      }

      /// <summary>
      /// Return all Keys
      /// </summary>
      public ICollection Keys
      {
         get { return m_resources.Keys; }
      }

      /// <summary>
      /// Initializes the theme. this function will be automatically called when the
      /// theme is selected. These method doesn't need to be called by the user.
      /// </summary>
      public void Initialize()
      {
         // The flag is set only after OnInitialize returns. After a failure, a retry re-adds keys
         // already copied and throws on them.
         if (m_isInitialized) return;
         OnInitialize(m_isInitialized, m_uris, m_resources);
         m_isInitialized = true;
      }

      /// <summary>
      /// isInitialized is always false when called from Initialize.
      /// </summary>
      protected virtual void OnInitialize(bool isInitialized, List<string> uris, ResourceDictionary resources)
      {
         foreach (string uri in uris)
         {
            ResourceDictionary resDictionary = new ResourceDictionary();
            resDictionary.Source = new System.Uri(uri, System.UriKind.RelativeOrAbsolute);

            foreach (System.Collections.DictionaryEntry item in resDictionary)
            {
               // Add throws on a key that appeared in an earlier URI. Keys held only in merged
               // dictionaries are not enumerated.
               resources.Add(item.Key, item.Value);
            }
         }
      }

      /// <summary>
      /// Convert the current ThemeType to string
      /// </summary>
      public override string ToString()
      {
         return ThemeType.ToString();
      }
   }
}
