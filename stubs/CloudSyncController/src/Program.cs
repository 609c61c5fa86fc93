// Stands in for the CPU-limit controller that CloudSync's MainWindow starts beside itself
// (DefineString.CPUControllerExeName):
//
//   CloudSyncController.exe "<program path>" <percent> --minimize --disallow-multi
//
// The real controller keeps the given program below a share of the processor for as long as it
// runs. This stand-in limits nothing: it waits until the given program has exited and then exits
// too, which is what CloudSync relies on ("closes automatically when cloudsync exits").
// --disallow-multi: a controller that finds another one running ends at once.
// --minimize: the stand-in has no window, so there is nothing to minimize.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace CloudSyncController
{
    internal static class Program
    {
        private const string msDisallowMultiOption = "--disallow-multi";
        private const int miPollIntervalMilliseconds = 1000;

        private static int Main(string[] args)
        {
            string[] arrValues = args.Where(a => !a.StartsWith("--", StringComparison.Ordinal)).ToArray();
            // The percent (arrValues[1]) is what the real controller limits the program to.
            if (arrValues.Length < 1)
            {
                Console.Error.WriteLine("usage: CloudSyncController \"<program path>\" <percent> [--minimize] [--disallow-multi]");
                return 1;
            }

            Process objSelf = Process.GetCurrentProcess();
            if (args.Contains(msDisallowMultiOption) &&
                Process.GetProcessesByName(objSelf.ProcessName).Any(p => p.Id != objSelf.Id))
            {
                return 0;
            }

            // The program is found by its process name, its file name without ".exe".
            string sProgramName = Path.GetFileNameWithoutExtension(arrValues[0]);
            foreach (Process objProgram in Process.GetProcessesByName(sProgramName))
            {
                // Polled: Mono's WaitForExit does not wait for a process it did not start.
                while (!objProgram.HasExited)
                {
                    Thread.Sleep(miPollIntervalMilliseconds);
                }
            }
            return 0;
        }
    }
}
