// Stand-in for the C++/CLI runtime start-up library (msvcm: mstartup.cpp, msilexit.cpp): the state
// and the exit lists that Module1's start-up and shut-down helpers use, kept in managed statics.
using System;
using System.Runtime.InteropServices;

internal struct LanguageSupport { }
internal struct GcRootString { }
internal struct GcRootObject { }
internal class ThisModule { }
internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

namespace RuntimeSupport
{
    internal struct Progress
    {
        internal enum State { NotStarted }
    }

    internal struct ProgressOwner { }
}

internal static unsafe partial class Module1
{
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static bool IsDllAttachHandled;
    internal static bool IsProcessStartupHandled;
    internal static bool IsCrtInitialized;
    internal static bool IsRuntimeInitialized;
    internal static bool ExitListLockInitialized;
    internal static int ActiveDomainCount;
    internal static delegate*<void>* ExitListBegin;
    internal static delegate*<void>* ExitListEnd;
    internal static uint ExitListSize;

    internal static bool IsDllAttachPending() => __native_dllmain_reason == 1;

    internal static bool IsProcessStartupPending() => __native_dllmain_reason == uint.MaxValue;

    internal static bool IsExitListInitialized() => ExitListLockInitialized;

    internal static void InitializeExitList() => ExitListLockInitialized = true;

    internal static void StoreHandleValue(GcRootObject* root, object value)
    {
        *(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToInt32();
    }

    internal static void InitializeDefaultAppDomain() => _initatexit_app_domain();

    /// <summary>
    /// Only marks the module as started here: languageSupport is ignored and no native static
    /// initialisers run, whereas the C++/CLI runtime's native start-up runs those initialisers
    /// before it reaches the initialised state.
    /// </summary>
    internal static void InitializeNativeModule(LanguageSupport* languageSupport)
    {
        _initatexit_m();
        __native_startup_state = __enative_startup_state.__initialized;
        IsCrtInitialized = true;
        IsRuntimeInitialized = true;
    }

    internal static int _atexit_m_appdomain(delegate*<void> function)
    {
        if (__onexitbegin_app_domain == null || __onexitend_app_domain - __onexitbegin_app_domain >= __exit_list_size_app_domain)
        {
            return -1;
        }
        *__onexitend_app_domain++ = function;
        return 0;
    }

    internal static void _app_exit_callback() => RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);

    internal static void _exit_callback() => RunExitList(ref ExitListBegin, ref ExitListEnd);

    static void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end)
    {
        if (begin == null)
        {
            return;
        }
        while (end > begin)
        {
            (*--end)();
        }
        Marshal.FreeHGlobal((IntPtr)begin);
        begin = end = null;
    }

    internal static void AppDomainExitHandler() => ActiveDomainCount = 0;

    internal static void CleanupNativeRuntime()
    {
        IsRuntimeInitialized = false;
        __native_startup_state = __enative_startup_state.__uninitialized;
    }
}
