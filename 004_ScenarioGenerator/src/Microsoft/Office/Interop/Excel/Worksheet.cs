// Stand-in for the Excel interop assembly (not served by any registry): the COM view of a worksheet,
// with only the members this program uses.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Excel's worksheet: _Worksheet's members plus its Range property called in method form
    /// (get_Range), as the interop assembly lets callers write it; that call goes through IDispatch
    /// by Excel's DispId for Range, 197.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("000208D8-0000-0000-C000-000000000046")]
    public interface Worksheet : _Worksheet
    {
        [DispId(197)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Range get_Range([In][MarshalAs(UnmanagedType.Struct)] object Cell1, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Cell2);
    }
}
