namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Lets the compiler emit init accessors (records) for .NET Framework.
    /// </summary>
    internal static class IsExternalInit
    {
    }
}
