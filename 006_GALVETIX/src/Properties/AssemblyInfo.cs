using System.Runtime.CompilerServices;

// The tests reach the internal gain control and codec classes.
[assembly: InternalsVisibleTo("GALVETIX.Tests")]
