/*
 * Describes a possibly nested property as a chain of descriptors, linked from the leaf up to the
 * root through Parent. Names are built by walking that chain: DisplayName prefers each level's
 * import/export attribute name, while GetKey uses the raw property names, and equality and hashing
 * follow the key. IsRequired reads the root's attribute. GetParentObject walks the same chain
 * downward through a real object to reach the owner of the leaf property.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using CylaVan.Objects.ImportExport.Attributes;

namespace CylaVan.Objects.ImportExport
{
    public class PropertyDescriptorChain
    {
        private string m_cachedDisplayName;
        
        private string m_cachedKey;

        public PropertyDescriptorChain(PropertyDescriptor descriptor)
        {
            Descriptor = descriptor ?? throw new ArgumentNullException(nameof(descriptor));
        }

        public PropertyDescriptorChain(PropertyDescriptor descriptor, PropertyDescriptorChain parent) : this(descriptor)
        {
            Parent = parent;
        }

        public PropertyDescriptorChain Parent { get; }

        public bool HasParent => Parent != null;

        public PropertyDescriptor Descriptor { get; }

        public string DisplayName
        {
            get
            {
                // Only a non-empty result is cached, so an empty name is rebuilt on each call.
                if (!string.IsNullOrEmpty(m_cachedDisplayName))
                    return m_cachedDisplayName;
                
                PropertyDescriptorChain chain = this;
                StringBuilder builder = new StringBuilder();
                while (chain != null)
                {
                    BaseImportExportAttribute importExportAttribute = chain.Descriptor.Attributes
                        .OfType<BaseImportExportAttribute>()
                        .FirstOrDefault();

                    string currentName = importExportAttribute != null ? importExportAttribute.Name : chain.Descriptor.Name;
                    // Each level is prepended, so a root Address over a leaf City produces
                    // "Address:City:", and the trailing colon is trimmed below.
                    builder.Insert(0, currentName + ":");

                    chain = chain.Parent;
                }

                m_cachedDisplayName = builder.ToString().TrimEnd(':');
                return m_cachedDisplayName;
            }
        }

        public string GetKey()
        {
            // A root chain returns its own name directly, without caching.
            if (Parent == null)
                return Descriptor.Name;

            if (!string.IsNullOrEmpty(m_cachedKey))
                return m_cachedKey;

            StringBuilder keyBuilder = new StringBuilder();
            PropertyDescriptorChain recursiveChain = Parent;
            while (recursiveChain != null)
            {
                // Ancestors are prepended so the root comes first; for Address then City the key
                // is "Address:City". Attribute names play no part in the key.
                keyBuilder.Insert(0, recursiveChain.Descriptor.Name + ":");
                recursiveChain = recursiveChain.Parent;
            }

            m_cachedKey = keyBuilder + Descriptor.Name;
            return m_cachedKey;
        }

        /// <summary>
        /// Two chains built separately for the same path of property names compare equal, which
        /// lets them work as dictionary or set keys.
        /// </summary>
        public override bool Equals(object obj)
        {
            PropertyDescriptorChain other = obj as PropertyDescriptorChain;
            if (other == null)
                return false;

            return GetKey().Equals(other.GetKey());
        }

        public override int GetHashCode() => GetKey().GetHashCode();

        public PropertyDescriptorChain GetRoot()
        {
            // Starts at Parent and stops at the ancestor that has no parent; a chain without a
            // parent is its own root.
            PropertyDescriptorChain recursiveChain = Parent;
            while (recursiveChain != null)
            {
                if (recursiveChain.Parent == null)
                    return recursiveChain;

                recursiveChain = recursiveChain.Parent;
            }

            return this;
        }

        public bool IsRequired
        {
            get
            {
                // Required-ness comes only from the root, so every nested property under a
                // required root counts as required.
                PropertyDescriptor descriptor = GetRoot().Descriptor;
                BaseImportExportAttribute attr =
                    (BaseImportExportAttribute) descriptor.Attributes[typeof(BaseImportExportAttribute)];
                return attr != null && attr.RequiredProperty;
            }
        }
        
        /// <summary>
        /// For Address then City on a customer, parentChains holds only Address, and the loop reads
        /// the customer's Address and returns it. A root chain returns mainObject itself, and a
        /// null value at any level returns null.
        /// </summary>
        public static object GetParentObject(PropertyDescriptorChain chain, object mainObject)
        {
            PropertyDescriptorChain recursiveChain = chain.Parent;
            System.Collections.Generic.List<PropertyDescriptorChain> parentChains = new System.Collections.Generic.List<PropertyDescriptorChain>();
            
            while (recursiveChain != null)
            {
                parentChains.Add(recursiveChain);   
                recursiveChain = recursiveChain.Parent;
            }
            
            object currentObject = mainObject;
            for (int i = parentChains.Count - 1; i >= 0; i--)
            {
                 currentObject = parentChains[i].Descriptor.GetValue(currentObject);
                 if (currentObject == null)
                     return null;
            }
            
            return currentObject;
        }
    }
}
