/*
 * Each class turns its public static fields into a command-line argument string. It then hands
 * that string, with a fixed command name, to ProcessExecuter.execute. The fields are shared
 * process-wide, so they must be set before execute is called, and they keep their values for later
 * calls.
 */
using InsuranceHedge;
using System.Data.Common;

namespace BatchEXE
{
    public class calc
    {
        public static string refdate = "";
        public static string types = "";
        public static void execute()
        {
            ProcessExecuter processExecuter = new ProcessExecuter();
            string argument = "--refdate=" + refdate;
            // With refdate R and types T the argument is "--refdate=R --types=T"; an empty types
            // leaves only "--refdate=R".
            if (types != "")
            {
                argument += " --types=" + types;
            }
            processExecuter.execute("calc", argument);
        }
    }

    public class calcpara
    {
        public static string refdate = "";
        public static string instid = "";

        public static void execute()
        {
            ProcessExecuter processExecuter = new ProcessExecuter();
            string argument =  "--refdate=" + refdate;
                   argument += " --instid=" + instid;
            processExecuter.execute("calcpara", argument);
        }
    }

    public class clacparajson
    {
        public static string instid = "";

        public static void execute()
        {
            ProcessExecuter processExecuter = new ProcessExecuter();
            // Unlike the other classes, this argument carries only the instrument id and begins
            // with a space.
            string argument =  " --instid=" + instid;
            processExecuter.execute("calcparajson", argument);
        }
    }

    public class qlcalcpara
    {
        public static string refdate = "";
        public static string instid = "";

        public static void execute()
        {
            ProcessExecuter processExecuter = new ProcessExecuter();
            string argument = "--refdate=" + refdate;
            argument += " --instid=" + instid;
            processExecuter.execute("qlcalcpara", argument);
        }
    }





}
