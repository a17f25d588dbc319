/*
 * Tracks the module's startup and shutdown state, keeps load-error text in GC handle slots, and
 * provides small vector, matrix and color routines plus the vegetation creator. The runtime part
 * counts active app domains and runs exit callbacks, and native cleanup runs only when that count
 * reaches zero. The vegetation functions share one CVegetationCreator block, whose fields are
 * reached by byte offset. CreateVegetationCreator sets up the engine, the camera defaults and an
 * empty bush material. CreateTerrainWithVegetation builds terrain 0 and scatters bushes.
 * SetMouseButtonState and RenderVegetationCreator turn mouse drags into an orbit camera before
 * each frame is drawn. Main only starts the Windows Forms application.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using RuntimeSupport;

internal partial class Module1
{
	/// <summary>
	/// uint.MaxValue marks the stored reason as not set, so any other value counts as set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainReasonSet()
	{
		return __native_dllmain_reason != uint.MaxValue;
	}

	/// <summary>
	/// Reports attach only when the stored reason is exactly 1. IsDllProcessDetach below tests for
	/// exactly 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllProcessAttach()
	{
		return __native_dllmain_reason == 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllProcessDetach()
	{
		return __native_dllmain_reason == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsVcclritReasonSet()
	{
		return __native_vcclrit_reason != uint.MaxValue;
	}

	/// <summary>
	/// Returns false only when the main reason is set to 0 or 1 and the other reason is still
	/// unset. For example, main 1 with the other unset gives false, while main 3, or any set value
	/// of the other reason, gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsUnhandledDllReason()
	{
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
	}

	/// <summary>
	/// Ignores the cookie and returns 0 every time. The KeepAlive call on a boxed constant changes
	/// no state.
	/// </summary>
	internal static unsafe int NoOpExitHandler(void* cookie)
	{
		GC.KeepAlive(2147483647);
		return 0;
	}

	/// <summary>
	/// Returns true first when an attach is pending and not yet handled. Otherwise it needs process
	/// startup to be pending and unhandled, with the startup state still uninitialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CanRunShutdown()
	{
		if (IsDllAttachPending() && !IsDllAttachHandled)
		{
			return true;
		}
		return IsProcessStartupPending() && !IsProcessStartupHandled && __native_startup_state == __enative_startup_state.__uninitialized;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsRuntimeReady()
	{
		return IsRuntimeInitialized;
	}

	/// <summary>
	/// Each reset helper here puts one shared flag or progress value back to its starting state and
	/// does nothing else, so ordering them against startup is left to the caller.
	/// </summary>
	internal static void ResetExitRequested()
	{
		ExitRequested = 0;
	}

	internal static void ResetExitGuard()
	{
		ExitGuard = 0;
	}

	internal static void ClearStartupFlag()
	{
		StartupFlag = false;
	}

	internal static void ResetInitProgress()
	{
		InitProgress = Progress.State.NotStarted;
	}

	internal static void ResetLoadProgress()
	{
		LoadProgress = Progress.State.NotStarted;
	}

	internal static void ResetUnloadProgress()
	{
		UnloadProgress = Progress.State.NotStarted;
	}

	internal static void ResetExitProgress()
	{
		ExitProgress = Progress.State.NotStarted;
	}

	/// <summary>
	/// Writes the step's failure text into the slot before the call, so a later GetGcHandleTarget
	/// on the same slot yields a message that names this step if it throws.
	/// </summary>
	internal unsafe static void ReportAppDomainInitFailure(LanguageSupport* languageSupport)
	{
		SetGcHandleTarget((GcRootString*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultAppDomain();
	}

	/// <summary>
	/// Follows the same pattern as above: the slot text is replaced first, and then
	/// OnAppDomainUnload is registered for unload events.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadHandler(LanguageSupport* languageSupport)
	{
		SetGcHandleTarget((GcRootString*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterHandler(new EventHandler(OnAppDomainUnload));
	}

	internal static void InvokeAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// _cexit runs only while IsCrtInitialized is set, and that flag is cleared right after. A
	/// repeated call therefore skips the CRT teardown and only reruns the callback and clears the
	/// handled flags. The method returns 0 in every case.
	/// </summary>
	internal unsafe static int OnProcessExit(void* cookie)
	{
		_exit_callback();
		IsDllAttachHandled = false;
		if (IsCrtInitialized)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			IsCrtInitialized = false;
		}
		IsProcessStartupHandled = false;
		return 0;
	}

	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		// Acts only after an exit has been requested. Interlocked.Exchange lets only the first
		// caller past ExitGuard until ResetExitGuard clears it. lastDomain is captured before the
		// callback, so native cleanup follows only when this decrement took the count from 1 to 0.
		// With two domains, the first unload leaves 1 and skips cleanup.
		if (ExitRequested != 0 && Interlocked.Exchange(ref ExitGuard, 1) == 0)
		{
			bool lastDomain = Interlocked.Decrement(ref ActiveDomainCount) == 0;
			_app_exit_callback();
			if (lastDomain)
			{
				CleanupNativeRuntime();
			}
		}
	}

	/// <summary>
	/// Undoes the ActiveDomainCount increment made by LoadNativeModule. Anything thrown while
	/// cleaning up is chained with the original load exception by ChainException instead of
	/// escaping. The bare catch covers throws that are not Exception objects.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void CleanupOnLoadFailure(LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref ActiveDomainCount) == 0;
			InvokeAppExitCallback();
			if (lastDomain)
			{
				CleanupNativeRuntime();
			}
		}
		catch (Exception ex)
		{
			ChainException(innerException, ex);
		}
		catch
		{
			ChainException(innerException, null);
		}
	}

	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void LoadNativeModule(LanguageSupport* languageSupport)
	{
		// Set only after the increment has run, so the catch blocks decrement the count only when
		// it was actually raised.
		bool domainCounted = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// The slot first holds the generic load message, and the logging in the catch blocks
			// reads whatever text the slot holds at the time of failure.
			SetGcHandleTarget((GcRootString*)languageSupport, "The C++ module failed to load.\n");
			// The increment sits in the finally of an empty try inside a constrained region, so a
			// thread abort cannot land between the increment and the flag being set.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref ActiveDomainCount);
				domainCounted = true;
			}
			InitializeNativeModule(languageSupport);
		}
		catch (Exception ex)
		{
			if (domainCounted)
			{
				CleanupOnLoadFailure(languageSupport, ex);
			}
			LogError(GetGcHandleTarget((GcRootString*)languageSupport), ex);
		}
		catch
		{
			if (domainCounted)
			{
				CleanupOnLoadFailure(languageSupport, null);
			}
			LogError(GetGcHandleTarget((GcRootString*)languageSupport), null);
		}
	}

	/// <summary>
	/// Allocates a GC handle with a null target and stores it in the slot's first 4 bytes. This
	/// must come before SetGcHandleTarget or GetGcHandleTarget on the same slot, and
	/// DestroyHandleSlot releases it.
	/// </summary>
	internal unsafe static LanguageSupport* CreateHandleSlot(LanguageSupport* languageSupport)
	{
		AllocateGcHandle((GcRootString*)languageSupport);
		return languageSupport;
	}

	internal unsafe static void DestroyHandleSlot(LanguageSupport* languageSupport)
	{
		FreeGcHandle((GcRootString*)languageSupport);
	}

	[DebuggerStepThrough]
	internal unsafe static GcRootString* AllocateGcHandle(GcRootString* root)
	{
		// The slot holds the handle as a 32-bit int, and the other accessors rebuild the GCHandle
		// from those 4 bytes.
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)root = handle.ToInt32();
		return root;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandle(GcRootString* root)
	{
		// After Free the slot is zeroed, so it no longer holds the value of the released handle.
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static GcRootString* SetGcHandleTarget(GcRootString* root, string t)
	{
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Target = t;
		return root;
	}

	/// <summary>
	/// Casts the target back to string. SetGcHandleTarget accepts only strings, and a freshly
	/// allocated slot yields null.
	/// </summary>
	internal unsafe static string GetGcHandleTarget(GcRootString* root)
	{
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gchandle = (GCHandle)value;
		return (string)gchandle.Target;
	}

	internal unsafe static void RegisterAppDomainAtexit()
	{
		_atexit_m_appdomain(&AppDomainExitHandler);
	}

	/// <summary>
	/// Calls InitializeExitList only when needed, then checks again rather than assuming that
	/// initialization worked.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureExitListReady()
	{
		if (!IsExitListInitialized())
		{
			InitializeExitList();
		}
		return IsExitListInitialized();
	}

	/// <summary>
	/// Allocates 128 bytes with a capacity of 32 entries, which matches 4-byte pointers. Begin
	/// equal to end marks the list as empty. Returns 1 on success and 0 when the exit list is not
	/// ready.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (EnsureExitListReady())
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			ExitListBegin = (delegate*<void>*)intPtr.ToPointer();
			ExitListEnd = ExitListBegin;
			ExitListSize = 32U;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Unlike _initatexit_m, this returns 1 even when the exit list is not ready, and in that case
	/// it leaves the app-domain list pointers untouched.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (EnsureExitListReady())
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)intPtr.ToPointer();
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		return 1;
	}

	/// <summary>
	/// Zeroes the slot before StoreHandleValue receives it.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void StoreObjectHandle(GcRootObject* root, object value)
	{
		*(int*)root = 0;
		StoreHandleValue(root, value);
	}

	/// <summary>
	/// A zero slot yields null. Otherwise the GCHandle itself, not its target, is returned boxed as
	/// a ValueType.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType LoadObjectHandle(GcRootObject* root)
	{
		uint handle = (uint)(*(int*)root);
		if (handle != 0U)
		{
			IntPtr value = new IntPtr(handle);
			return (ValueType)GCHandle.FromIntPtr(value);
		}
		return null;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer's value as a metadata token, resolves that method in this module and
	/// returns its compiled entry point.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
	}

	/// <summary>
	/// Each of these float helpers computes in double through System.Math and narrows the result
	/// back to float. cos, sin and sqrt below behave the same as cosf, sinf and sqrtf.
	/// </summary>
	internal static float cosf(float _X)
	{
		return (float)Math.Cos((double)_X);
	}

	internal static float sinf(float _X)
	{
		return (float)Math.Sin((double)_X);
	}

	internal static float sqrtf(float _X)
	{
		return (float)Math.Sqrt((double)_X);
	}

	internal static float cos(float _X)
	{
		return (float)Math.Cos((double)_X);
	}

	internal static float sin(float _X)
	{
		return (float)Math.Sin((double)_X);
	}

	internal static float sqrt(float _X)
	{
		return (float)Math.Sqrt((double)_X);
	}

	internal unsafe static D3DXVECTOR2* GetD3DVector2Pointer(D3DXVECTOR2* vector)
	{
		return vector;
	}

	/// <summary>
	/// Writes x, y and z at byte offsets 0, 4 and 8.
	/// </summary>
	internal unsafe static D3DXVECTOR3* SetVector3Components(D3DXVECTOR3* vector, float x, float y, float z)
	{
		*(float*)vector = x;
		*(float*)((byte*)vector + 4) = y;
		*(float*)((byte*)vector + 8) = z;
		return vector;
	}

	/// <summary>
	/// Both error kinds keep their message string 12 bytes into the object.
	/// </summary>
	internal unsafe static sbyte* GetLogicErrorMessage(std.logic_error* error)
	{
		return GetStringData((std.BasicString*)((byte*)error + 12));
	}

	internal unsafe static sbyte* GetRuntimeErrorMessage(std.runtime_error* error)
	{
		return GetStringData((std.BasicString*)((byte*)error + 12));
	}

	internal unsafe static CMatrix4x4* ResetMatrix4x4(CMatrix4x4* matrix)
	{
		SetIdentityMatrix(matrix);
		return matrix;
	}

	/// <summary>
	/// Copies all sixteen floats at offsets 0 to 60. CloneMatrix4x4 below performs the identical
	/// copy.
	/// </summary>
	[SpecialName]
	internal unsafe static CMatrix4x4* CopyMatrix4x4(CMatrix4x4* matrix, CMatrix4x4* rRHS)
	{
		*(float*)matrix = *(float*)rRHS;
		*(float*)((byte*)matrix + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)matrix + 8) = *(float*)((byte*)rRHS + 8);
		*(float*)((byte*)matrix + 12) = *(float*)((byte*)rRHS + 12);
		*(float*)((byte*)matrix + 16) = *(float*)((byte*)rRHS + 16);
		*(float*)((byte*)matrix + 20) = *(float*)((byte*)rRHS + 20);
		*(float*)((byte*)matrix + 24) = *(float*)((byte*)rRHS + 24);
		*(float*)((byte*)matrix + 28) = *(float*)((byte*)rRHS + 28);
		*(float*)((byte*)matrix + 32) = *(float*)((byte*)rRHS + 32);
		*(float*)((byte*)matrix + 36) = *(float*)((byte*)rRHS + 36);
		*(float*)((byte*)matrix + 40) = *(float*)((byte*)rRHS + 40);
		*(float*)((byte*)matrix + 44) = *(float*)((byte*)rRHS + 44);
		*(float*)((byte*)matrix + 48) = *(float*)((byte*)rRHS + 48);
		*(float*)((byte*)matrix + 52) = *(float*)((byte*)rRHS + 52);
		*(float*)((byte*)matrix + 56) = *(float*)((byte*)rRHS + 56);
		*(float*)((byte*)matrix + 60) = *(float*)((byte*)rRHS + 60);
		return matrix;
	}

	internal unsafe static CMatrix4x4* CloneMatrix4x4(CMatrix4x4* matrix, CMatrix4x4* rRHS)
	{
		*(float*)matrix = *(float*)rRHS;
		*(float*)((byte*)matrix + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)matrix + 8) = *(float*)((byte*)rRHS + 8);
		*(float*)((byte*)matrix + 12) = *(float*)((byte*)rRHS + 12);
		*(float*)((byte*)matrix + 16) = *(float*)((byte*)rRHS + 16);
		*(float*)((byte*)matrix + 20) = *(float*)((byte*)rRHS + 20);
		*(float*)((byte*)matrix + 24) = *(float*)((byte*)rRHS + 24);
		*(float*)((byte*)matrix + 28) = *(float*)((byte*)rRHS + 28);
		*(float*)((byte*)matrix + 32) = *(float*)((byte*)rRHS + 32);
		*(float*)((byte*)matrix + 36) = *(float*)((byte*)rRHS + 36);
		*(float*)((byte*)matrix + 40) = *(float*)((byte*)rRHS + 40);
		*(float*)((byte*)matrix + 44) = *(float*)((byte*)rRHS + 44);
		*(float*)((byte*)matrix + 48) = *(float*)((byte*)rRHS + 48);
		*(float*)((byte*)matrix + 52) = *(float*)((byte*)rRHS + 52);
		*(float*)((byte*)matrix + 56) = *(float*)((byte*)rRHS + 56);
		*(float*)((byte*)matrix + 60) = *(float*)((byte*)rRHS + 60);
		return matrix;
	}

	/// <summary>
	/// Writes 1 to offsets 0, 20, 40 and 60 (floats 0, 5, 10 and 15, the diagonal of a 4x4 float
	/// array) and 0 to the other twelve. Every element is written, so prior contents do not matter.
	/// </summary>
	internal unsafe static void SetIdentityMatrix(CMatrix4x4* matrix)
	{
		*(float*)((byte*)matrix + 60) = 1f;
		*(float*)((byte*)matrix + 40) = 1f;
		*(float*)((byte*)matrix + 20) = 1f;
		*(float*)matrix = 1f;
		*(float*)((byte*)matrix + 56) = 0f;
		*(float*)((byte*)matrix + 52) = 0f;
		*(float*)((byte*)matrix + 48) = 0f;
		*(float*)((byte*)matrix + 44) = 0f;
		*(float*)((byte*)matrix + 36) = 0f;
		*(float*)((byte*)matrix + 32) = 0f;
		*(float*)((byte*)matrix + 28) = 0f;
		*(float*)((byte*)matrix + 24) = 0f;
		*(float*)((byte*)matrix + 16) = 0f;
		*(float*)((byte*)matrix + 12) = 0f;
		*(float*)((byte*)matrix + 8) = 0f;
		*(float*)((byte*)matrix + 4) = 0f;
	}

	internal unsafe static C3DVector* GetVectorPointer(C3DVector* vector)
	{
		return vector;
	}

	internal unsafe static C3DVector* SetVectorComponents(C3DVector* vector, float x, float y, float z)
	{
		*(float*)vector = x;
		*(float*)((byte*)vector + 4) = y;
		*(float*)((byte*)vector + 8) = z;
		return vector;
	}

	internal unsafe static C3DVector* CopyFromD3DVector(C3DVector* vector, _D3DVECTOR* rRHS)
	{
		*(float*)vector = *(float*)rRHS;
		*(float*)((byte*)vector + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)vector + 8) = *(float*)((byte*)rRHS + 8);
		return vector;
	}

	/// <summary>
	/// Computes x = sin(Latitude)·cos(Longitude), y = -sin(Longitude) and z =
	/// cos(Latitude)·cos(Longitude). Because x²+z² = cos²(Longitude), the result always has unit
	/// length. For example, 0 and 0 give (0, 0, 1), and a positive Longitude tilts the vector
	/// toward negative y.
	/// </summary>
	internal unsafe static C3DVector* SetVectorFromSphericalCoords(C3DVector* vector, float Longitude, float Latitude)
	{
		float cosLongitude = (float)Math.Cos((double)Longitude);
		*(float*)vector = (float)((double)((float)Math.Sin((double)Latitude)) * (double)cosLongitude);
		*(float*)((byte*)vector + 4) = -(float)Math.Sin((double)Longitude);
		*(float*)((byte*)vector + 8) = (float)((double)((float)Math.Cos((double)Latitude)) * (double)cosLongitude);
		return vector;
	}

	/// <summary>
	/// Each component is read just before the same component of result is written, so result may be
	/// the same pointer as vector.
	/// </summary>
	internal unsafe static C3DVector* ScaleVector(C3DVector* vector, C3DVector* result, float Scalar)
	{
		*(float*)result = (float)((double)(*(float*)vector) * (double)Scalar);
		*(float*)((byte*)result + 4) = (float)((double)(*(float*)((byte*)vector + 4)) * (double)Scalar);
		*(float*)((byte*)result + 8) = (float)((double)(*(float*)((byte*)vector + 8)) * (double)Scalar);
		return result;
	}

	/// <summary>
	/// The sum is computed per component, so result may alias either input.
	/// </summary>
	internal unsafe static C3DVector* AddVectors(C3DVector* vector, C3DVector* result, C3DVector* rRHS)
	{
		*(float*)result = (float)((double)(*(float*)rRHS) + (double)(*(float*)vector));
		*(float*)((byte*)result + 4) = (float)((double)(*(float*)((byte*)rRHS + 4)) + (double)(*(float*)((byte*)vector + 4)));
		*(float*)((byte*)result + 8) = (float)((double)(*(float*)((byte*)rRHS + 8)) + (double)(*(float*)((byte*)vector + 8)));
		return result;
	}

	/// <summary>
	/// Computes vector × rRHS. For example, (1,0,0) × (0,1,0) gives (0,0,1). result.x is written
	/// before y and z read their inputs, so result must not be the same as vector or rRHS.
	/// </summary>
	internal unsafe static C3DVector* CrossVectors(C3DVector* vector, C3DVector* result, C3DVector* rRHS)
	{
		*(float*)result = (float)((double)(*(float*)((byte*)rRHS + 8)) * (double)(*(float*)((byte*)vector + 4)) - (double)(*(float*)((byte*)rRHS + 4)) * (double)(*(float*)((byte*)vector + 8)));
		*(float*)((byte*)result + 4) = (float)((double)(*(float*)((byte*)vector + 8)) * (double)(*(float*)rRHS) - (double)(*(float*)vector) * (double)(*(float*)((byte*)rRHS + 8)));
		*(float*)((byte*)result + 8) = (float)((double)(*(float*)((byte*)rRHS + 4)) * (double)(*(float*)vector) - (double)(*(float*)rRHS) * (double)(*(float*)((byte*)vector + 4)));
		return result;
	}

	internal unsafe static void NormalizeVector(C3DVector* vector)
	{
		// This holds the squared length until the reciprocal square root replaces it.
		float length = (float)((double)(*(float*)vector) * (double)(*(float*)vector) + (double)(*(float*)((byte*)vector + 4)) * (double)(*(float*)((byte*)vector + 4)) + (double)(*(float*)((byte*)vector + 8)) * (double)(*(float*)((byte*)vector + 8)));
		// A zero vector is left unchanged instead of being divided by zero. For example, (3,0,4)
		// has a squared length of 25 and is scaled by 1/5 to (0.6, 0, 0.8).
		if (length != 0f)
		{
			length = (float)(1.0 / (double)((float)Math.Sqrt((double)length)));
			*(float*)vector = (float)((double)(*(float*)vector) * (double)length);
			*(float*)((byte*)vector + 4) = (float)((double)length * (double)(*(float*)((byte*)vector + 4)));
			*(float*)((byte*)vector + 8) = (float)((double)(*(float*)((byte*)vector + 8)) * (double)length);
		}
	}

	internal unsafe static C2DVector* GetCVector2Pointer(C2DVector* vector)
	{
		return vector;
	}

	internal unsafe static C2DVector* SetVector2Components(C2DVector* vector, float x, float y)
	{
		*(float*)vector = x;
		*(float*)((byte*)vector + 4) = y;
		return vector;
	}

	[SpecialName]
	internal unsafe static CPlane* CopyPlane(CPlane* plane, CPlane* rRHS)
	{
		*(float*)plane = *(float*)rRHS;
		*(float*)((byte*)plane + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)plane + 8) = *(float*)((byte*)rRHS + 8);
		*(float*)((byte*)plane + 12) = *(float*)((byte*)rRHS + 12);
		return plane;
	}

	[SpecialName]
	internal unsafe static CQuaternion* CopyQuaternion(CQuaternion* quaternion, CQuaternion* rRHS)
	{
		*(float*)quaternion = *(float*)rRHS;
		*(float*)((byte*)quaternion + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)quaternion + 8) = *(float*)((byte*)rRHS + 8);
		*(float*)((byte*)quaternion + 12) = *(float*)((byte*)rRHS + 12);
		return quaternion;
	}

	internal unsafe static SColor32Bit* GetColor32Pointer(SColor32Bit* color)
	{
		return color;
	}

	/// <summary>
	/// Bytes are stored in the order b, g, r, a at offsets 0 to 3, so GetColor32Packed yields
	/// 0xAARRGGBB. For example, (100, 149, 237, 255) packs to 0xFF6495ED.
	/// </summary>
	internal unsafe static SColor32Bit* SetColor32Bit(SColor32Bit* c, byte r, byte g, byte b, byte a)
	{
		*((byte*)c + 2) = r;
		*((byte*)c + 1) = g;
		*(byte*)c = b;
		*((byte*)c + 3) = a;
		return c;
	}

	internal unsafe static uint GetColor32Packed(SColor32Bit* color)
	{
		return (((uint)(*((byte*)color + 3)) << 8 | (uint)(*((byte*)color + 2))) << 8 | (uint)(*((byte*)color + 1))) << 8 | (uint)(*(byte*)color);
	}

	/// <summary>
	/// Multiplies by about 1/255, so 255 maps to 1.0 and 128 to about 0.502. Inputs are not
	/// clamped, so 510 would give 2.0.
	/// </summary>
	internal unsafe static SColor128Bit* SetColor128Bit(SColor128Bit* c, int r, int g, int b, int a)
	{
		*(float*)c = (float)r * 0.003921569f;
		*(float*)((byte*)c + 4) = (float)g * 0.003921569f;
		*(float*)((byte*)c + 8) = (float)b * 0.003921569f;
		*(float*)((byte*)c + 12) = (float)a * 0.003921569f;
		return c;
	}

	/// <summary>
	/// Copies the four floats in the same order, the reverse direction from the names of the
	/// parameters.
	/// </summary>
	internal unsafe static _D3DCOLORVALUE* CopyColor128ToD3D(SColor128Bit* color, _D3DCOLORVALUE* colorValue)
	{
		*(float*)colorValue = *(float*)color;
		*(float*)((byte*)colorValue + 4) = *(float*)((byte*)color + 4);
		*(float*)((byte*)colorValue + 8) = *(float*)((byte*)color + 8);
		*(float*)((byte*)colorValue + 12) = *(float*)((byte*)color + 12);
		return colorValue;
	}

	/// <summary>
	/// Returns the first byte, which is 0 for an empty native string.
	/// </summary>
	internal unsafe static sbyte Asc(sbyte* String)
	{
		return *String;
	}

	/// <summary>
	/// Closes the FILE pointer stored at offset 8 when it is nonzero. CloseLogStream below does the
	/// same.
	/// </summary>
	internal unsafe static void CloseLogFile(CLog* log)
	{
		uint file = (uint)(*(int*)((byte*)log + 8));
		if (file != 0U)
		{
			fclose((_iobuf*)file);
		}
	}

	/// <summary>
	/// The priority is kept as an int at offset 4.
	/// </summary>
	internal unsafe static void SetLogPriority(CLog* log, U3D_MESSAGE_PRIORITY NewPriority)
	{
		*(int*)((byte*)log + 4) = (int)NewPriority;
	}

	internal unsafe static void CloseLogStream(CLog* log)
	{
		uint file = (uint)(*(int*)((byte*)log + 8));
		if (file != 0U)
		{
			fclose((_iobuf*)file);
		}
	}

	/// <summary>
	/// Writes four fixed element values, ends them with -1, and clears the bytes at 128 and 129.
	/// </summary>
	internal unsafe static SVSDeclaration* InitVertexDeclaration(SVSDeclaration* declaration)
	{
		*(int*)declaration = 536870912;
		*(int*)((byte*)declaration + 4) = 1073872896;
		*(int*)((byte*)declaration + 8) = 1073872899;
		*(int*)((byte*)declaration + 12) = 1073807367;
		*(int*)((byte*)declaration + 16) = -1;
		*(sbyte*)((byte*)declaration + 128) = 0;
		*(sbyte*)((byte*)declaration + 129) = 0;
		return declaration;
	}

	/// <summary>
	/// The camera keeps this matrix 4028 bytes into its object.
	/// </summary>
	internal unsafe static void GetCameraMatrix(CCamera* camera, CMatrix4x4* pOutMatrix)
	{
		CloneMatrix4x4(pOutMatrix, (CMatrix4x4*)((byte*)camera + 4028));
	}

	/// <summary>
	/// Copies the short at offset 0 and the four floats at 4 to 16. Bytes 2 and 3 are not copied.
	/// </summary>
	[SpecialName]
	internal unsafe static SRotationKey* CopyRotationKey(SRotationKey* key, SRotationKey* rRHS)
	{
		*(short*)key = *(short*)rRHS;
		*(float*)((byte*)key + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)key + 8) = *(float*)((byte*)rRHS + 8);
		*(float*)((byte*)key + 12) = *(float*)((byte*)rRHS + 12);
		*(float*)((byte*)key + 16) = *(float*)((byte*)rRHS + 16);
		return key;
	}

	internal unsafe static SShaderConstant* GetShaderConstantPointer(SShaderConstant* constant)
	{
		return constant;
	}

	[SpecialName]
	internal unsafe static CShaderConstantEnumeration* CopyShaderConstantEnumeration(CShaderConstantEnumeration* enumeration, CShaderConstantEnumeration* rRHS)
	{
		return enumeration;
	}

	/// <summary>
	/// Per stage, the ushort at 82 holds the current texture and the one at 164 holds the texture
	/// this material will release. The value 2000 means no texture. When the texture changes, the
	/// old owned texture is released. With Release set, the new texture becomes owned. The
	/// used-stage count at 80 grows to Stage+1 and shrinks by one only when the last used stage is
	/// cleared. For example, with a count of 1, setting stage 2 gives 3, clearing stage 2 gives 2,
	/// and clearing stage 0 then leaves 2.
	/// </summary>
	internal unsafe static void SetMaterialTexture(CMaterial* material, uint Stage, ushort iTexture, [MarshalAs(UnmanagedType.U1)] bool Release)
	{
		if (iTexture != *(ushort*)((byte*)material + (int)(Stage * 2U) + 82))
		{
			ReleaseTexture((CTextureManager*)(*(int*)((byte*)material + 8) + 220), *(ushort*)((byte*)material + (int)(Stage * 2U) + 164));
			*(short*)((byte*)material + (int)(Stage * 2U) + 164) = 2000;
		}
		if (Release)
		{
			*(ushort*)((byte*)material + (int)(Stage * 2U) + 164) = iTexture;
		}
		*(ushort*)((byte*)material + (int)(Stage * 2U) + 82) = iTexture;
		if (iTexture != 2000)
		{
			// Mode 3 is set when stage 0 is cleared, and it changes to 5 once any texture is set
			// again.
			if (*(int*)((byte*)material + 100) == 3)
			{
				*(int*)((byte*)material + 100) = 5;
			}
			uint usedStages = *(ushort*)((byte*)material + 80);
			uint stageCount;
			if (Stage + 1 > usedStages)
			{
				stageCount = Stage + 1;
			}
			else
			{
				stageCount = usedStages;
			}
			*(short*)((byte*)material + 80) = (short)stageCount;
		}
		else
		{
			if (Stage == 0U)
			{
				*(int*)((byte*)material + 100) = 3;
			}
			ushort usedStages = *(ushort*)((byte*)material + 80);
			if (Stage + 1 == usedStages)
			{
				*(short*)((byte*)material + 80) = (short)(usedStages - 1);
			}
		}
		UpdateMaterialFlags(material);
	}

	/// <summary>
	/// Derives the two flag bytes from the float at offset 24. opaque is set for 0.94 and above.
	/// translucent is set strictly between 0.03 and 0.94. For example, 0.5 gives opaque 0 and
	/// translucent 1, and 0.02 gives 0 and 0.
	/// </summary>
	internal unsafe static void UpdateMaterialFlags(CMaterial* material)
	{
		int opaque;
		if (*(float*)((byte*)material + 24) >= 0.9399999976158142)
		{
			opaque = 1;
		}
		else
		{
			opaque = 0;
		}
		*(sbyte*)((byte*)material + 4) = (sbyte)opaque;
		uint translucent;
		if (*(float*)((byte*)material + 24) < 0.9399999976158142 && *(float*)((byte*)material + 24) > 0.029999999329447746)
		{
			translucent = 1;
		}
		else
		{
			translucent = 0;
		}
		*(sbyte*)((byte*)material + 5) = (sbyte)translucent;
		uint stage = 0;
		if (0 < *(ushort*)((byte*)material + 80))
		{
			ushort* texture = (ushort*)((byte*)material + 82);
			for (;;)
			{
				// After stage 0, a nonzero int at offset 180 ends the scan, so only the first
				// texture is checked in that case.
				if (stage != 0U && *(int*)((byte*)material + 180) != 0)
				{
					break;
				}
				// ORs in the texture's translucency. Once the flag is set it stays set, and a
				// texture can only turn it on.
				uint anyTranslucent = ((*(sbyte*)((byte*)material + 5) != 0 || IsTextureTranslucent((CTextureManager*)(*(int*)((byte*)material + 8) + 220), *texture)) ? 1U : 0U);
				*(sbyte*)((byte*)material + 5) = (sbyte)anyTranslucent;
				stage += 1U;
				texture++;
				if (stage >= *(ushort*)((byte*)material + 80))
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Entries are 184 bytes apart in the array at offset 112, and the count is at 116. Index 2
	/// therefore lies at base + 368. Returns null when the index is out of range.
	/// </summary>
	internal unsafe static CMaterial* GetObjectAt(CObject* obj, uint Index)
	{
		if (Index < *(ushort*)((byte*)obj + 116))
		{
			return (CMaterial*)((int)(Index * 184U) + *(int*)((byte*)obj + 112));
		}
		return null;
	}

	internal unsafe static void SetBackgroundColor(CUltimate3D* engine, SColor32Bit Color)
	{
		SetClearColor(*(int*)((byte*)engine + 4), Color);
	}

	/// <summary>
	/// Out-of-range indices are clamped to slot 14999 instead of returning null. For example, 20000
	/// reads slot 14999 of the pointer table at offset 56.
	/// </summary>
	internal unsafe static CObject* GetObjectByIndex(CUltimate3D* engine, uint Index)
	{
		uint index;
		if (Index < 14999)
		{
			index = Index;
		}
		else
		{
			index = 14999U;
		}
		return (CObject*)(*(int*)((byte*)engine + (int)(index * 4U) + 56));
	}

	/// <summary>
	/// Same as above: indices above 99 are clamped to 99 in the table at offset 60060.
	/// </summary>
	internal unsafe static CTerrain* GetTerrainByIndex(CUltimate3D* engine, uint Index)
	{
		uint index;
		if (Index < 99)
		{
			index = Index;
		}
		else
		{
			index = 99U;
		}
		return (CTerrain*)(*(int*)((byte*)engine + (int)(index * 4U) + 60060));
	}

	/// <summary>
	/// The texture manager lies 220 bytes into the object pointed to at offset 4.
	/// SetMaterialTexture reaches the same manager through the copy of this pointer in the
	/// material.
	/// </summary>
	internal unsafe static CTextureManager* GetTextureManager(CUltimate3D* engine)
	{
		return (CTextureManager*)(*(int*)((byte*)engine + 4) + 220);
	}

	/// <summary>
	/// Zeroing the HWND makes later message boxes use a null owner. The released flag at 65272 is
	/// set after the engine is released. The bush array is not freed here.
	/// </summary>
	internal unsafe static void ResetVegetationWindow(CVegetationCreator* creator)
	{
		DestroyWindow((HWND__*)(*(int*)((byte*)creator + 65268)));
		*(int*)((byte*)creator + 65268) = 0;
		ReleaseUltimate3D((CUltimate3D*)creator);
		*(sbyte*)((byte*)creator + 65272) = 1;
	}

	internal unsafe static CVegetationCreator* CreateVegetationCreator(HWND__* hWnd)
	{
		CVegetationCreator* creator = (CVegetationCreator*)@new((uint)sizeof(CVegetationCreator));
		byte* creatorData = (byte*)creator;
		// Only the creator's own fields, from 60460 to the end, are zeroed here. The engine part
		// is left to InitializeUltimate3D. This zeroing leaves yaw at 0, the bush pointer null and
		// the bush count 0.
		for (int offset = 60460; offset < sizeof(CVegetationCreator); offset++)
		{
			creatorData[offset] = 0;
		}
		InitializeUltimate3D((CUltimate3D*)creator, hWnd);
		*(int*)(creatorData + 65268) = (int)hWnd;
		*(sbyte*)(creatorData + 65272) = 0;
		SColor32Bit background;
		SetBackgroundColor((CUltimate3D*)creator, *SetColor32Bit(&background, 100, 149, 237, 255));
		byte* material = creatorData + 60500;
		*(int*)(material + 8) = *(int*)(creatorData + 4);
		ushort* textures = (ushort*)(material + 82);
		ushort* releasedTextures = (ushort*)(material + 164);
		// All eight stages start at 2000, so the first SetMaterialTexture call has no previously
		// owned texture to release.
		for (int stage = 0; stage < 8; stage++)
		{
			textures[stage] = 2000;
			releasedTextures[stage] = 2000;
		}
		*(float*)(creatorData + 60492) = 0.7853982f;
		*(float*)(creatorData + 60496) = 100f;
		return creator;
	}

	/// <summary>
	/// Called once per frame. A left drag adds 0.01 radian of yaw per pixel moved horizontally and
	/// changes pitch by the vertical movement, clamped to [0, π/2]. A right drag multiplies
	/// distance by exp(dy·0.01), so 100 pixels down scales it by about 2.718 and 100 pixels up by
	/// about 0.368, keeping it positive. The stored cursor is updated every frame, so each delta
	/// covers only the last frame.
	/// </summary>
	internal unsafe static void RenderVegetationCreator(CVegetationCreator* creator)
	{
		byte* creatorData = (byte*)creator;
		tagPOINT cursor;
		GetCursorPos(&cursor);
		tagPOINT* storedCursor = (tagPOINT*)(creatorData + 65304);
		float* yaw = (float*)(creatorData + 60488);
		float* pitch = (float*)(creatorData + 60492);
		float* distance = (float*)(creatorData + 60496);
		if (*(creatorData + 65300 + (int)U3D_MOUSE_BUTTON.U3D_LEFT_BUTTON) != 0)
		{
			*yaw += (cursor.x - storedCursor->x) * 0.01f;
			*pitch = Math.Min(1.5707964f, Math.Max(0f, *pitch + (cursor.y - storedCursor->y) * 0.01f));
		}
		if (*(creatorData + 65300 + (int)U3D_MOUSE_BUTTON.U3D_RIGHT_BUTTON) != 0)
		{
			*distance *= (float)Math.Exp((cursor.y - storedCursor->y) * 0.01);
		}
		*storedCursor = cursor;
		CMatrix4x4 transformation;
		SetRotationYawPitchRoll(&transformation, *yaw, *pitch, 0f);
		float* axes = (float*)&transformation;
		float* centre = (float*)(creatorData + 60476);
		// Floats 8 to 10 form the third row of the rotation, and the camera sits distance units
		// back along it from the point it looks at.
		SetTranslation(&transformation, centre[0] - axes[8] * *distance, centre[1] - axes[9] * *distance, centre[2] - axes[10] * *distance);
		CCamera* camera = (CCamera*)(*(int*)(creatorData + 8));
		SetCameraTransform(camera, &transformation);
		// Near and far planes scale with distance and keep a fixed ratio of 1000, so depth
		// precision holds at any zoom.
		SetPerspectiveFov(GetProjectionMatrix(camera), 0.7853982f, GetAspectRatio(camera), *distance * 0.01f, *distance * 10f);
		RenderUltimate3D((CUltimate3D*)creator, (C3DVector*)(*(int*)(creatorData + 60460)), *(uint*)(creatorData + 60464), (CMaterial*)(creatorData + 60500), *(float*)(creatorData + 60468), *(float*)(creatorData + 60472));
	}

	internal unsafe static void CreateTerrainWithVegetation(CVegetationCreator* creator, sbyte* HeightMap, float TerrainHeight, float TileSize, ushort TileCountX, ushort TileCountY, [MarshalAs(UnmanagedType.U1)] bool BushesEnabled, uint nBush, sbyte* BushThicknessMap, sbyte* BushTexture, float BushWidth, float BushHeight, SColor32Bit Diffuse, SColor32Bit Emissive)
	{
		byte* creatorData = (byte*)creator;
		// Terrain and vegetation are removed before anything is loaded, so any failure below
		// leaves an empty scene.
		RemoveTerrain((CUltimate3D*)creator, 0);
		ReleaseVegetation(creator);
		if (!CreateTerrain((CUltimate3D*)creator, 0, HeightMap, TerrainHeight, TileSize, TileCountX, TileCountY))
		{
			ReportUnreadableFile(creator, "height map", HeightMap);
			return;
		}
		float extentX = TileCountX * TileSize;
		float extentZ = TileCountY * TileSize;
		SetVectorComponents((C3DVector*)(creatorData + 60476), extentX * 0.5f, TerrainHeight * 0.5f, extentZ * 0.5f);
		*(float*)(creatorData + 60488) = 0f;
		*(float*)(creatorData + 60492) = 0.7853982f;
		*(float*)(creatorData + 60496) = (float)(Math.Sqrt(extentX * extentX + extentZ * extentZ + TerrainHeight * TerrainHeight) * 0.5 / Math.Sin(0.39269908));
		if (!BushesEnabled)
		{
			return;
		}
		CTextureManager* textureManager = GetTextureManager((CUltimate3D*)creator);
		ushort thicknessMap = LoadTexture(textureManager, BushThicknessMap);
		if (thicknessMap == 2000)
		{
			ReportUnreadableFile(creator, "bush thickness map", BushThicknessMap);
			return;
		}
		ushort bushTexture = LoadTexture(textureManager, BushTexture);
		if (bushTexture == 2000)
		{
			// The thickness map is already loaded at this point, so it is released before
			// returning to avoid holding it.
			ReleaseTexture(textureManager, thicknessMap);
			ReportUnreadableFile(creator, "bush texture", BushTexture);
			return;
		}
		CMaterial* material = (CMaterial*)(creatorData + 60500);
		_D3DMATERIAL8* d3dMaterial = GetD3DMaterial(material);
		ToColorValue(&Diffuse, (_D3DCOLORVALUE*)d3dMaterial);
		// Writes the diffuse color to the start of the D3D material and the emissive color 48
		// bytes in.
		ToColorValue(&Emissive, (_D3DCOLORVALUE*)((byte*)d3dMaterial + 48));
		// Release is true, so the material owns the bush texture and frees it when the texture is
		// replaced, as ReleaseVegetation does.
		SetMaterialTexture(material, 0, bushTexture, true);
		*(float*)(creatorData + 60468) = BushWidth;
		*(float*)(creatorData + 60472) = BushHeight;
		PlaceBushes(creator, GetTexture(textureManager, thicknessMap), nBush, extentX, extentZ);
		// The thickness map is needed only for sampling during placement, so it is released right
		// after.
		ReleaseTexture(textureManager, thicknessMap);
	}

	/// <summary>
	/// Uses rejection sampling. Each draw picks a random (u, v), and a bush is kept with a
	/// probability equal to the mean RGB of the thickness map there. At most nBush·50 draws are
	/// made, so dark maps can place fewer than nBush bushes. For example, a uniform mean of 0.25
	/// with 1000 bushes needs about 4000 draws. The buffer holds nBush vectors of 12 bytes each,
	/// and the count that was actually placed is stored.
	/// </summary>
	internal unsafe static void PlaceBushes(CVegetationCreator* creator, CTexture* pThicknessMap, uint nBush, float ExtentX, float ExtentZ)
	{
		byte* creatorData = (byte*)creator;
		byte* mapData = (byte*)pThicknessMap;
		CTerrain* terrain = GetTerrainByIndex((CUltimate3D*)creator, 0);
		C3DVector* bushes = (C3DVector*)AllocateBuffer(nBush * 12);
		*(int*)(creatorData + 60460) = (int)bushes;
		Random random = new Random();
		uint placed = 0;
		for (ulong draw = 0; placed < nBush && draw < nBush * 50UL; draw++)
		{
			float u = (float)random.NextDouble();
			float v = (float)random.NextDouble();
			SColor128Bit thickness;
			// The texture's pixel pointer is at offset 0, and the two ushorts at 4 and 6 are
			// passed as its dimensions.
			SampleTexture(&thickness, (SColor32Bit*)(*(int*)mapData), *(ushort*)(mapData + 4), *(ushort*)(mapData + 6), u, v);
			if (random.NextDouble() < GetColorChannel(&thickness, U3D_COLOR_CHANNEL.U3D_RGB_MEAN))
			{
				SetVectorComponents(bushes + placed, u * ExtentX, GetTerrainHeight(terrain, u * ExtentX, v * ExtentZ), v * ExtentZ);
				placed++;
			}
		}
		*(uint*)(creatorData + 60464) = placed;
	}

	internal unsafe static void ReleaseVegetation(CVegetationCreator* creator)
	{
		byte* creatorData = (byte*)creator;
		// Clearing stage 0 releases the texture the material owns. Release is false so that the
		// 2000 value is not recorded as owned.
		SetMaterialTexture((CMaterial*)(creatorData + 60500), 0, 2000, false);
		ReleaseVectorArray((C3DVector**)(creatorData + 60460));
		*(uint*)(creatorData + 60464) = 0;
	}

	/// <summary>
	/// The file name is converted from native, and both native strings are freed once the modal box
	/// returns.
	/// </summary>
	internal unsafe static void ReportUnreadableFile(CVegetationCreator* creator, string What, sbyte* File)
	{
		sbyte* text = ToNativeString("The " + What + " file \"" + FromNativeString(File) + "\" can't be read.");
		sbyte* caption = ToNativeString("Vegetation Creator");
		MessageBox((HWND__*)(*(int*)((byte*)creator + 65268)), text, caption, 16U);
		ReleaseStringArray(&text);
		ReleaseStringArray(&caption);
	}

	internal unsafe static int WindowProc(HWND__* hWnd, uint Message, uint wParam, int lParam)
	{
		// Message 2 posts a quit message, and every message, including that one, still goes to the
		// default procedure.
		if (Message == 2U)
		{
			PostQuitMessage(0);
		}
		return DefWindowProcA(hWnd, Message, wParam, lParam);
	}

	/// <summary>
	/// Each Release…Array helper frees a nonzero pointer and nulls it, so calling it again is a
	/// no-op.
	/// </summary>
	internal unsafe static void ReleaseVector2Array(D3DXVECTOR2** rpArray)
	{
		uint pointer = (uint)(*(int*)rpArray);
		if (pointer != 0U)
		{
			ReleaseBuffer((void*)pointer);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static void ReleaseUShortArray(ushort** rpArray)
	{
		uint pointer = (uint)(*(int*)rpArray);
		if (pointer != 0U)
		{
			ReleaseBuffer((void*)pointer);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static void ReleaseUShortPointerArray(ushort*** rpArray)
	{
		uint pointer = (uint)(*(int*)rpArray);
		if (pointer != 0U)
		{
			ReleaseBuffer((void*)pointer);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static void ReleaseVectorArray(C3DVector** rpArray)
	{
		uint pointer = (uint)(*(int*)rpArray);
		if (pointer != 0U)
		{
			ReleaseBuffer((void*)pointer);
			*(int*)rpArray = 0;
		}
	}

	/// <summary>
	/// Intentionally empty.
	/// </summary>
	internal unsafe static void EmptyUltimate3DUpdate(CUltimate3D* engine)
	{
	}

	/// <summary>
	/// One byte per button lives at 65300. The cursor is captured as well, so the first drag delta
	/// in RenderVegetationCreator starts at the press point.
	/// </summary>
	internal unsafe static void SetMouseButtonState(CVegetationCreator* creator, [MarshalAs(UnmanagedType.U1)] bool Pressed, U3D_MOUSE_BUTTON MouseButton)
	{
		*(bool*)((byte*)creator + (int)MouseButton + 65300) = Pressed;
		GetCursorPos((tagPOINT*)((byte*)creator + 65304));
	}

	/// <summary>
	/// Each char is cut to its low 8 bits, so non-ASCII text loses information. For example, 'é'
	/// becomes the byte 0xE9. An empty string gives a single 0 byte. The caller frees the buffer
	/// with ReleaseStringArray.
	/// </summary>
	internal unsafe static sbyte* ToNativeString(string StringIn)
	{
		int length = StringIn.Length;
		sbyte* text = (sbyte*)AllocateBuffer((uint)(length + 1));
		int i = 0;
		if (0 < length)
		{
			do
			{
				text[i] = (sbyte)StringIn[i];
				i++;
			}
			while (i < length);
		}
		text[length] = 0;
		return text;
	}

	/// <summary>
	/// A null pointer gives an empty string. Bytes of 0x80 and above are negative sbytes, and
	/// casting them to char gives values from U+FF80 up rather than Latin-1 characters.
	/// </summary>
	internal unsafe static string FromNativeString(sbyte* StringIn)
	{
		string result = "";
		if (StringIn == null)
		{
			return result;
		}
		ushort index = 0;
		sbyte character = *StringIn;
		if (character != 0)
		{
			do
			{
				result += (char)character;
				index += 1;
				character = StringIn[index];
			}
			while (character != 0);
		}
		return result;
	}

	internal unsafe static void ReleaseStringArray(sbyte** rpArray)
	{
		uint pointer = (uint)(*(int*)rpArray);
		if (pointer != 0U)
		{
			ReleaseBuffer((void*)pointer);
			*(int*)rpArray = 0;
		}
	}

	[STAThread]
	internal static int Main(string[] args)
	{
		// Visual styles and the text-rendering default must be set before any form is created. Run
		// blocks until the form closes, and the method then returns 0.
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.Run(new VegetationCreator.Form1());
		return 0;
	}

	/// <summary>
	/// tanf and tan below both compute in double and narrow the result to float.
	/// </summary>
	internal static float tanf(float _X)
	{
		return (float)Math.Tan((double)_X);
	}

	internal static float tan(float _X)
	{
		return (float)Math.Tan((double)_X);
	}
}

// The vegetation creator starts with its CUltimate3D. Its own fields: +60460 C3DVector* bushes,
// +60464 bush count, +60468 bush width, +60472 bush height, +60476 C3DVector the camera looks at,
// +60488 camera yaw, +60492 pitch, +60496 distance, +60500 CMaterial of the bushes, +65268 HWND,
// +65272 released flag, +65300 mouse button states, +65304 tagPOINT cursor position.
[StructLayout(LayoutKind.Sequential, Size = 65312)]
internal struct CVegetationCreator
{
}
