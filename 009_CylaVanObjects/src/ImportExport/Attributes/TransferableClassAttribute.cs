/*
 * Marks a class as transferable and records its object type, whether it supports custom fields,
 * and whether it is public. DisplayValue turns Name into display text by reading the static String
 * property of that name on ResourceType.
 */
using System;
using System.Reflection;
using BelneLin.Common;

namespace CylaVan.Objects.ImportExport.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TransferableClassAttribute : Attribute
    {
        public TransferableClassAttribute(Type resourceType, String name, ObjectType objectType,
            Boolean supportCustomFields = false, Boolean isPublic = false)
        {
            IsPublic = isPublic;
            ResourceType = resourceType;
            Name = name;
            ObjectType = objectType;
            SupportCustomFields = supportCustomFields;
        }

        public Type ResourceType { get; }  
        public String Name { get; } 
        public ObjectType ObjectType { get; }
        public Boolean SupportCustomFields { get; }
        /// <summary>The class is offered to every user, not only to administrators.</summary>
        public Boolean IsPublic { get; }

        /// <summary>
        /// Returns Name unchanged at each failed check. The checks are: no resource type or an
        /// empty name; no property with that name; a type that is not visible or a property that is
        /// not a String; and a getter that is missing, not public or not static. Only when every
        /// check passes is the static property read, with a null target.
        /// </summary>
        public String DisplayValue
        {
            get 
            {
                if ((ResourceType == null) || String.IsNullOrEmpty(Name))
                {
                    return Name;
                }
                PropertyInfo info = ResourceType.GetProperty(Name);
                if (info == null)
                {
                    return Name;
                }

                if (!ResourceType.IsVisible || (info.PropertyType != typeof(String)))
                {
                    return Name;
                }
                MethodInfo getter = info.GetGetMethod();
                if ((getter == null) || !getter.IsPublic || !getter.IsStatic)
                {
                    return Name;
                }

                var value = info.GetValue(null, null);
                
                // A static String property can itself return null, and that null is returned as it
                // is.
                return (String)value;
            }
        }
      
    }
}
