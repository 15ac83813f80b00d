using System.Runtime.CompilerServices;

// The services build on the core's internal handlers, factories and objects (DownloadHandler,
// AppRegistryHandler, IvecHandler, PrinterFactory, InstallerFactory, ...), which are kept out of
// the public surface of the core.
[assembly: InternalsVisibleTo("Selnevel.IJ.Setup.Core.Services")]
[assembly: InternalsVisibleTo("Selnevel.EP.Setup.Core.Services")]

// The core's tests check the rules of those internal factories and objects directly.
[assembly: InternalsVisibleTo("Core.Tests")]
