/*
 * Contract for types that build and return a string through build_paratxt.
 */
namespace InsuranceHedge
{
    interface IParaText
    {
        string build_paratxt();
    }
}
