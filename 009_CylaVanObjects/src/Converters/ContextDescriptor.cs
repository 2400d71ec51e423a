/*
 * Minimal type-descriptor context that exposes one ObjectBase as Instance so converters can
 * inspect the object being shown; container, property descriptor and services are null, and change
 * notifications do nothing.
 */
using System;
using System.ComponentModel;

namespace CylaVan.Objects.Converters
{
    public class ContextDescriptor : ITypeDescriptorContext, IServiceProvider
    {
        public ObjectBase Object { get; }

        public ContextDescriptor(ObjectBase o)
        {
            Object = o;
        }

        public IContainer Container { get { return null; } }

        public object Instance { get { return Object; } }

        public void OnComponentChanged()
        {
        }

        public bool OnComponentChanging()
        {
            return false;
        }

        public PropertyDescriptor PropertyDescriptor { get { return null; } }

        public object GetService(Type serviceType)
        {
            return null;
        }
    }
}
