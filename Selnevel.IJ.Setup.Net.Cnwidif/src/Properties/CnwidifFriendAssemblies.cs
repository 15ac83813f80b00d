using System.Runtime.CompilerServices;

// The tests build the library's native records themselves and check how the wrapper reads them.
[assembly: InternalsVisibleTo("Wrappers.Tests")]
