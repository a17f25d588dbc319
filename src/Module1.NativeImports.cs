/*
 * Declares, on the partial class Module1, a set of static state fields kept at fixed addresses and
 * P/Invoke entry points into the C runtime, Win32 (kernel32, user32, gdi32, advapi32, winmm) and
 * Direct3D 8 with its D3DX, X-file and error-text libraries. No method here has a body. Since no
 * EntryPoint is given, the runtime binds each one at first call to an export named exactly like
 * the method, so renaming a method changes which export is looked up. Sizes, WPARAM and LPARAM are
 * declared as 32-bit and ThisCall is used, so the signatures fit a 32-bit x86 process. Imports
 * with SetLastError capture the Win32 error for Marshal.GetLastWin32Error. The d3dx8 and dxerr8
 * imports and a few CRT ones don't, so their failures show only in return values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

static unsafe partial class Module1 {
    /// <summary>
    /// FixedAddressValueType keeps each of these static fields at one address for its whole
    /// lifetime, so a pointer taken to it by native or unsafe managed code stays valid.
    /// </summary>
    [FixedAddressValueType]
    internal static int ExitGuard;
    [FixedAddressValueType]
    internal static RuntimeSupport.Progress.State ExitProgress;
    [FixedAddressValueType]
    internal static bool StartupFlag;
    [FixedAddressValueType]
    internal static RuntimeSupport.Progress.State LoadProgress;
    [FixedAddressValueType]
    internal static int ExitRequested;
    [FixedAddressValueType]
    internal static RuntimeSupport.Progress.State InitProgress;
    [FixedAddressValueType]
    internal static RuntimeSupport.Progress.State UnloadProgress;
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [FixedAddressValueType]
    internal static RuntimeSupport.ProgressOwner ProgressOwner;
    /// <summary>
    /// This field and the end pointer below share one type: a pointer to slots holding
    /// parameterless void function pointers.
    /// </summary>
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;
    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// SuppressUnmanagedCodeSecurity, used on every import here, removes the per-call code access
    /// security stack walk under .NET Framework. With Cdecl, the caller pops the arguments.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern void* _getFiberPtrId();

    /// <summary>
    /// _amsg_exit reports a runtime error by its code and ends the process, so code after a call to
    /// it is not reached.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    /// <summary>
    /// Seeds the CRT stack-protection cookie. It has to run before any function compiled with
    /// buffer checks returns, since those functions compare against the cookie.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    /// <summary>
    /// The argument is in milliseconds. Sleep(0) gives up the rest of the time slice, and any wait
    /// can overrun by a scheduler tick.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// The string argument is marshaled with the default ANSI conversion to a char pointer for the
    /// duration of the call.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void LogError(string p0, Exception p1);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void LogMessage(string p0);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void FlushLog();

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void ChainException(Exception p0, Exception p1);

    /// <summary>
    /// The delegate is marshaled as a native function pointer that does not root it. The caller
    /// must keep the EventHandler reachable for as long as native code may call through that
    /// pointer.
    /// </summary>
    [DllImport("advapi32.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void RegisterHandler(EventHandler p0);

    /// <summary>
    /// _cexit runs the registered exit routines and flushes streams, but returns instead of ending
    /// the process.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    /// <summary>
    /// By default terminate calls abort, so it does not return.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// ThisCall passes p0, the object the member works on, in ECX on x86 and the remaining
    /// arguments on the stack. The same holds for every ThisCall import below.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern std.BasicString* AssignString(std.BasicString* p0, std.BasicString* p1);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void DisposeString(std.BasicString* p0);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern sbyte* GetStringData(std.BasicString* p0);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern std.StdCopyableA* ConcatenateStrings(std.StdCopyableA* p0, std.StdCopyableA* p1);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern std.StdCopyableB* ConcatenateWideStrings(std.StdCopyableB* p0, std.StdCopyableB* p1);

    /// <summary>
    /// sin, cos and tan take radians: sin(Math.PI / 6) is 0.5 up to rounding.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double sin(double p0);

    /// <summary>
    /// Returns 0 on success and EOF on failure. Either way, the FILE pointer must not be used
    /// afterwards.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int fclose(_iobuf* p0);

    /// <summary>
    /// Fills the screen coordinates of the whole window, frame included. A window at (100, 50)
    /// sized 800 by 600 gives left 100, top 50, right 900, bottom 650. A nonzero result means
    /// success.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int GetWindowRect(HWND__* p0, tagRECT* p1);

    /// <summary>
    /// cbSize in the class struct must be set to its size before the call. The result is the class
    /// atom, or 0 on failure, with details from the captured last error.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern ushort RegisterClassExA(tagWNDCLASSEXA* p0);

    /// <summary>
    /// Posts WM_QUIT carrying the given exit code, which makes GetMessage return 0 and ends a
    /// standard message loop.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void PostQuitMessage(int p0);

    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern HWND__* GetParent(HWND__* p0);

    /// <summary>
    /// p1 is either a resource name or an integer identifier held in the low word of the pointer. A
    /// null instance selects the predefined system icons.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern HICON__* LoadIconA(HINSTANCE__* p0, sbyte* p1);

    /// <summary>
    /// cbSize in tagWINDOWINFO must be set before the call, or it fails.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int GetWindowInfo(HWND__* p0, tagWINDOWINFO* p1);

    /// <summary>
    /// Adjusts a display counter instead of setting a flag: nonzero adds one, zero subtracts one,
    /// and the cursor shows while the count is 0 or more. Starting at 0, two hide calls leave -2,
    /// so two show calls are needed to bring it back. The return is the new count.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int ShowCursor(int p0);

    /// <summary>
    /// Returns 0 on success and an errno value otherwise. On failure the FILE pointer written
    /// through p0 is null, so check the return before using it.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int fopen_s(_iobuf** p0, sbyte* p1, sbyte* p2);

    /// <summary>
    /// Returns null on failure. The last argument reaches the window procedure with the creation
    /// message.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern HWND__* CreateWindowExA(uint p0, sbyte* p1, sbyte* p2, uint p3, int p4, int p5, int p6, int p7, HWND__* p8, HMENU__* p9, HINSTANCE__* p10, void* p11);

    /// <summary>
    /// The third and fourth parameters and the result are 32-bit here, which matches WPARAM, LPARAM
    /// and LRESULT only in a 32-bit process.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int DefWindowProcA(HWND__* p0, uint p1, uint p2, int p3);

    /// <summary>
    /// p2 points to an in or out buffer whose type depends on the action code in p0. Nonzero means
    /// success.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int SystemParametersInfoA(uint p0, uint p1, void* p2, uint p3);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double cos(double p0);

    /// <summary>
    /// A negative input gives NaN rather than an error code.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double sqrt(double p0);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern std.exception* CopyException(std.exception* p0, std.exception* p1);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void DisposeException(std.exception* p0);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern sbyte* GetExceptionMessage(std.exception* p0);

    /// <summary>
    /// Width and height include the frame, so sizing for a given client area needs the frame added.
    /// If GetWindowRect gives 816 by 639 while GetClientRect gives 800 by 600, the frame adds 16
    /// and 39. A nonzero last argument repaints.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int MoveWindow(HWND__* p0, int p1, int p2, int p3, int p4, int p5);

    /// <summary>
    /// Compares ignoring ASCII case, as _stricmp does. 0 means equal, so test for zero.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int _strcmpi(sbyte* p0, sbyte* p1);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double tan(double p0);

    /// <summary>
    /// acos and asin accept only -1 through 1 and return NaN outside that range. A dot product of
    /// unit vectors can round to 1.0000001, so clamp before calling. Results are radians: acos(0)
    /// is about 1.5708.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double acos(double p0);

    /// <summary>
    /// p1 is the destination size including the terminator, so copying "abc" needs at least 4. If
    /// the source does not fit, the destination is emptied and the invalid-parameter handler runs.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

    /// <summary>
    /// Returns an HRESULT. Failures have the high bit set and so are negative as int. On failure
    /// the last buffer can carry the assembler's error text, and each buffer returned is a COM
    /// object that needs Release.
    /// </summary>
    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern int D3DXAssembleShader(void* p0, uint p1, uint p2, ID3DXBuffer** p3, ID3DXBuffer** p4, ID3DXBuffer** p5);

    /// <summary>
    /// Returns the resource size in bytes, or 0 on failure. Resource data found through
    /// FindResourceA and LoadResource belongs to the module and is not freed by the caller.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern uint SizeofResource(HINSTANCE__* p0, HRSRC__* p1);

    /// <summary>
    /// Milliseconds since Windows started, wrapping to 0 after 2^32 ms, about 49.7 days. An elapsed
    /// time taken as an unsigned difference survives the wrap: 5 minus 4294967291 gives 10 in
    /// unchecked uint arithmetic.
    /// </summary>
    [DllImport("winmm.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern uint timeGetTime();

    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void* LoadResource(HINSTANCE__* p0, HRSRC__* p1);

    /// <summary>
    /// Returns null if no resource of that name and type exists.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern HRSRC__* FindResourceA(HINSTANCE__* p0, sbyte* p1, sbyte* p2);

    /// <summary>
    /// Returns seconds since the Unix epoch, and also stores them through p0 when p0 is not null.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern long _time64(long* p0);

    /// <summary>
    /// Returns the formatted length without the terminator, so the buffer for vsprintf_s needs one
    /// more byte: "x=%d" with 42 yields 4 and needs 5 bytes. The second argument is a va_list
    /// pointer.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int _vscprintf_p(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Returns the characters written excluding the terminator, or 0 if the buffer size in p1 is
    /// too small, in which case the buffer contents are undefined.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern uint strftime(sbyte* p0, uint p1, sbyte* p2, tm* p3);

    /// <summary>
    /// p1 is the buffer size including the terminator. On overflow the buffer is emptied and the
    /// invalid-parameter handler runs.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int vsprintf_s(sbyte* p0, uint p1, sbyte* p2, sbyte* p3);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int fflush(_iobuf* p0);

    /// <summary>
    /// Returns 0 on success. It takes the time by pointer, so pass the address of a _time64 result.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int _localtime64_s(tm* p0, long* p1);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double fabs(double p0);

    /// <summary>
    /// Origins 0, 1 and 2 are SEEK_SET, SEEK_CUR and SEEK_END. Seeking 0 from the end and then
    /// calling ftell gives the byte size, after which a seek back to 0 is needed before fread.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int fseek(_iobuf* p0, int p1, int p2);

    /// <summary>
    /// p1 is the total destination size, not the room left: a 16-byte buffer holding "abc" can take
    /// 12 more characters.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int strcat_s(sbyte* p0, uint p1, sbyte* p2);

    /// <summary>
    /// Returns whole items read, which can be fewer than requested. Asking for 10 items of 4 bytes
    /// with 30 bytes left returns 7, and the 2 trailing bytes don't count as an item.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern uint fread(void* p0, uint p1, uint p2, _iobuf* p3);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int _stricmp(sbyte* p0, sbyte* p1);

    /// <summary>
    /// floor rounds toward negative infinity and ceil toward positive infinity: floor(-1.5) is -2
    /// and ceil(-1.5) is -1.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double floor(double p0);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double ceil(double p0);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double asin(double p0);

    /// <summary>
    /// Gives client coordinates, so left and top are 0 and right and bottom are the client width
    /// and height.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int GetClientRect(HWND__* p0, tagRECT* p1);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int __CxxDetectRethrow(void* p0);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Returns null when the SDK version argument does not match the installed runtime. The
    /// interface it returns is a COM object that needs Release.
    /// </summary>
    [DllImport("d3d8.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern IDirect3D8* Direct3DCreate8(uint p0);

    /// <summary>
    /// p2 is the character count without the terminator. The size is measured in the font currently
    /// selected into the DC.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int GetTextExtentPoint32A(HDC__* p0, sbyte* p1, int p2, tagSIZE* p3);

    /// <summary>
    /// Colors are COLORREF values laid out as 0x00BBGGRR, so pure red is 0x000000FF. Both color
    /// setters return the previous color so it can be restored.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern uint SetTextColor(HDC__* p0, uint p1);

    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int DeleteDC(HDC__* p0);

    /// <summary>
    /// Writes the pixel pointer through p3. That memory belongs to the bitmap and is released with
    /// DeleteObject. A negative height in the header gives top-down rows.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern HBITMAP__* CreateDIBSection(HDC__* p0, tagBITMAPINFO* p1, uint p2, void** p3, void* p4, uint p5);

    /// <summary>
    /// A negative height asks for a character height of that many logical units, internal leading
    /// excluded. A positive height matches the full cell height.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern HFONT__* CreateFontA(int p0, int p1, int p2, int p3, int p4, uint p5, uint p6, uint p7, uint p8, uint p9, uint p10, uint p11, uint p12, sbyte* p13);

    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int GetDeviceCaps(HDC__* p0, int p1);

    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern uint SetBkColor(HDC__* p0, uint p1);

    /// <summary>
    /// An object still selected into a DC must first be swapped out with SelectObject, which
    /// returns the previously selected object so it can be put back.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int DeleteObject(void* p0);

    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void* SelectObject(HDC__* p0, void* p1);

    /// <summary>
    /// A DC from CreateCompatibleDC is freed with DeleteDC, while one from GetDC is returned with
    /// ReleaseDC.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern HDC__* CreateCompatibleDC(HDC__* p0);

    /// <summary>
    /// Multiplies into a 64-bit intermediate and rounds the division: MulDiv(10, 96, 72) gives 13
    /// from 13.33. Returns -1 on overflow or a zero divisor.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int MulDiv(int p0, int p1, int p2);

    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int SetMapMode(HDC__* p0, int p1);

    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern uint SetTextAlign(HDC__* p0, uint p1);

    /// <summary>
    /// p6 is the character count. A null spacing array in p7 uses the font's default advances.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int ExtTextOutA(HDC__* p0, int p1, int p2, uint p3, tagRECT* p4, sbyte* p5, uint p6, int* p7);

    /// <summary>
    /// Converts the point in place.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int ScreenToClient(HWND__* p0, tagPOINT* p1);

    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern int D3DXComputeNormalMap(IDirect3DTexture8* p0, IDirect3DTexture8* p1, tagPALETTEENTRY* p2, uint p3, uint p4, float p5);

    /// <summary>
    /// p1 and p2 are the image bytes and their length. A color key of 0 disables keying, and the
    /// texture comes back through p14 as a COM object needing Release.
    /// </summary>
    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern int D3DXCreateTextureFromFileInMemoryEx(IDirect3DDevice8* p0, void* p1, uint p2, uint p3, uint p4, uint p5, uint p6, _D3DFORMAT p7, _D3DPOOL p8, uint p9, uint p10, uint p11, _D3DXIMAGE_INFO* p12, tagPALETTEENTRY* p13, IDirect3DTexture8** p14);

    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern int D3DXCreateTextureFromFileExA(IDirect3DDevice8* p0, sbyte* p1, uint p2, uint p3, uint p4, uint p5, _D3DFORMAT p6, _D3DPOOL p7, uint p8, uint p9, uint p10, _D3DXIMAGE_INFO* p11, tagPALETTEENTRY* p12, IDirect3DTexture8** p13);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern std.BasicString* AssignCString(std.BasicString* p0, sbyte* p1);

    /// <summary>
    /// Throws a native C++ exception built from the object and its throw descriptor, and does not
    /// return normally.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// Invokes the CRT invalid-parameter handler, which by default ends the process.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void _invalid_parameter_noinfo();

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern std.exception* AssignExceptionMessage(std.exception* p0, sbyte** p1);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern std.exception* MoveException(std.exception* p0);

    /// <summary>
    /// Returns the position as a 32-bit value, or -1 on error, so offsets past 2 GB are out of
    /// range.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int ftell(_iobuf* p0);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

    /// <summary>
    /// A null rectangle in p4 saves the whole surface.
    /// </summary>
    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern int D3DXSaveSurfaceToFileA(sbyte* p0, _D3DXIMAGE_FILEFORMAT p1, IDirect3DSurface8* p2, tagPALETTEENTRY* p3, tagRECT* p4);

    /// <summary>
    /// Takes the vertical field of view in radians and the aspect as width over height: 800 by 600
    /// gives 1.3333. Like the other D3DX math calls here, it returns p0, so calls can be nested.
    /// </summary>
    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXMATRIX* D3DXMatrixPerspectiveFovLH(D3DXMATRIX* p0, float p1, float p2, float p3, float p4);

    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXMATRIX* D3DXMatrixTranspose(D3DXMATRIX* p0, D3DXMATRIX* p1);

    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int GetDIBits(HDC__* p0, HBITMAP__* p1, uint p2, uint p3, void* p4, tagBITMAPINFO* p5, uint p6);

    /// <summary>
    /// The result is p1 times p2. With the row vectors D3DX uses, p1's transform applies first, so
    /// swapping the arguments changes the result.
    /// </summary>
    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXMATRIX* D3DXMatrixMultiply(D3DXMATRIX* p0, D3DXMATRIX* p1, D3DXMATRIX* p2);

    /// <summary>
    /// The result represents rotation p1 followed by rotation p2.
    /// </summary>
    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXQUATERNION* D3DXQuaternionMultiply(D3DXQUATERNION* p0, D3DXQUATERNION* p1, D3DXQUATERNION* p2);

    /// <summary>
    /// The mask and color bitmaps written into the struct belong to the caller and need
    /// DeleteObject.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int GetIconInfo(HICON__* p0, _ICONINFO* p1);

    /// <summary>
    /// Each GetDC must be paired with a ReleaseDC on the same window.
    /// </summary>
    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern HDC__* GetDC(HWND__* p0);

    /// <summary>
    /// The angle is in radians.
    /// </summary>
    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXQUATERNION* D3DXQuaternionRotationAxis(D3DXQUATERNION* p0, D3DXVECTOR3* p1, float p2);

    [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int ReleaseDC(HWND__* p0, HDC__* p1);

    /// <summary>
    /// Returns null when the matrix has no inverse. When p1 is not null, it receives the
    /// determinant.
    /// </summary>
    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXMATRIX* D3DXMatrixInverse(D3DXMATRIX* p0, float* p1, D3DXMATRIX* p2);

    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXVECTOR3* D3DXVec3Normalize(D3DXVECTOR3* p0, D3DXVECTOR3* p1);

    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXMATRIX* D3DXMatrixRotationQuaternion(D3DXMATRIX* p0, D3DXQUATERNION* p1);

    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXMATRIX* D3DXMatrixTranslation(D3DXMATRIX* p0, float p1, float p2, float p3);

    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern int D3DXAssembleShaderFromFileA(sbyte* p0, uint p1, ID3DXBuffer** p2, ID3DXBuffer** p3, ID3DXBuffer** p4);

    /// <summary>
    /// p1 is the eye, p2 the target and p3 the up vector. The up vector must not be parallel to the
    /// view direction.
    /// </summary>
    [DllImport("d3dx8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern D3DXMATRIX* D3DXMatrixLookAtLH(D3DXMATRIX* p0, D3DXVECTOR3* p1, D3DXVECTOR3* p2, D3DXVECTOR3* p3);

    /// <summary>
    /// With a null buffer it returns the size needed. Otherwise it returns the bytes written, or 0
    /// on failure.
    /// </summary>
    [DllImport("gdi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int GetObjectA(void* p0, int p1, void* p2);

    /// <summary>
    /// Registry functions return their error code directly, with 0 for success, instead of going
    /// through the last error.
    /// </summary>
    [DllImport("advapi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int RegCloseKey(HKEY__* p0);

    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int CloseHandle(void* p0);

    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void OutputDebugStringA(sbyte* p0);

    /// <summary>
    /// A length of -1 in p3 means null-terminated, and the count returned then includes the
    /// terminator. Passing 0 in p5 returns the needed size in UTF-16 units without writing
    /// anything.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    /// <summary>
    /// A key handle written through p4 on success must later be passed to RegCloseKey.
    /// </summary>
    [DllImport("advapi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int RegOpenKeyExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, HKEY__** p4);

    /// <summary>
    /// Adds no terminator when the source is p2 characters or longer: copying "abcd" with p2 of 4
    /// leaves the buffer unterminated.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    /// <summary>
    /// p5 is in/out: buffer size going in, data size coming out. A buffer that is too small returns
    /// ERROR_MORE_DATA along with the needed size, and stored strings may lack a terminator.
    /// </summary>
    [DllImport("advapi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int RegQueryValueExA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, byte* p4, uint* p5);

    [DllImport("advapi32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int RegSetValueExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, byte* p4, uint p5);

    /// <summary>
    /// Failure returns INVALID_HANDLE_VALUE, which is -1 cast to a pointer, not null. A valid
    /// handle is closed with CloseHandle.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

    /// <summary>
    /// p2 is the size of the info struct. Returns the bytes written, or 0 on failure.
    /// </summary>
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern uint VirtualQuery(void* p0, _MEMORY_BASIC_INFORMATION* p1, uint p2);

    /// <summary>
    /// Both dxerr8 calls map an HRESULT to static text that the caller does not free.
    /// </summary>
    [DllImport("dxerr8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern sbyte* DXGetErrorDescription8A(int p0);

    /// <summary>
    /// The interface written through p0 is a COM object that needs Release.
    /// </summary>
    [DllImport("d3dxof.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int DirectXFileCreate(IDirectXFile** p0);

    [DllImport("dxerr8.dll", CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
    public static extern sbyte* DXGetErrorString8A(int p0);

    /// <summary>
    /// Returns 0 when the first p2 bytes match. Struct padding bytes take part in the comparison.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern int memcmp(void* p0, void* p1, uint p2);

    /// <summary>
    /// Takes y first, then x, and returns radians from -π to π: atan2(1, -1) is about 2.356, a
    /// quadrant that a plain arctangent of -1 would lose.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern double atan2(double p0, double p1);
}
