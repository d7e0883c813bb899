// Stand-in for the Excel interop assembly (not served by any registry): the COM view of a workbook,
// with only the members this program uses.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Calls go through IDispatch by Excel's DispIds. The sheets come back late-bound (dynamic), as
    /// Excel's variant results do when the interop types are embedded, so that a sheet can be taken
    /// as a Worksheet.
    /// </summary>
    [ComImport]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Workbook
    {
        dynamic ActiveSheet { [DispId(307)] get; }
        dynamic Worksheets { [DispId(494)] get; }
    }
}
