using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// COM type stub holding only the members this program uses. The Guid and DispId values must
    /// match Excel's IDispatch interface, because calls are dispatched by those ids.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("00020846-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [ComImport]
    public interface Range : IEnumerable
    {
        /// <summary>
        /// Default member (DispId 0). Both indexes are optional variants, so cell access can pass
        /// row and column or a single argument.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In][MarshalAs(UnmanagedType.Struct), Optional] object RowIndex, [Optional, MarshalAs(UnmanagedType.Struct), In] object ColumnIndex]
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            [DispId(0)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig)]
            [DispId(0)]
            [param: In]
            [param: Optional]
            [param: MarshalAs(UnmanagedType.Struct)]
            set;
        }

        /// <summary>
        /// Value is exposed as get and set methods because the property takes the optional
        /// RangeValueDataType argument.
        /// </summary>
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Value([In][Optional][MarshalAs(UnmanagedType.Struct)] object RangeValueDataType);
        [SpecialName]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [DispId(6)]
        void set_Value([In][MarshalAs(UnmanagedType.Struct), Optional] object RangeValueDataType, [Optional, In, MarshalAs(UnmanagedType.Struct)] object value);
    }
}
