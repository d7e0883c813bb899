/*
 * Writes each log message as one line to the console.
 */
using System;

namespace XenReportBuilder
{
    public class Logger
    {
        public void add_log(string str)
        {
            Console.WriteLine(str);
        }
    }
}
