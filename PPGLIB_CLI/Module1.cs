using System;
using System.Runtime.InteropServices;

// Native helpers of the library module.
internal static class Module1
{
    // A native string field holds a 32-bit pointer to zero-terminated UTF-16 text; a zero pointer
    // reads as "".
    public static unsafe string memMarshalToManagedFromString(ATL.NativeString* nativeString)
    {
        IntPtr text = new IntPtr(*(int*)nativeString);
        if (text == IntPtr.Zero)
            return "";
        return Marshal.PtrToStringUni(text);
    }

    public static unsafe void FreeNativeMemory(void* memory)
    {
        Marshal.FreeHGlobal(new IntPtr(memory));
    }
}
