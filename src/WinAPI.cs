/*
 * Imports memcpy from msvcrt.dll with the cdecl convention, copying a given byte count from one
 * unmanaged pointer to another.
 */
using System;
using System.Runtime.InteropServices;

namespace VELROLIN
{
	internal static class WinAPI
	{
		[DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl, SetLastError = false)]
		public static extern void memcpy(IntPtr destination, IntPtr source, UIntPtr length);
	}
}
