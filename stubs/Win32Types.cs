// Stand-in for the Win32 and C runtime headers (windows.h, stdio.h, time.h, ehdata.h): handles and
// records the project's code passes, with their public sizes where one is held by value.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)] internal struct tagPOINT { public int x, y; }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct tagRECT { }
internal struct HBITMAP__ { }
internal struct HDC__ { }
internal struct HFONT__ { }
internal struct HICON__ { }
internal struct HINSTANCE__ { }
internal struct HKEY__ { }
internal struct HMENU__ { }
internal struct HRSRC__ { }
internal struct HWND__ { }
internal struct _ICONINFO { }
internal struct _MEMORY_BASIC_INFORMATION { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct tagBITMAPINFO { }
internal struct tagPALETTEENTRY { }
internal struct tagSIZE { }
internal struct tagWINDOWINFO { }
internal struct tagWNDCLASSEXA { }
internal struct _iobuf { }
internal struct tm { }
internal struct _EXCEPTION_POINTERS { }
internal struct _s__ThrowInfo { }
