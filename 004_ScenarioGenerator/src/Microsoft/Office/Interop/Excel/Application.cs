// Stand-in for the Excel interop assembly (not served by any registry): the COM view of the Excel
// application, with only the members this program uses.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Calls go through IDispatch by these DispIds, which must stay Excel's. `new Application()`
    /// starts Excel through its class id, so it works only where Excel is installed.
    /// </summary>
    [ComImport]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        Workbooks Workbooks { [DispId(572)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        bool Visible { [DispId(558)] get; [DispId(558)] set; }
        bool DisplayAlerts { [DispId(343)] get; [DispId(343)] set; }
    }

    /// <summary>
    /// Excel's application class; creating one starts Excel.
    /// </summary>
    [ComImport]
    [Guid("00024500-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ApplicationClass
    {
    }
}
