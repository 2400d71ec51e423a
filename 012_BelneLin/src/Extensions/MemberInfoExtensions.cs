
/*
 * Reads and writes values through a MemberInfo by switching on whether it is a property, field or
 * method. Any other member kind throws NotImplementedException. GetFastValue routes to the
 * GetFastValue extensions for each kind. GetValue uses plain reflection instead. For methods, a
 * "value" means invoking the method with no arguments.
 */
using System;
using System.Reflection;

namespace BelneLin.Extensions
{
    public static class MemberInfoExtensions
    {
        public static object GetFastValue(this MemberInfo memberInfo, object instance)
        {
            if (memberInfo is PropertyInfo property) return property.GetFastValue(instance);
            else if (memberInfo is FieldInfo field) return field.GetFastValue(instance);
            else if (memberInfo is MethodInfo method) return method.GetFastValue(instance);
            else throw new NotImplementedException();
        }
        public static object GetValue(this MemberInfo memberInfo, object instance)
        {
            if (memberInfo is PropertyInfo property) return property.GetValue(instance);
            else if (memberInfo is FieldInfo field) return field.GetValue(instance);
            else if (memberInfo is MethodInfo method) return method.Invoke(instance, null);
            else throw new NotImplementedException();
        }
        public static void SetValue(this MemberInfo memberInfo, object instance, object value)
        {
            // Methods cannot be assigned to, so only properties and fields are handled here.
            if (memberInfo is PropertyInfo property) property.SetValue(instance, value);
            else if (memberInfo is FieldInfo field) field.SetValue(instance, value);
            else throw new NotImplementedException();
        }
        public static System.Type GetRealType(this MemberInfo memberInfo)
        {
            if (memberInfo is PropertyInfo property) return property.PropertyType;
            else if (memberInfo is FieldInfo field) return field.FieldType;
            else throw new NotImplementedException();
        }
    }
}
