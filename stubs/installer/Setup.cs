// Stand-in for the ESP installer, Setup.exe in the 64bit\Installer and 32bit\Installer folders of
// the LESP package on the stand-in download server (built by stubs/build.sh). It installs nothing:
// it records its command line and result as one line of <world>/installs.log, and exits as an
// installer would: 1619 when the /i: package is missing, else [installer] exit_code of the
// world's world.txt (default 0).
using System;
using System.IO;
using System.Linq;

internal static class Setup
{
    private static int Main(string[] args)
    {
        string world = Environment.GetEnvironmentVariable("ESETUP_WORLD");
        if (string.IsNullOrEmpty(world))
        {
            world = Path.Combine(Path.GetTempPath(), "esetup-world");
        }

        Directory.CreateDirectory(world);
        int exitCode = 0;
        foreach (string msi in args.Where(a => a.StartsWith("/i:", StringComparison.OrdinalIgnoreCase)))
        {
            if (!File.Exists(msi.Substring(3).Trim('"').Replace('\\', '/')))
            {
                // ERROR_INSTALL_PACKAGE_OPEN_FAILED
                exitCode = 1619;
            }
        }

        if (exitCode == 0)
        {
            exitCode = WorldExitCode(Path.Combine(world, "world.txt"));
        }

        File.AppendAllText(
            Path.Combine(world, "installs.log"),
            typeof(Setup).Assembly.Location + " " + string.Join(" ", args) + " => " + exitCode + "\n");
        return exitCode;
    }

    private static int WorldExitCode(string worldFile)
    {
        if (!File.Exists(worldFile))
        {
            return 0;
        }

        string kind = string.Empty;
        foreach (string line in File.ReadAllLines(worldFile).Select(l => l.Trim()))
        {
            if (line.StartsWith("[", StringComparison.Ordinal))
            {
                kind = line.Trim('[', ']').Trim();
                continue;
            }

            int eq = line.IndexOf('=');
            if (kind == "installer" && eq > 0 && line.Substring(0, eq).Trim() == "exit_code")
            {
                return int.Parse(line.Substring(eq + 1).Trim());
            }
        }

        return 0;
    }
}
