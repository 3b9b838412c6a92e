// Stand-in for the host's Windows shell helpers (VALNEVIK.Huxley.Utilities.Win32).
using System.Diagnostics;

namespace VALNEVIK.Huxley.Utilities.Win32
{
    public static class Win32Wrapper
    {
        /// <summary>Opens the PDF file with the program the system associates with it.</summary>
        public static void LaunchPdf(string fileName)
        {
            Launch(fileName);
        }

        /// <summary>Opens the text file with the program the system associates with it.</summary>
        public static void LaunchTextFile(string fileName)
        {
            Launch(fileName);
        }

        private static void Launch(string fileName)
        {
            Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
        }
    }
}
