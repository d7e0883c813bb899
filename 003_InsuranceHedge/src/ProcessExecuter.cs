/*
 * Runs instrumentCashFlow.exe from the working directory and blocks the calling thread until that
 * process exits.
 */
using System.Diagnostics;

namespace InsuranceHedge
{
    public class ProcessExecuter
    {
        public ProcessExecuter()
        {

        }
        public void execute(string mode, string argument)
        {
            ProcessStartInfo startinfo = new ProcessStartInfo();
            startinfo.CreateNoWindow = false;
            startinfo.UseShellExecute = false;
            startinfo.FileName = "instrumentCashFlow.exe";
            startinfo.WindowStyle = ProcessWindowStyle.Hidden;
            // For example, mode "price" and argument "a.txt" give the command line "--price
            // a.txt". The argument is inserted without quotes, so any spaces split it into more
            // arguments.
            startinfo.Arguments = "--"+mode+" "+argument;

            using (Process exeProcess = Process.Start(startinfo))
            {
                exeProcess.WaitForExit();
            }




        }
    }
}
