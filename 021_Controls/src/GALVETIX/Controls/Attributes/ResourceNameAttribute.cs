/*
 * Attribute, usable only on fields, that stores a single string name; IconKey members use it to
 * name their resource.
 */
using System;

namespace Galvetix.Controls.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ResourceNameAttribute : Attribute
    {
        public string Name { get; }

        public ResourceNameAttribute(string name)
        {
            Name = name;
        }
    }
}
