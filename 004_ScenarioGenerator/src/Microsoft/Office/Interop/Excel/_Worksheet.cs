using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Partial COM view of a worksheet. Each DispId must match Excel's, because calls go through
    /// those ids.
    /// </summary>
    [Guid("000208D8-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface _Worksheet
    {
        [DispId(304)]
        [LCIDConversion(0)]
        void Activate();
        [DispId(117)]
        [LCIDConversion(0)]
        void Delete();
        string Name { [DispId(110)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(110)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        Range Cells { [return: MarshalAs(UnmanagedType.Interface)] [DispId(238)] get; }
        /// <summary>
        /// Range indexer: Cell2 is optional, so a single address or a pair of corner cells both
        /// work.
        /// </summary>
        [IndexerName("Range")]
        Range this[[In][MarshalAs(UnmanagedType.Struct)] object Cell1, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Cell2] { [DispId(197)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
