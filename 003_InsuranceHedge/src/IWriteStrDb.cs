/*
 * Contract for a method that works on a StringBuilder supplied by the caller.
 */
using System.Text;
using DatabaseLayer;
using System.Windows;
using System.Windows.Controls;

namespace InsuranceHedge
{
    interface IWriteStrDb
    {
        void write_str_db(StringBuilder sb);
    }
}
