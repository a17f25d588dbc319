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
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainReasonSet()
	{
		int result;
		if (__native_dllmain_reason == uint.MaxValue)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllProcessAttach()
	{
		return (byte)((__native_dllmain_reason == 1) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllProcessDetach()
	{
		return (byte)((__native_dllmain_reason == 0) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsVcclritReasonSet()
	{
		int result;
		if (__native_vcclrit_reason == uint.MaxValue)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsUnhandledDllReason()
	{
		int num;
		if (__native_dllmain_reason == uint.MaxValue)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if ((byte)num == 0)
		{
			return true;
		}
		int num2;
		if (__native_vcclrit_reason == uint.MaxValue)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if ((byte)num2 != 0)
		{
			return true;
		}
		int result;
		if ((byte)((__native_dllmain_reason == 1) ? 1 : 0) == 0 && (byte)((__native_dllmain_reason == 0) ? 1 : 0) == 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal static unsafe int NoOpExitHandler(void* cookie)
	{
		GC.KeepAlive(2147483647);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CanRunShutdown()
	{
		int result;
		if (IsDllAttachPending() && !IsDllAttachHandled)
		{
			result = 1;
		}
		else if (IsProcessStartupPending() && !IsProcessStartupHandled && __native_startup_state == __enative_startup_state.__uninitialized)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsRuntimeReady()
	{
		return IsRuntimeInitialized;
	}

	internal static void ResetExitRequested()
	{
		ProgressTotal = 0;
	}

	internal static void ResetExitGuard()
	{
		ProgressIndex = 0;
	}

	internal static void ClearStartupFlag()
	{
		IsProgressActive = false;
	}

	internal static void ResetInitProgress()
	{
		LastProgress = Progress.State.NotStarted;
	}

	internal static void ResetLoadProgress()
	{
		PendingProgress = Progress.State.NotStarted;
	}

	internal static void ResetUnloadProgress()
	{
		ProgressSnapshot = Progress.State.NotStarted;
	}

	internal static void ResetExitProgress()
	{
		CurrentProgress = Progress.State.NotStarted;
	}

	internal unsafe static void ReportAppDomainInitFailure(LanguageSupport* A_0)
	{
		SetGcHandleTarget((GcRootString*)A_0, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultAppDomain();
	}

	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadHandler(LanguageSupport* A_0)
	{
		SetGcHandleTarget((GcRootString*)A_0, "The C++ module failed to load during registration for the unload events.\n");
		RegisterHandler(new EventHandler(OnAppDomainUnload));
	}

	internal static void InvokeAppExitCallback()
	{
		_app_exit_callback();
	}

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
		if (ProgressTotal != 0 && Interlocked.Exchange(ref ProgressIndex, 1) == 0)
		{
			bool flag = Interlocked.Decrement(ref ActiveDomainCount) == 0;
			_app_exit_callback();
			if (flag)
			{
				CleanupNativeRuntime();
			}
		}
	}

	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void CleanupOnLoadFailure(LanguageSupport* A_0, Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref ActiveDomainCount) == 0;
			InvokeAppExitCallback();
			if (flag)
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
	internal unsafe static void LoadNativeModule(LanguageSupport* A_0)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetGcHandleTarget((GcRootString*)A_0, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref ActiveDomainCount);
				flag = true;
			}
			InitializeNativeModule(A_0);
		}
		catch (Exception ex)
		{
			if (flag)
			{
				CleanupOnLoadFailure(A_0, ex);
			}
			LogError(GetGcHandleTarget((GcRootString*)A_0), ex);
		}
		catch
		{
			if (flag)
			{
				CleanupOnLoadFailure(A_0, null);
			}
			LogError(GetGcHandleTarget((GcRootString*)A_0), null);
		}
	}

	internal unsafe static LanguageSupport* CreateHandleSlot(LanguageSupport* A_0)
	{
		AllocateGcHandle((GcRootString*)A_0);
		return A_0;
	}

	internal unsafe static void DestroyHandleSlot(LanguageSupport* A_0)
	{
		FreeGcHandle((GcRootString*)A_0);
	}

	[DebuggerStepThrough]
	internal unsafe static GcRootString* AllocateGcHandle(GcRootString* A_0)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)A_0 = handle.ToInt32();
		return A_0;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandle(GcRootString* A_0)
	{
		IntPtr value = new IntPtr(*(int*)A_0);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Free();
		*(int*)A_0 = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static GcRootString* SetGcHandleTarget(GcRootString* A_0, string t)
	{
		IntPtr value = new IntPtr(*(int*)A_0);
		GCHandle gchandle = (GCHandle)value;
		gchandle.Target = t;
		return A_0;
	}

	internal unsafe static string GetGcHandleTarget(GcRootString* A_0)
	{
		IntPtr value = new IntPtr(*(int*)A_0);
		GCHandle gchandle = (GCHandle)value;
		return (string)gchandle.Target;
	}

	internal unsafe static void RegisterAppDomainAtexit()
	{
		_atexit_m_appdomain(&AppDomainExitHandler);
	}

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

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (EnsureExitListReady() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			ExitListBegin = (delegate*<void>*)intPtr.ToPointer();
			ExitListEnd = ExitListBegin;
			ExitListSize = 32U;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (EnsureExitListReady() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)intPtr.ToPointer();
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal unsafe static void StoreObjectHandle(GcRootObject* A_0, object value)
	{
		*(int*)A_0 = 0;
		StoreHandleValue(A_0, value);
	}

	[DebuggerStepThrough]
	internal unsafe static ValueType LoadObjectHandle(GcRootObject* A_0)
	{
		uint num = (uint)(*(int*)A_0);
		if (num != 0U)
		{
			IntPtr value = new IntPtr(num);
			return (ValueType)GCHandle.FromIntPtr(value);
		}
		return null;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer().ToPointer();
	}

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

	internal unsafe static D3DXVECTOR2* GetD3DVector2Pointer(D3DXVECTOR2* A_0)
	{
		return A_0;
	}

	internal unsafe static D3DXVECTOR3* SetVector3Components(D3DXVECTOR3* A_0, float x, float y, float z)
	{
		*(float*)A_0 = x;
		*(float*)((byte*)A_0 + 4) = y;
		*(float*)((byte*)A_0 + 8) = z;
		return A_0;
	}

	internal unsafe static sbyte* GetLogicErrorMessage(std.logic_error* A_0)
	{
		return GetStringData((std.BasicString*)((byte*)A_0 + 12));
	}

	internal unsafe static sbyte* GetRuntimeErrorMessage(std.runtime_error* A_0)
	{
		return GetStringData((std.BasicString*)((byte*)A_0 + 12));
	}

	internal unsafe static CMatrix4x4* ResetMatrix4x4(CMatrix4x4* A_0)
	{
		SetIdentityMatrix(A_0);
		return A_0;
	}

	[SpecialName]
	internal unsafe static CMatrix4x4* CopyMatrix4x4(CMatrix4x4* A_0, CMatrix4x4* rRHS)
	{
		*(float*)A_0 = *(float*)rRHS;
		*(float*)((byte*)A_0 + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)A_0 + 8) = *(float*)((byte*)rRHS + 8);
		*(float*)((byte*)A_0 + 12) = *(float*)((byte*)rRHS + 12);
		*(float*)((byte*)A_0 + 16) = *(float*)((byte*)rRHS + 16);
		*(float*)((byte*)A_0 + 20) = *(float*)((byte*)rRHS + 20);
		*(float*)((byte*)A_0 + 24) = *(float*)((byte*)rRHS + 24);
		*(float*)((byte*)A_0 + 28) = *(float*)((byte*)rRHS + 28);
		*(float*)((byte*)A_0 + 32) = *(float*)((byte*)rRHS + 32);
		*(float*)((byte*)A_0 + 36) = *(float*)((byte*)rRHS + 36);
		*(float*)((byte*)A_0 + 40) = *(float*)((byte*)rRHS + 40);
		*(float*)((byte*)A_0 + 44) = *(float*)((byte*)rRHS + 44);
		*(float*)((byte*)A_0 + 48) = *(float*)((byte*)rRHS + 48);
		*(float*)((byte*)A_0 + 52) = *(float*)((byte*)rRHS + 52);
		*(float*)((byte*)A_0 + 56) = *(float*)((byte*)rRHS + 56);
		*(float*)((byte*)A_0 + 60) = *(float*)((byte*)rRHS + 60);
		return A_0;
	}

	internal unsafe static CMatrix4x4* CloneMatrix4x4(CMatrix4x4* A_0, CMatrix4x4* rRHS)
	{
		*(float*)A_0 = *(float*)rRHS;
		*(float*)((byte*)A_0 + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)A_0 + 8) = *(float*)((byte*)rRHS + 8);
		*(float*)((byte*)A_0 + 12) = *(float*)((byte*)rRHS + 12);
		*(float*)((byte*)A_0 + 16) = *(float*)((byte*)rRHS + 16);
		*(float*)((byte*)A_0 + 20) = *(float*)((byte*)rRHS + 20);
		*(float*)((byte*)A_0 + 24) = *(float*)((byte*)rRHS + 24);
		*(float*)((byte*)A_0 + 28) = *(float*)((byte*)rRHS + 28);
		*(float*)((byte*)A_0 + 32) = *(float*)((byte*)rRHS + 32);
		*(float*)((byte*)A_0 + 36) = *(float*)((byte*)rRHS + 36);
		*(float*)((byte*)A_0 + 40) = *(float*)((byte*)rRHS + 40);
		*(float*)((byte*)A_0 + 44) = *(float*)((byte*)rRHS + 44);
		*(float*)((byte*)A_0 + 48) = *(float*)((byte*)rRHS + 48);
		*(float*)((byte*)A_0 + 52) = *(float*)((byte*)rRHS + 52);
		*(float*)((byte*)A_0 + 56) = *(float*)((byte*)rRHS + 56);
		*(float*)((byte*)A_0 + 60) = *(float*)((byte*)rRHS + 60);
		return A_0;
	}

	internal unsafe static void SetIdentityMatrix(CMatrix4x4* A_0)
	{
		*(float*)((byte*)A_0 + 60) = 1f;
		*(float*)((byte*)A_0 + 40) = 1f;
		*(float*)((byte*)A_0 + 20) = 1f;
		*(float*)A_0 = 1f;
		*(float*)((byte*)A_0 + 56) = 0f;
		*(float*)((byte*)A_0 + 52) = 0f;
		*(float*)((byte*)A_0 + 48) = 0f;
		*(float*)((byte*)A_0 + 44) = 0f;
		*(float*)((byte*)A_0 + 36) = 0f;
		*(float*)((byte*)A_0 + 32) = 0f;
		*(float*)((byte*)A_0 + 28) = 0f;
		*(float*)((byte*)A_0 + 24) = 0f;
		*(float*)((byte*)A_0 + 16) = 0f;
		*(float*)((byte*)A_0 + 12) = 0f;
		*(float*)((byte*)A_0 + 8) = 0f;
		*(float*)((byte*)A_0 + 4) = 0f;
	}

	internal unsafe static C3DVector* GetVectorPointer(C3DVector* A_0)
	{
		return A_0;
	}

	internal unsafe static C3DVector* SetVectorComponents(C3DVector* A_0, float x, float y, float z)
	{
		*(float*)A_0 = x;
		*(float*)((byte*)A_0 + 4) = y;
		*(float*)((byte*)A_0 + 8) = z;
		return A_0;
	}

	internal unsafe static C3DVector* CopyFromD3DVector(C3DVector* A_0, _D3DVECTOR* rRHS)
	{
		*(float*)A_0 = *(float*)rRHS;
		*(float*)((byte*)A_0 + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)A_0 + 8) = *(float*)((byte*)rRHS + 8);
		return A_0;
	}

	internal unsafe static C3DVector* SetVectorFromSphericalCoords(C3DVector* A_0, float Longitude, float Latitude)
	{
		float num = (float)Math.Cos((double)Longitude);
		*(float*)A_0 = (float)((double)((float)Math.Sin((double)Latitude)) * (double)num);
		*(float*)((byte*)A_0 + 4) = -(float)Math.Sin((double)Longitude);
		*(float*)((byte*)A_0 + 8) = (float)((double)((float)Math.Cos((double)Latitude)) * (double)num);
		return A_0;
	}

	internal unsafe static C3DVector* ScaleVector(C3DVector* A_0, C3DVector* b, float Scalar)
	{
		*(float*)b = (float)((double)(*(float*)A_0) * (double)Scalar);
		*(float*)((byte*)b + 4) = (float)((double)(*(float*)((byte*)A_0 + 4)) * (double)Scalar);
		*(float*)((byte*)b + 8) = (float)((double)(*(float*)((byte*)A_0 + 8)) * (double)Scalar);
		return b;
	}

	internal unsafe static C3DVector* AddVectors(C3DVector* A_0, C3DVector* b, C3DVector* rRHS)
	{
		*(float*)b = (float)((double)(*(float*)rRHS) + (double)(*(float*)A_0));
		*(float*)((byte*)b + 4) = (float)((double)(*(float*)((byte*)rRHS + 4)) + (double)(*(float*)((byte*)A_0 + 4)));
		*(float*)((byte*)b + 8) = (float)((double)(*(float*)((byte*)rRHS + 8)) + (double)(*(float*)((byte*)A_0 + 8)));
		return b;
	}

	internal unsafe static C3DVector* CrossVectors(C3DVector* A_0, C3DVector* b, C3DVector* rRHS)
	{
		*(float*)b = (float)((double)(*(float*)((byte*)rRHS + 8)) * (double)(*(float*)((byte*)A_0 + 4)) - (double)(*(float*)((byte*)rRHS + 4)) * (double)(*(float*)((byte*)A_0 + 8)));
		*(float*)((byte*)b + 4) = (float)((double)(*(float*)((byte*)A_0 + 8)) * (double)(*(float*)rRHS) - (double)(*(float*)A_0) * (double)(*(float*)((byte*)rRHS + 8)));
		*(float*)((byte*)b + 8) = (float)((double)(*(float*)((byte*)rRHS + 4)) * (double)(*(float*)A_0) - (double)(*(float*)rRHS) * (double)(*(float*)((byte*)A_0 + 4)));
		return b;
	}

	internal unsafe static void NormalizeVector(C3DVector* A_0)
	{
		float num = (float)((double)(*(float*)A_0) * (double)(*(float*)A_0) + (double)(*(float*)((byte*)A_0 + 4)) * (double)(*(float*)((byte*)A_0 + 4)) + (double)(*(float*)((byte*)A_0 + 8)) * (double)(*(float*)((byte*)A_0 + 8)));
		if (num != 0f)
		{
			num = (float)(1.0 / (double)((float)Math.Sqrt((double)num)));
			*(float*)A_0 = (float)((double)(*(float*)A_0) * (double)num);
			*(float*)((byte*)A_0 + 4) = (float)((double)num * (double)(*(float*)((byte*)A_0 + 4)));
			*(float*)((byte*)A_0 + 8) = (float)((double)(*(float*)((byte*)A_0 + 8)) * (double)num);
		}
	}

	internal unsafe static C2DVector* GetCVector2Pointer(C2DVector* A_0)
	{
		return A_0;
	}

	internal unsafe static C2DVector* SetVector2Components(C2DVector* A_0, float x, float y)
	{
		*(float*)A_0 = x;
		*(float*)((byte*)A_0 + 4) = y;
		return A_0;
	}

	[SpecialName]
	internal unsafe static CPlane* CopyPlane(CPlane* A_0, CPlane* rRHS)
	{
		*(float*)A_0 = *(float*)rRHS;
		*(float*)((byte*)A_0 + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)A_0 + 8) = *(float*)((byte*)rRHS + 8);
		*(float*)((byte*)A_0 + 12) = *(float*)((byte*)rRHS + 12);
		return A_0;
	}

	[SpecialName]
	internal unsafe static CQuaternion* CopyQuaternion(CQuaternion* A_0, CQuaternion* rRHS)
	{
		*(float*)A_0 = *(float*)rRHS;
		*(float*)((byte*)A_0 + 4) = *(float*)((byte*)rRHS + 4);
		*(float*)((byte*)A_0 + 8) = *(float*)((byte*)rRHS + 8);
		*(float*)((byte*)A_0 + 12) = *(float*)((byte*)rRHS + 12);
		return A_0;
	}

	internal unsafe static SColor32Bit* GetColor32Pointer(SColor32Bit* A_0)
	{
		return A_0;
	}

	internal unsafe static SColor32Bit* SetColor32Bit(SColor32Bit* c, byte r, byte g, byte b, byte a)
	{
		*((byte*)c + 2) = r;
		*((byte*)c + 1) = g;
		*(byte*)c = b;
		*((byte*)c + 3) = a;
		return c;
	}

	internal unsafe static uint GetColor32Packed(SColor32Bit* A_0)
	{
		return (((uint)(*((byte*)A_0 + 3)) << 8 | (uint)(*((byte*)A_0 + 2))) << 8 | (uint)(*((byte*)A_0 + 1))) << 8 | (uint)(*(byte*)A_0);
	}

	internal unsafe static SColor128Bit* SetColor128Bit(SColor128Bit* c, int r, int g, int b, int a)
	{
		*(float*)c = (float)r * 0.003921569f;
		*(float*)((byte*)c + 4) = (float)g * 0.003921569f;
		*(float*)((byte*)c + 8) = (float)b * 0.003921569f;
		*(float*)((byte*)c + 12) = (float)a * 0.003921569f;
		return c;
	}

	internal unsafe static _D3DCOLORVALUE* CopyColor128ToD3D(SColor128Bit* A_0, _D3DCOLORVALUE* b)
	{
		*(float*)b = *(float*)A_0;
		*(float*)((byte*)b + 4) = *(float*)((byte*)A_0 + 4);
		*(float*)((byte*)b + 8) = *(float*)((byte*)A_0 + 8);
		*(float*)((byte*)b + 12) = *(float*)((byte*)A_0 + 12);
		return b;
	}

	internal unsafe static sbyte Asc(sbyte* String)
	{
		return *String;
	}

	internal unsafe static void CloseLogFile(CLog* A_0)
	{
		uint num = (uint)(*(int*)((byte*)A_0 + 8));
		if (num != 0U)
		{
			fclose((_iobuf*)num);
		}
	}

	internal unsafe static void SetLogPriority(CLog* A_0, U3D_MESSAGE_PRIORITY NewPriority)
	{
		*(int*)((byte*)A_0 + 4) = (int)NewPriority;
	}

	internal unsafe static void CloseLogStream(CLog* A_0)
	{
		uint num = (uint)(*(int*)((byte*)A_0 + 8));
		if (num != 0U)
		{
			fclose((_iobuf*)num);
		}
	}

	internal unsafe static SVSDeclaration* InitVertexDeclaration(SVSDeclaration* A_0)
	{
		*(int*)A_0 = 536870912;
		*(int*)((byte*)A_0 + 4) = 1073872896;
		*(int*)((byte*)A_0 + 8) = 1073872899;
		*(int*)((byte*)A_0 + 12) = 1073807367;
		*(int*)((byte*)A_0 + 16) = -1;
		*(sbyte*)((byte*)A_0 + 128) = 0;
		*(sbyte*)((byte*)A_0 + 129) = 0;
		return A_0;
	}

	internal unsafe static void GetCameraMatrix(CCamera* A_0, CMatrix4x4* pOutMatrix)
	{
		CloneMatrix4x4(pOutMatrix, (CMatrix4x4*)((byte*)A_0 + 4028));
	}

	[SpecialName]
	internal unsafe static SRotationKey* CopyRotationKey(SRotationKey* A_0, SRotationKey* b)
	{
		*(short*)A_0 = *(short*)b;
		*(float*)((byte*)A_0 + 4) = *(float*)((byte*)b + 4);
		*(float*)((byte*)A_0 + 8) = *(float*)((byte*)b + 8);
		*(float*)((byte*)A_0 + 12) = *(float*)((byte*)b + 12);
		*(float*)((byte*)A_0 + 16) = *(float*)((byte*)b + 16);
		return A_0;
	}

	internal unsafe static SShaderConstant* GetShaderConstantPointer(SShaderConstant* A_0)
	{
		return A_0;
	}

	[SpecialName]
	internal unsafe static CShaderConstantEnumeration* CopyShaderConstantEnumeration(CShaderConstantEnumeration* A_0, CShaderConstantEnumeration* rRHS)
	{
		return A_0;
	}

	internal unsafe static void SetMaterialTexture(CMaterial* A_0, uint Stage, ushort iTexture, [MarshalAs(UnmanagedType.U1)] bool Release)
	{
		if (iTexture != *(ushort*)((byte*)A_0 + (int)(Stage * 2U) + 82))
		{
			ReleaseTexture((CTextureManager*)(*(int*)((byte*)A_0 + 8) + 220), *(ushort*)((byte*)A_0 + (int)(Stage * 2U) + 164));
			*(short*)((byte*)A_0 + (int)(Stage * 2U) + 164) = 2000;
		}
		if (Release)
		{
			*(ushort*)((byte*)A_0 + (int)(Stage * 2U) + 164) = iTexture;
		}
		*(ushort*)((byte*)A_0 + (int)(Stage * 2U) + 82) = iTexture;
		if (iTexture != 2000)
		{
			if (*(int*)((byte*)A_0 + 100) == 3)
			{
				*(int*)((byte*)A_0 + 100) = 5;
			}
			uint num = *(ushort*)((byte*)A_0 + 80);
			uint num2;
			if (Stage + 1 > num)
			{
				num2 = Stage + 1;
			}
			else
			{
				num2 = num;
			}
			*(short*)((byte*)A_0 + 80) = (short)num2;
		}
		else
		{
			if (Stage == 0U)
			{
				*(int*)((byte*)A_0 + 100) = 3;
			}
			ushort num = *(ushort*)((byte*)A_0 + 80);
			if (Stage + 1 == num)
			{
				*(short*)((byte*)A_0 + 80) = (short)(num - 1);
			}
		}
		UpdateMaterialFlags(A_0);
	}

	internal unsafe static void UpdateMaterialFlags(CMaterial* A_0)
	{
		int num;
		if (*(float*)((byte*)A_0 + 24) >= 0.9399999976158142)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		*(sbyte*)((byte*)A_0 + 4) = (sbyte)num;
		uint num2;
		if (*(float*)((byte*)A_0 + 24) < 0.9399999976158142 && *(float*)((byte*)A_0 + 24) > 0.029999999329447746)
		{
			num2 = 1;
		}
		else
		{
			num2 = 0;
		}
		*(sbyte*)((byte*)A_0 + 5) = (sbyte)num2;
		num2 = 0;
		if (0 < *(ushort*)((byte*)A_0 + 80))
		{
			ushort* texture = (ushort*)((byte*)A_0 + 82);
			for (;;)
			{
				if (num2 != 0U && *(int*)((byte*)A_0 + 180) != 0)
				{
					break;
				}
				uint num3 = ((*(sbyte*)((byte*)A_0 + 5) != 0 || IsTextureTranslucent((CTextureManager*)(*(int*)((byte*)A_0 + 8) + 220), *texture)) ? 1U : 0U);
				*(sbyte*)((byte*)A_0 + 5) = (sbyte)num3;
				num2 += 1U;
				texture++;
				if (num2 >= *(ushort*)((byte*)A_0 + 80))
				{
					break;
				}
			}
		}
	}

	internal unsafe static CMaterial* GetObjectAt(CObject* A_0, uint Index)
	{
		if (Index < *(ushort*)((byte*)A_0 + 116))
		{
			return (CMaterial*)((int)(Index * 184U) + *(int*)((byte*)A_0 + 112));
		}
		return null;
	}

	internal unsafe static void SetBackgroundColor(CUltimate3D* A_0, SColor32Bit Color)
	{
		SetClearColor(*(int*)((byte*)A_0 + 4), Color);
	}

	internal unsafe static CObject* GetObjectByIndex(CUltimate3D* A_0, uint Index)
	{
		uint num;
		if (Index < 14999)
		{
			num = Index;
		}
		else
		{
			num = 14999U;
		}
		return (CObject*)(*(int*)((byte*)A_0 + (int)(num * 4U) + 56));
	}

	internal unsafe static CTerrain* GetTerrainByIndex(CUltimate3D* A_0, uint Index)
	{
		uint num;
		if (Index < 99)
		{
			num = Index;
		}
		else
		{
			num = 99U;
		}
		return (CTerrain*)(*(int*)((byte*)A_0 + (int)(num * 4U) + 60060));
	}

	internal unsafe static CTextureManager* GetTextureManager(CUltimate3D* A_0)
	{
		return (CTextureManager*)(*(int*)((byte*)A_0 + 4) + 220);
	}

	internal unsafe static void ResetVegetationWindow(CVegetationCreator* A_0)
	{
		DestroyWindow((HWND__*)(*(int*)((byte*)A_0 + 65268)));
		*(int*)((byte*)A_0 + 65268) = 0;
		ReleaseUltimate3D((CUltimate3D*)A_0);
		*(sbyte*)((byte*)A_0 + 65272) = 1;
	}

	internal unsafe static CVegetationCreator* CreateVegetationCreator(HWND__* hWnd)
	{
		CVegetationCreator* creator = (CVegetationCreator*)@new((uint)sizeof(CVegetationCreator));
		byte* creatorData = (byte*)creator;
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
		for (int stage = 0; stage < 8; stage++)
		{
			textures[stage] = 2000;
			releasedTextures[stage] = 2000;
		}
		*(float*)(creatorData + 60492) = 0.7853982f;
		*(float*)(creatorData + 60496) = 100f;
		return creator;
	}

	internal unsafe static void RenderVegetationCreator(CVegetationCreator* A_0)
	{
		byte* creatorData = (byte*)A_0;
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
		SetTranslation(&transformation, centre[0] - axes[8] * *distance, centre[1] - axes[9] * *distance, centre[2] - axes[10] * *distance);
		CCamera* camera = (CCamera*)(*(int*)(creatorData + 8));
		SetCameraTransform(camera, &transformation);
		SetPerspectiveFov(GetProjectionMatrix(camera), 0.7853982f, GetAspectRatio(camera), *distance * 0.01f, *distance * 10f);
		RenderUltimate3D((CUltimate3D*)A_0, (C3DVector*)(*(int*)(creatorData + 60460)), *(uint*)(creatorData + 60464), (CMaterial*)(creatorData + 60500), *(float*)(creatorData + 60468), *(float*)(creatorData + 60472));
	}

	internal unsafe static void CreateTerrainWithVegetation(CVegetationCreator* A_0, sbyte* HeightMap, float TerrainHeight, float TileSize, ushort TileCountX, ushort TileCountY, [MarshalAs(UnmanagedType.U1)] bool BushesEnabled, uint nBush, sbyte* BushThicknessMap, sbyte* BushTexture, float BushWidth, float BushHeight, SColor32Bit Diffuse, SColor32Bit Emissive)
	{
		byte* creatorData = (byte*)A_0;
		RemoveTerrain((CUltimate3D*)A_0, 0);
		ReleaseVegetation(A_0);
		if (!CreateTerrain((CUltimate3D*)A_0, 0, HeightMap, TerrainHeight, TileSize, TileCountX, TileCountY))
		{
			ReportUnreadableFile(A_0, "height map", HeightMap);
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
		CTextureManager* textureManager = GetTextureManager((CUltimate3D*)A_0);
		ushort thicknessMap = LoadTexture(textureManager, BushThicknessMap);
		if (thicknessMap == 2000)
		{
			ReportUnreadableFile(A_0, "bush thickness map", BushThicknessMap);
			return;
		}
		ushort bushTexture = LoadTexture(textureManager, BushTexture);
		if (bushTexture == 2000)
		{
			ReleaseTexture(textureManager, thicknessMap);
			ReportUnreadableFile(A_0, "bush texture", BushTexture);
			return;
		}
		CMaterial* material = (CMaterial*)(creatorData + 60500);
		_D3DMATERIAL8* d3dMaterial = GetD3DMaterial(material);
		ToColorValue(&Diffuse, (_D3DCOLORVALUE*)d3dMaterial);
		ToColorValue(&Emissive, (_D3DCOLORVALUE*)((byte*)d3dMaterial + 48));
		SetMaterialTexture(material, 0, bushTexture, true);
		*(float*)(creatorData + 60468) = BushWidth;
		*(float*)(creatorData + 60472) = BushHeight;
		PlaceBushes(A_0, GetTexture(textureManager, thicknessMap), nBush, extentX, extentZ);
		ReleaseTexture(textureManager, thicknessMap);
	}

	internal unsafe static void PlaceBushes(CVegetationCreator* A_0, CTexture* pThicknessMap, uint nBush, float ExtentX, float ExtentZ)
	{
		byte* creatorData = (byte*)A_0;
		byte* mapData = (byte*)pThicknessMap;
		CTerrain* terrain = GetTerrainByIndex((CUltimate3D*)A_0, 0);
		C3DVector* bushes = (C3DVector*)AllocateBuffer(nBush * 12);
		*(int*)(creatorData + 60460) = (int)bushes;
		Random random = new Random();
		uint placed = 0;
		for (ulong draw = 0; placed < nBush && draw < nBush * 50UL; draw++)
		{
			float u = (float)random.NextDouble();
			float v = (float)random.NextDouble();
			SColor128Bit thickness;
			SampleTexture(&thickness, (SColor32Bit*)(*(int*)mapData), *(ushort*)(mapData + 4), *(ushort*)(mapData + 6), u, v);
			if (random.NextDouble() < GetColorChannel(&thickness, U3D_COLOR_CHANNEL.U3D_RGB_MEAN))
			{
				SetVectorComponents(bushes + placed, u * ExtentX, GetTerrainHeight(terrain, u * ExtentX, v * ExtentZ), v * ExtentZ);
				placed++;
			}
		}
		*(uint*)(creatorData + 60464) = placed;
	}

	internal unsafe static void ReleaseVegetation(CVegetationCreator* A_0)
	{
		byte* creatorData = (byte*)A_0;
		SetMaterialTexture((CMaterial*)(creatorData + 60500), 0, 2000, false);
		ReleaseVectorArray((C3DVector**)(creatorData + 60460));
		*(uint*)(creatorData + 60464) = 0;
	}

	internal unsafe static void ReportUnreadableFile(CVegetationCreator* A_0, string What, sbyte* File)
	{
		sbyte* text = ToNativeString("The " + What + " file \"" + FromNativeString(File) + "\" can't be read.");
		sbyte* caption = ToNativeString("Vegetation Creator");
		MessageBox((HWND__*)(*(int*)((byte*)A_0 + 65268)), text, caption, 16U);
		ReleaseStringArray(&text);
		ReleaseStringArray(&caption);
	}

	internal unsafe static int WindowProc(HWND__* hWnd, uint Message, uint wParam, int lParam)
	{
		if (Message == 2U)
		{
			PostQuitMessage(0);
		}
		return DefWindowProcA(hWnd, Message, wParam, lParam);
	}

	internal unsafe static void ReleaseVector2Array(D3DXVECTOR2** rpArray)
	{
		uint num = (uint)(*(int*)rpArray);
		if (num != 0U)
		{
			ReleaseBuffer((void*)num);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static void ReleaseUShortArray(ushort** rpArray)
	{
		uint num = (uint)(*(int*)rpArray);
		if (num != 0U)
		{
			ReleaseBuffer((void*)num);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static void ReleaseUShortPointerArray(ushort*** rpArray)
	{
		uint num = (uint)(*(int*)rpArray);
		if (num != 0U)
		{
			ReleaseBuffer((void*)num);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static void ReleaseVectorArray(C3DVector** rpArray)
	{
		uint num = (uint)(*(int*)rpArray);
		if (num != 0U)
		{
			ReleaseBuffer((void*)num);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static void EmptyUltimate3DUpdate(CUltimate3D* A_0)
	{
	}

	internal unsafe static void SetMouseButtonState(CVegetationCreator* A_0, [MarshalAs(UnmanagedType.U1)] bool Pressed, U3D_MOUSE_BUTTON MouseButton)
	{
		*(bool*)((byte*)A_0 + (int)MouseButton + 65300) = Pressed;
		GetCursorPos((tagPOINT*)((byte*)A_0 + 65304));
	}

	internal unsafe static sbyte* ToNativeString(string StringIn)
	{
		int num = StringIn.Length;
		sbyte* ptr = (sbyte*)AllocateBuffer((uint)(num + 1));
		int i = 0;
		if (0 < num)
		{
			do
			{
				ptr[i] = (sbyte)StringIn[i];
				i++;
			}
			while (i < num);
		}
		ptr[num] = 0;
		return ptr;
	}

	internal unsafe static string FromNativeString(sbyte* StringIn)
	{
		string result = "";
		if (StringIn == null)
		{
			return result;
		}
		ushort num = 0;
		sbyte b = *StringIn;
		if (b != 0)
		{
			do
			{
				result += (char)b;
				num += 1;
				b = StringIn[num];
			}
			while (b != 0);
		}
		return result;
	}

	internal unsafe static void ReleaseStringArray(sbyte** rpArray)
	{
		uint num = (uint)(*(int*)rpArray);
		if (num != 0U)
		{
			ReleaseBuffer((void*)num);
			*(int*)rpArray = 0;
		}
	}

	[STAThread]
	internal static int Main(string[] args)
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.Run(new VegetationCreator.Form1());
		return 0;
	}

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
