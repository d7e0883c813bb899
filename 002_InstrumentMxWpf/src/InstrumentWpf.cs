/*
 * Instance half of InstrumentWpf; it holds one Instrument in the settable InstMx_ property, and
 * its constructor does nothing.
 */
using InstrumentMx;
using System.Windows.Controls;

namespace InstrumentMxWpf
{
    public partial class InstrumentWpf
    {
        public Instrument InstMx_ { get; set; }

        public InstrumentWpf()
        {

        }
    }
}
