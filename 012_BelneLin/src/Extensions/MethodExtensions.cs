/*
 * Turns a parameterless instance method into a getter delegate that returns object. GetDelegate
 * passes each MethodInfo to the function built by Memoizer.ConcurrentMemoize around
 * InternalCreateGetDelegate. GetFastValue then calls that delegate with the instance.
 */
using System.Reflection;
using System.Reflection.Emit;
using System;
using BelneLin.Reflection;
using ILGenerator = System.Reflection.Emit.ILGenerator;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace BelneLin.Extensions
{
    public static class MethodExtensions
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        [DebuggerStepThrough]
        public static object GetFastValue(this MethodInfo memberInfo, object instance) => memberInfo.GetDelegate()(instance);
        private static readonly Func<MethodInfo, ILHelper.GenericGetter> m_memoFuncGetDelegateByMemberType =
               Memoizer.ConcurrentMemoize<MethodInfo, ILHelper.GenericGetter>(InternalCreateGetDelegate);
        public static ILHelper.GenericGetter GetDelegate(this MethodInfo memberInfo) => m_memoFuncGetDelegateByMemberType(memberInfo);
        private static ILHelper.GenericGetter InternalCreateGetDelegate(MethodInfo memberInfo) => ILHelper.CreateDynamicFunction(memberInfo, gen =>
        {
            // The generated code pushes only the instance before the call, so the method must take
            // no parameters.
            gen.Emit(OpCodes.Ldarg_0);
            gen.Emit(OpCodes.Callvirt, memberInfo);
            System.Type requiredType = memberInfo.ReturnType;
            // A value-type return is boxed so the delegate can hand back object. Reference-type
            // results are returned as is.
            if (requiredType.IsValueType)
            {
                gen.Emit(OpCodes.Box, requiredType);
            }
            gen.Emit(OpCodes.Ret);
        });
    }
}
