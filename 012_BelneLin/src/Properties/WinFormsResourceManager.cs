using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Security.Permissions;
using GALVETIX.Localization;

namespace GALVETIX.Localization
{
	/// <summary>
	/// Applies form resources with texts from LocalizationStorage overriding the compiled resource
	/// values, keyed as "Namespace.TypeName.ResourceKey".
	/// </summary>
	[HostProtection(SecurityAction.LinkDemand, SharedState = true)]
	public class WinFormsResourceManager : ResourceManager
	{
		private Hashtable _resourceSets;
		private CultureInfo _neutralResourcesCulture;
		private string m_typeNamespace = "";
		private string m_typeName = "";

		#region construt

		public WinFormsResourceManager()
			: base()
		{ }

		/// <summary>
		/// Namespace and name of the type form the prefix used for LocalizationStorage lookups; the
		/// parameterless constructor leaves both empty.
		/// </summary>
		public WinFormsResourceManager(Type t)
			: base(t)
		{
			m_typeNamespace = t.Namespace;
			m_typeName = t.Name;
		}

		#endregion

		private CultureInfo NeutralResourcesCulture
		{
			get
			{
				if (_neutralResourcesCulture == null && MainAssembly != null)
				{
					_neutralResourcesCulture = ResourceManager.GetNeutralResourcesLanguage(MainAssembly);
				}
				return _neutralResourcesCulture;
			}
		}

		public void ApplyResources(object value, string objectName)
		{
			ApplyResources(value, objectName, null);
		}

		/// <summary>
		/// Sets every public writable property named by a resource key of the form
		/// "objectName.Property" on value; a null culture means the current UI culture.
		/// </summary>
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
			SortedList<string, object> resourceList;


			// The first call builds the cache for the culture given; later calls rebuild an entry
			// only when it is missing or its case comparer no longer matches IgnoreCase.
			if (_resourceSets == null)
			{
				_resourceSets = new Hashtable();
				ResourceSet resourceSet;

				resourceList = FillResources(culture, out resourceSet);
				Dictionary<string, object> localizedResources = new Dictionary<string, object>();

				foreach (var item in resourceList)
				{
					string name = LocalizationStorage.GetLocalizedString($"{m_typeNamespace}.{m_typeName}.{item.Key}");
					if (name != null)
						localizedResources.Add(item.Key, name);
				}
				// Overrides are applied in a second loop because a collection cannot be changed
				// while it is being enumerated.
				foreach (var item in localizedResources)
				{
					resourceList[item.Key] = item.Value;
				}

				_resourceSets[culture] = resourceList;
			}
			else
			{
				resourceList = (SortedList<string, object>)_resourceSets[culture];
				if (resourceList == null || resourceList.Comparer.Equals(StringComparer.OrdinalIgnoreCase) != IgnoreCase)
				{
					ResourceSet resourceSet;
					resourceList = FillResources(culture, out resourceSet);

					Dictionary<string, object> localizedResources = new Dictionary<string, object>();

					foreach (var item in resourceList)
					{

						string name = LocalizationStorage.GetLocalizedString($"{m_typeNamespace}.{m_typeName}.{item.Key}");
						if (name != null)
							localizedResources.Add(item.Key, name);
					}
					foreach (var item in localizedResources)
					{
						resourceList[item.Key] = item.Value;
					}

					_resourceSets[culture] = resourceList;
				}
			}
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty;
			if (IgnoreCase)
			{
				flags |= BindingFlags.IgnoreCase;
			}

			// Components in design mode are set through TypeDescriptor so designer property
			// handling applies; everything else goes through reflection.
			bool isComponent = false;
			if (value is IComponent)
			{
				ISite site = ((IComponent)value).Site;
				if (site != null && site.DesignMode)
				{
					isComponent = true;
				}
			}
			foreach (var item in resourceList)
			{
				string key = item.Key;
				// The key must start with objectName and be followed by a dot, so "button1" does
				// not match "button10.Text".
				if ((key != null) && (IgnoreCase ? string.Compare(key, 0, objectName, 0, objectName.Length, StringComparison.OrdinalIgnoreCase) : string.CompareOrdinal(key, 0, objectName, 0, objectName.Length)) == 0)
				{
					int length = objectName.Length;
					if (key.Length > length && key[length] == '.')
					{
						string propName = key.Substring(length + 1);
						if (isComponent)
						{
							PropertyDescriptor propInfo = TypeDescriptor.GetProperties(value).Find(propName, IgnoreCase);
							if (((propInfo != null) && !propInfo.IsReadOnly) && ((item.Value == null) || propInfo.PropertyType.IsInstanceOfType(item.Value)))
							{
								propInfo.SetValue(value, item.Value);
							}
						}
						else
						{
							PropertyInfo property = null;
							try
							{
								property = value.GetType().GetProperty(propName, flags);
							}
							catch (AmbiguousMatchException)
							{
								// On an ambiguous match, for example a property hidden with new,
								// the most derived declaration is taken by walking down the base
								// types.
								Type type = value.GetType();
								do
								{
									property = type.GetProperty(propName, flags | BindingFlags.DeclaredOnly);
									type = type.BaseType;
								} while ((property == null) && ((type != null) && (type != typeof(object))));
							}
							if ((property != null) && property.CanWrite)
							{
								// Values whose type does not fit the property are skipped silently
								// rather than throwing.
								if ((item.Value == null) || property.PropertyType.IsInstanceOfType(item.Value))
								{
									property.SetValue(value, item.Value, null);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Recursion goes up to the neutral or invariant culture first, so entries for more
		/// specific cultures overwrite those of their parents.
		/// </summary>
		private SortedList<string, object> FillResources(CultureInfo culture, out ResourceSet resourceSet)
		{
			SortedList<string, object> resDictionary;
			ResourceSet parentSet = null;
			if (!culture.Equals(CultureInfo.InvariantCulture) && !culture.Equals(NeutralResourcesCulture))
			{
				resDictionary = FillResources(culture.Parent, out parentSet);
			}
			else if (IgnoreCase)
			{
				resDictionary = new SortedList<string, object>(StringComparer.OrdinalIgnoreCase);
			}
			else
			{
				resDictionary = new SortedList<string, object>(StringComparer.Ordinal);
			}
			resourceSet = GetResourceSet(culture, true, true);
			// A set identical to the parent's means no resources exist for this culture, and
			// copying it again is skipped.
			if ((resourceSet != null) && !object.ReferenceEquals(resourceSet, parentSet))
			{
				foreach (DictionaryEntry entry in resourceSet)
				{
					resDictionary[(string)entry.Key] = entry.Value;
				}
			}
			return resDictionary;
		}

		/// <summary>
		/// LocalizationStorage wins over the compiled resources; base lookup is used only when it
		/// returns null.
		/// </summary>
		public override string GetString(string name)
		{
			string resourceValue = LocalizationStorage.GetLocalizedString($"{m_typeNamespace}.{m_typeName}.{name}");
			if (resourceValue != null)
				return resourceValue;

			return base.GetString(name);

		}

		public override string GetString(string name, CultureInfo culture)
		{
			string resourceValue = LocalizationStorage.GetLocalizedString($"{m_typeNamespace}.{m_typeName}.{name}");
			if (resourceValue != null)
				return resourceValue;
			return base.GetString(name, culture);
		}
	}
}
