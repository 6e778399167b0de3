/*
 * Sequential layout makes this struct marshal field for field as the Win32 SECURITY_ATTRIBUTES
 * record.
 */
using System;
using System.Runtime.InteropServices;

namespace MySql.Data.Common
{
  [StructLayout(LayoutKind.Sequential)]
	internal struct SECURITY_ATTRIBUTES
	{
		public int nLength;							//DWORD
		public IntPtr lpSecurityDescriptor;			//LPVOID 
		public int  bInheritHandle;					//BOOL 
	}
}
