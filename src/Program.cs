using System;
using System.Diagnostics;

namespace KillDiagTrack
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Bitte Paketname angeben.");
                Console.Write("\n\nFormat: FillDiagTrack.exe [Paket]" +
                "\nBeispiel: KillDiagtrack Microsoft-Windows-DiagTrack");
                return 1;
            }
            string Paket = Convert.ToString(args[0]);
            string Result = GetPackage();

            try
            {
                FindDesiredPackage(ref Result, Paket);
            } 
            catch (Exception)
            {
                Console.WriteLine("Paket nicht gefunden. Sehr gut. :)");
                return 1;
            }
            KillIt(Result);

            return 0;
        }

        private static string GetPackage()
        {
            var cmd = "Dism /online /Get-Packages";
            var cmdInfo = new ProcessStartInfo("cmd", "/c " + cmd);
            cmdInfo.RedirectStandardOutput = true;
            cmdInfo.UseShellExecute = false;
            cmdInfo.CreateNoWindow = true;
            var dism = new Process { StartInfo = cmdInfo };
            dism.Start();

            return dism.StandardOutput.ReadToEnd();
        }

        private static string FindDesiredPackage(ref string result, string Package)
        {
            int hit = result.IndexOf(Package);
            result = result.Remove(0, hit);
            hit = result.IndexOf("\r\n");
            result = result.Remove(hit);
            Console.Write(result);
            return result;
        }

        private static void KillIt(string PackageName)
        {
            string cmd = "/online /remove-package /packagename:\"" + PackageName.Replace("\"", "") + "\" /NoRestart";
            Console.WriteLine("Going to remove " + PackageName + "...");
            var killInfo = new ProcessStartInfo("dism", cmd);
            killInfo.RedirectStandardOutput = true;
            killInfo.UseShellExecute = false;
            killInfo.CreateNoWindow = false;
            var dism = new Process { StartInfo = killInfo };
            dism.Start();

            Console.WriteLine(dism.StandardOutput.ReadToEnd());
        }
    }
}
