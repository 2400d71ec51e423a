/*
 * Lets a Type reach GetOrCreateFastType as an extension call; on a null Type it returns null.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BelneLin.Reflection
{
	public static class TypeExtension
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[DebuggerStepThrough]
		public static FastType GetFastType(this Type type)
		{
			return FastType.GetOrCreateFastType(type);
		}
	}
}
