using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Partial COM view of Excel sheets. The Guid and DispIds must stay identical to Excel's for
    /// binding.
    /// </summary>
    [TypeIdentifier]
    [Guid("000208D7-0000-0000-C000-000000000046")]
    [ComImport]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// All four arguments are optional variants. LCIDConversion(4) puts the locale id into the
        /// fifth slot.
        /// </summary>
        [LCIDConversion(4)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(181)]
        object Add([Optional][MarshalAs(UnmanagedType.Struct), In] object Before, [Optional, MarshalAs(UnmanagedType.Struct), In] object After, [MarshalAs(UnmanagedType.Struct), Optional, In] object Count, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Type);
        int Count { [DispId(118)] get; }

        [IndexerName("_Default")]
        object this[[MarshalAs(UnmanagedType.Struct), In] object Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
