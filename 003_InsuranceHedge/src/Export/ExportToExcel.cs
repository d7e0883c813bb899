
/*
 * Holds an Excel export entry point for a VanillaIRS instrument.
 */
namespace InsuranceHedge.Export
{
    public class ExportToExcel
    {
        public static void Save(VanillaIRS_instrument inst)
        {

        }
    }
}
