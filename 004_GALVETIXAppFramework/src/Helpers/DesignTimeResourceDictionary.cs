/*
 * Loads a resource dictionary from Source only when a designer is running. At run time the setter
 * returns early, leaving the dictionary empty and its Source unset.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace GALVETIX.AppFramework.Helpers
{
    public class DesignTimeResourceDictionary : ResourceDictionary
    {
        public new string Source
        {
            get => base.Source.ToString();
            set
            {
                bool inDesignMode = DesignerProperties.GetIsInDesignMode(new DependencyObject());
                if (!inDesignMode) return;
                base.Source = new Uri(value, UriKind.RelativeOrAbsolute);
            }
        }
    }
}
