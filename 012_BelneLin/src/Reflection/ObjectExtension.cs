/*
 * Wraps an instance's runtime type through GetOrCreateFastType; a null instance throws
 * NullReferenceException from GetType.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BelneLin.Reflection
{
	public static class ObjectExtension
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[DebuggerStepThrough]
		public static FastType GetFastType(this object instance)
		{
			return FastType.GetOrCreateFastType(instance.GetType());
		}
	}
}
