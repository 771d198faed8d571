/*
 * Exposes an integer-returning Check function from the native chkandroid library.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ASJni {
    [DllImport("chkandroid", EntryPoint = "Check")]
    public static extern int Check([MarshalAs(UnmanagedType.LPStr)] string chk);
}
