/*
 * Declares managed entry points into the native EConnect.dll through platform invoke, grouped as
 * error queries, connection, macro calls, dataset operations and transaction control. Every member
 * is static, and results come back as int values, an IntPtr dataset handle, or text written into a
 * StringBuilder the caller allocates. The declarations add no error translation, so callers
 * inspect the return values and use the error functions themselves.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace QIOutlookAddIn
{
    /// <summary>
    /// Holds only static extern declarations, so an instance has no use. The runtime loads the DLL
    /// on the first call to any member, so a missing library or export shows up only then, as
    /// DllNotFoundException or EntryPointNotFoundException. CharSet.Unicode marshals every String
    /// and StringBuilder here as UTF-16 text, including the parameters whose names mention ANSI.
    /// </summary>
    class EConnectCls
    {
        /// <summary>
        /// Error handling.
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int GetLastErr();          //  Returns error id

        /// <summary>
        /// Writes the message into Buf. Allocate the StringBuilder first and pass its capacity as
        /// BufSize, for example new StringBuilder(512) with 512, so the native side is told how
        /// many characters it may write. The marshaler copies the text back into Buf when the call
        /// returns.
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int GetLastErrText(StringBuilder Buf, int BufSize);

        /// <summary>
        /// Connect Functions
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int Connect(String ServerName, String Port, String User, String Passwd);

        /// <summary>
        /// Takes the same four strings as Connect plus an int and an ExtendedParams string, all
        /// passed straight through to the native export.
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int ConnectEx(String ServerName, String Port, String User, String Passwd, int CurWinLogin, String ExtendedParams);

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int Disconnect();          //  returns 1

        /// <summary>
        /// Macros functions. Be carefull. MacroID must be global string variable!
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int CallMacroAS(String MacroID, String Param, int ParamSize, StringBuilder Buf, int BufSize);

        /// <summary>
        /// Same parameter layout as CallMacroAS: the input goes in Param with its size in
        /// ParamSize, and the result is written into Buf, whose capacity the caller passes as
        /// BufSize.
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int CallMacroClient(String MacroID, String Param, int ParamSize, StringBuilder Buf, int BufSize);

        /// <summary>
        /// DATASET: Declarations
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateDS(String DSID);

        /// <summary>
        /// The IntPtr from CreateDS is the HDS handle every DS function takes. This class keeps no
        /// copy of it, so the caller owns the handle and hands it back here when finished.
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSDestroy(IntPtr HDS);

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSOpen(IntPtr HDS);

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSOpenEmpty(IntPtr HDS);

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSClose(IntPtr HDS);               //  returns 1

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSActive(IntPtr HDS);              //  1 if active

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSBOF(IntPtr HDS);                 //  1 if no records in DS

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSEOF(IntPtr HDS);                 //  1 if no records in DS

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSIsEmpty(IntPtr HDS);

        /// <summary>
        /// The size is a separate int that nothing here derives from the string, so the caller
        /// keeps it in step with the value passed.
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSSetParam(IntPtr HDS, String ParName, String ANSIValue, int ValueSize);      //  returns 1

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSGetParam(IntPtr HDS, String ParName, StringBuilder Buf, int BufSize);        //  returns 1

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSSetFieldANSIValue(IntPtr HDS, String FieldName, String ANSIValue, int BufSize);     //  returns filled characters count

        /// <summary>
        /// After the call, ANSIValue.ToString() gives the text copied back; the returned count
        /// tells how much of the buffer holds the value.
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSGetFieldANSIValue(IntPtr HDS, String FieldName, StringBuilder ANSIValue, int ValueSize);        //  returns filled characters count

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSGetFieldValue(IntPtr HDS, String FieldName, StringBuilder ANSIValue, int ValueSize);   //  filled characters count

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSGetFieldAccessType(IntPtr HDS, String FieldName);       //      returns access flags (look file dsconst.bas)

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSGetRecAccessType(IntPtr HDS);                //      returns access flags (look file dsconst.bas)

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSFirst(IntPtr HDS);                                       //      1 if correct record selected

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSLast(IntPtr HDS);                                       //      1 if correct record selected

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSNext(IntPtr HDS);                                       //      1 if correct record selected

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSPrior(IntPtr HDS);                                      //      1 if correct record selected

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSRecordCount(IntPtr HDS);                      //      returns 0 (set empty) or number of records

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSRecNo(IntPtr HDS);                                   //      returns 0 (set empty) or logical record number in DS

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSInsert(IntPtr HDS);

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSAppend(IntPtr HDS);

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSDuplicateRow(IntPtr HDS);

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSEdit(IntPtr HDS);

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSPost(IntPtr HDS);

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSCancel(IntPtr HDS);          //  returns 1

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSDelete(IntPtr HDS);          //  returns 1

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSRefresh(IntPtr HDS);                //  1 if correct record selected

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSGotoRow(IntPtr HDS);                //  1 if correct row selected

        /// <summary>
        /// Each string is paired with a size argument the caller supplies. Options is a plain int
        /// taken from the constants file named below.
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSSearch(IntPtr HDS, String FindValueBuf, int FindValueBufSize, String SeparatorBuf, int SeparatorBufSize,
                        int Options, String Direction);
        //  returns 1 if correct row selected
        //  look into dsconst.bas for options values
        //  Direction is a separated SetString - 'F','P','N','L' according to first, prior, next,
        //                        last searches

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int DSEvalExpr(IntPtr HDS, String Expression, StringBuilder Buf, int BufSize);     //  returns 1

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int ElemToSet(String Elements);         //      Converts WB5 elements to set string

        /// <summary>
        /// The transaction functions take no handle, so they work on state held inside the native
        /// library rather than on a dataset passed from here.
        /// </summary>
        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int StartTran();

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int CommitTran();

        [DllImport("EConnect.dll", CharSet = CharSet.Unicode)]
        public static extern int RollbackTran();
    }
}
