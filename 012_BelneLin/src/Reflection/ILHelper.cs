/*
 * Builds delegates from IL emitted by the caller. Each method declares a DynamicMethod whose
 * signature matches the target delegate type, hands its ILGenerator to the callback to write the
 * whole body, and then binds it with CreateDelegate.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using BelneLin.Extensions;

namespace BelneLin.Reflection
{
	public static class ILHelper
	{
		public delegate object GenericGetter(object obj);

		public static GenericGetter CreateDynamicFunction(MemberInfo memberInfo, Action<ILGenerator> generateILAction)
		{
			// Takes object and returns object to match GenericGetter, and is attached to the
			// member's ReflectedType so the IL can reach that type's non-public members; the
			// callback must emit any casts or boxing and a final ret.
			var setterMethod = new DynamicMethod($"{memberInfo.ReflectedType.FullName}.dynamic_function_object_{memberInfo.Name}", typeof(object), new Type[] { typeof(object) }, memberInfo.ReflectedType);
			var il = setterMethod.GetILGenerator();
			generateILAction(il);

			return (GenericGetter)setterMethod.CreateDelegate(typeof(GenericGetter));
		}

		public static Func<TInstance, TReturn> CreateDynamicFunction<TInstance, TReturn>(MemberInfo memberInfo, Action<ILGenerator> generateILAction)
		{
			var returnType = memberInfo.GetRealType();
			// Returns the type given by GetRealType and takes ReflectedType, with visibility
			// checks skipped; TInstance and TReturn must equal these types or CreateDelegate
			// throws.
			var setterMethod = new DynamicMethod($"{memberInfo.ReflectedType.FullName}.dynamic_function_{memberInfo.Name}", returnType, new Type[] { memberInfo.ReflectedType }, true);
			var il = setterMethod.GetILGenerator();
			generateILAction(il);

			return (Func<TInstance, TReturn>)setterMethod.CreateDelegate(typeof(Func<TInstance, TReturn>));
		}

		public static Action<TInstance, TInput> CreateDynamicAction<TInstance, TInput>(MemberInfo memberInfo, Action<ILGenerator> generateILAction)
		{
			var returnType = memberInfo.GetRealType();
			// Declared with the reflected type and the member type as parameters and no return;
			// this must match Action<TInstance, TInput> or CreateDelegate throws.
			var setterMethod = new DynamicMethod($"{memberInfo.ReflectedType.FullName}.dynamic_action_{memberInfo.Name}", null, new Type[] { memberInfo.ReflectedType, returnType }, true);
			var il = setterMethod.GetILGenerator();
			generateILAction(il);

			return (Action<TInstance, TInput>)setterMethod.CreateDelegate(typeof(Action<TInstance, TInput>));
		}
	}
}
