/*
 * Builds getter delegates that call a property's get accessor directly instead of going through
 * PropertyInfo.GetValue. Each PropertyInfo is passed to the function that
 * Memoizer.ConcurrentMemoize wraps around InternalCreateGetDelegate. The GetFastValue overloads
 * invoke the resulting delegate with the instance, and the generic overload casts the boxed result
 * to T.
 */
using System.Reflection;
using System.Reflection.Emit;
using System;
using BelneLin.Reflection;
using ILGenerator = System.Reflection.Emit.ILGenerator;
using static BelneLin.Reflection.ILHelper;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace BelneLin.Extensions
{
    public static class PropertyExtensions
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static T GetFastValue<T>(this PropertyInfo memberInfo, object instance) => (T)memberInfo.GetDelegate()(instance);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static object GetFastValue(this PropertyInfo memberInfo, object instance) => memberInfo.GetDelegate()(instance);
        private static readonly Func<PropertyInfo, ILHelper.GenericGetter> m_memoFuncGetDelegateByMemberType =
            Memoizer.ConcurrentMemoize<PropertyInfo, ILHelper.GenericGetter>(InternalCreateGetDelegate);
        public static ILHelper.GenericGetter GetDelegate(this PropertyInfo memberInfo) => m_memoFuncGetDelegateByMemberType(memberInfo);
        private static ILHelper.GenericGetter InternalCreateGetDelegate(PropertyInfo memberInfo) => CreateDynamicFunction(memberInfo, gen =>
        {
            gen.Emit(OpCodes.Ldarg_0);
            // Callvirt on the get accessor requires the property to be readable and the instance
            // to be non-null.
            gen.Emit(OpCodes.Callvirt, memberInfo.GetMethod);
            System.Type requiredType = memberInfo.PropertyType;
            if (requiredType.IsValueType)
                gen.Emit(OpCodes.Box, requiredType);
            gen.Emit(OpCodes.Ret);
        });
    }
}
