/*
 * Declares the oleaut32 RegisterTypeLib function, which registers an already loaded COM type
 * library and returns an HRESULT.
 */
using System.Runtime.InteropServices;

namespace QIOutlookAddIn
{
    class OleAut32Cls
    {
        [DllImport("oleaut32.dll")]
        public static extern int RegisterTypeLib(
			System.Runtime.InteropServices.ComTypes.ITypeLib ptlib,
            [MarshalAs(UnmanagedType.BStr)] string szFullPath,
            [MarshalAs(UnmanagedType.BStr)] string szHelpDir);
    }
}
