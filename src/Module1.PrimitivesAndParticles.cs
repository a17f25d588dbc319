/*
 * Helpers that read and write fields of native engine structures at fixed byte offsets through raw
 * pointers, covering materials, animated objects, particle systems, cameras, textures, shadow
 * receivers, primitive groups, lights and terrain tiles. Pointers inside these structures are
 * stored and read as 32-bit integers. The Release and Delete...Pointer helpers free the object or
 * buffer a pointer refers to and zero that pointer, so calling them again does nothing. The
 * primitive manager keeps a table of primitive pointers addressed as index × 4 + 8. The Create
 * methods claim an index, build a 268-byte primitive, store it in that slot and register it with a
 * render group, and DeletePrimitive and DestroyPrimitiveManager undo this. The remaining members
 * are plain arithmetic: vector math, color conversion, bilinear texture sampling and grid index
 * mapping.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal static partial class Module1
{

	/// <summary>
	/// Copies the four plane floats (offsets 0, 4, 8, 12) into the constant and returns the
	/// destination, so the call can be chained like an assignment.
	/// </summary>
	internal unsafe static SShaderConstant* AssignShaderConstant(SShaderConstant* constant, CPlane* rRHS)
	{
		*(float*)constant = *(float*)rRHS;
		*(float*)((ulong)constant + 4u) = *(float*)((ulong)rRHS + 4u);
		*(float*)((ulong)constant + 8u) = *(float*)((ulong)rRHS + 8u);
		*(float*)((ulong)constant + 12u) = *(float*)((ulong)rRHS + 12u);
		return constant;
	}

	internal unsafe static void DestroyMaterial(CMaterial* material)
	{
		// The effect handle is at byte 180, and zero means there is none. The field keeps its
		// value after DestroyMaterialEffect runs.
		uint effect = (uint)(*(int*)((ulong)material + 180u));
		if (effect != 0)
		{
			DestroyMaterialEffect(effect);
		}
	}

	internal unsafe static ushort GetMaterialStageCount(CMaterial* material)
	{
		// The stage count sits at byte 80, directly before the per-stage texture table that
		// GetStageTexture reads from byte 82.
		return *(ushort*)((ulong)material + 80u);
	}

	/// <summary>
	/// Flattens (frame, mesh, LOD) into one index as (meshesPerFrame × frameFactor × iFrame +
	/// iMesh) × lodCount + iLOD, with meshesPerFrame at byte 160 and lodCount at byte 162. For
	/// example, 3 meshes per frame, 2 LODs, frame 1, mesh 2 and LOD 1 give (3 + 2) × 2 + 1 = 11.
	/// </summary>
	internal unsafe static uint GetMeshIndex(CObject* obj, uint iFrame, uint iMesh, uint iLOD)
	{
		int frameFactor;
		// SetAnimationFrame tests this same count at byte 152 before it touches bones. When the
		// count is nonzero the factor is 0, so iFrame drops out and every frame maps to the
		// frame-0 meshes.
		if (*(ushort*)((ulong)obj + 152u) == 0)
		{
			frameFactor = 1;
		}
		else
		{
			frameFactor = 0;
		}
		return ((uint)(*(ushort*)((ulong)obj + 160u) * frameFactor * iFrame + iMesh) * (uint)(*(ushort*)((ulong)obj + 162u)) + iLOD);
	}

	internal unsafe static void SetAnimationFrame(CObject* obj, float DestinationFrame, float InterpolationTime)
	{
		// Below 1 the change is immediate: the blend time at byte 368 is cleared and the current
		// frame at byte 284 is set directly.
		if (1f > InterpolationTime)
		{
			*(float*)((ulong)obj + 368u) = 0f;
			*(float*)((ulong)obj + 284u) = DestinationFrame;
			if (*(ushort*)((ulong)obj + 152u) != 0)
			{
				// Bones form an array of 208-byte records whose base pointer is at byte 148. The
				// record at the index stored at byte 154 is the one passed on.
				ResetBones((CBone*)(*(ushort*)((ulong)obj + 154u) * 208 + *(int*)((ulong)obj + 148u)));
			}
		}
		else
		{
			// At 1 or above, only objects with a nonzero count at byte 152 change; for any other
			// object the call does nothing. The blend time and the target go to bytes 368 and 372,
			// and the current frame is zeroed before the bone animation starts.
			if (*(ushort*)((ulong)obj + 152u) != 0)
			{
				*(float*)((ulong)obj + 368u) = InterpolationTime;
				*(float*)((ulong)obj + 372u) = DestinationFrame;
				*(float*)((ulong)obj + 284u) = 0f;
				StartBoneAnimation((CBone*)(*(ushort*)((ulong)obj + 154u) * 208 + *(int*)((ulong)obj + 148u)), DestinationFrame);
			}
		}
	}

	internal unsafe static void ReleaseShaderConstants(SShaderConstant** rpArray)
	{
		// The buffer is released only when set, and the caller's pointer is then zeroed.
		// ReleaseParticles, ReleaseParticleVertices, ReleasePrimitiveVertices and
		// ReleasePrimitiveArray follow the same steps.
		uint buffer = (uint)(*(int*)rpArray);
		if (buffer != 0)
		{
			ReleaseBuffer((void*)buffer);
			*(int*)rpArray = 0;
		}
	}

	/// <summary>
	/// Multiplies in place per component (x, y, z at offsets 0, 4, 8) and returns vector, leaving
	/// RHS unchanged; for example, (1,2,3) with (4,5,6) becomes (4,10,18).
	/// </summary>
	internal unsafe static C3DVector* MultiplyComponents(C3DVector* vector, C3DVector* RHS)
	{
		*(float*)vector = (float)(*(float*)RHS * *(float*)vector);
		*(float*)((ulong)vector + 4u) = (float)(*(float*)((ulong)RHS + 4u) * *(float*)((ulong)vector + 4u));
		*(float*)((ulong)vector + 8u) = (float)(*(float*)((ulong)RHS + 8u) * *(float*)((ulong)vector + 8u));
		return vector;
	}

	/// <summary>
	/// Both functions compute the arcsine in double and narrow it to float. Inputs outside [-1, 1]
	/// give NaN, as Math.Asin does.
	/// </summary>
	internal static float asinf(float _X)
	{
		return (float)Math.Asin((double)_X);
	}

	internal static float asin(float _X)
	{
		return (float)Math.Asin((double)_X);
	}

	internal unsafe static void DestroyParticleModifier(CParticleModifier* modifier)
	{
	}

	/// <summary>
	/// Returns the pointer without writing any field, so the emitter keeps whatever bytes the
	/// memory already held; the other Construct helpers here behave the same way.
	/// </summary>
	internal unsafe static SGravityEmitter* ConstructGravityEmitter(SGravityEmitter* emitter)
	{
		return emitter;
	}

	internal unsafe static CParticle* ConstructParticle(CParticle* particle)
	{
		return particle;
	}

	internal unsafe static SParticleVertex* ConstructParticleVertex(SParticleVertex* vertex)
	{
		return vertex;
	}

	/// <summary>
	/// Stores the bounds at bytes 60 and 64 exactly as given, with no check that min ≤ max.
	/// </summary>
	internal unsafe static void SetLifetimeRange(CParticleSystem* particleSystem, float MinLifetime, float MaxLifetime)
	{
		*(float*)((ulong)particleSystem + 60u) = MinLifetime;
		*(float*)((ulong)particleSystem + 64u) = MaxLifetime;
	}

	/// <summary>
	/// Six floats at bytes 148–168, in this order: the three minimums (longitude, latitude,
	/// length), then the three maximums.
	/// </summary>
	internal unsafe static void SetPrimaryDirectionRange(CParticleSystem* particleSystem, float MinLongitude, float MinLatitude, float MinLength, float MaxLongitude, float MaxLatitude, float MaxLength)
	{
		*(float*)((ulong)particleSystem + 148u) = MinLongitude;
		*(float*)((ulong)particleSystem + 152u) = MinLatitude;
		*(float*)((ulong)particleSystem + 156u) = MinLength;
		*(float*)((ulong)particleSystem + 160u) = MaxLongitude;
		*(float*)((ulong)particleSystem + 164u) = MaxLatitude;
		*(float*)((ulong)particleSystem + 168u) = MaxLength;
	}

	/// <summary>
	/// Same layout as the primary range, 24 bytes further on at bytes 172–192.
	/// </summary>
	internal unsafe static void SetSecondaryDirectionRange(CParticleSystem* particleSystem, float MinLongitude, float MinLatitude, float MinLength, float MaxLongitude, float MaxLatitude, float MaxLength)
	{
		*(float*)((ulong)particleSystem + 172u) = MinLongitude;
		*(float*)((ulong)particleSystem + 176u) = MinLatitude;
		*(float*)((ulong)particleSystem + 180u) = MinLength;
		*(float*)((ulong)particleSystem + 184u) = MaxLongitude;
		*(float*)((ulong)particleSystem + 188u) = MaxLatitude;
		*(float*)((ulong)particleSystem + 192u) = MaxLength;
	}

	/// <summary>
	/// Four floats at bytes 212–224, in this order: min and max initial size, then min and max
	/// final size.
	/// </summary>
	internal unsafe static void SetSizeRange(CParticleSystem* particleSystem, float MinInitialSize, float MaxInitialSize, float MinFinalSize, float MaxFinalSize)
	{
		*(float*)((ulong)particleSystem + 212u) = MinInitialSize;
		*(float*)((ulong)particleSystem + 216u) = MaxInitialSize;
		*(float*)((ulong)particleSystem + 220u) = MinFinalSize;
		*(float*)((ulong)particleSystem + 224u) = MaxFinalSize;
	}

	/// <summary>
	/// Stored right after the size range, at bytes 228–240.
	/// </summary>
	internal unsafe static void SetRotationRange(CParticleSystem* particleSystem, float MinInitialRotation, float MaxInitialRotation, float MinRotationChange, float MaxRotationChange)
	{
		*(float*)((ulong)particleSystem + 228u) = MinInitialRotation;
		*(float*)((ulong)particleSystem + 232u) = MaxInitialRotation;
		*(float*)((ulong)particleSystem + 236u) = MinRotationChange;
		*(float*)((ulong)particleSystem + 240u) = MaxRotationChange;
	}

	/// <summary>
	/// Scans slots 1 through 32. Each slot is a 140-byte record whose in-use byte is at 784 + 140 ×
	/// slot, so slot 1 is at 924 and slot 32 at 5264. The first free slot is marked used and
	/// returned.
	/// </summary>
	internal unsafe static ushort AllocateModifierSlot(CParticleSystem* particleSystem)
	{
		ushort slot = 1;
		while (33 > slot)
		{
			if (*((byte*)particleSystem + 140u * (uint)slot + 784u) == 0)
			{
				*((sbyte*)particleSystem + 140u * (uint)slot + 784u) = 1;
				return slot;
			}
			slot += 1;
		}
		// Returns 0 when every slot is taken. Slot 0 is never handed out, so callers must treat 0
		// as failure.
		return (ushort)0;
	}

	internal unsafe static void ReleaseParticles(CParticle** rpArray)
	{
		uint buffer = (uint)(*(int*)rpArray);
		if (buffer != 0)
		{
			ReleaseBuffer((void*)buffer);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static void ReleaseParticleVertices(SParticleVertex** rpArray)
	{
		uint buffer = (uint)(*(int*)rpArray);
		if (buffer != 0)
		{
			ReleaseBuffer((void*)buffer);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static IDirect3DBaseTexture8* GetTexture(CGlobal* global, uint Stage)
	{
		int stageIndex;
		// Stage is clamped to 7, so any higher stage reads the stage-7 entry among the eight
		// 4-byte texture pointers at byte 41904.
		if (7 < Stage)
		{
			stageIndex = 7;
		}
		else
		{
			stageIndex = (int)Stage;
		}
		return (IDirect3DBaseTexture8*)(*(int*)((ulong)global + 41904u + (ulong)(stageIndex * 4)));
	}

	internal unsafe static ushort GetDestinationTexture(CCamera* camera)
	{
		// SetDestinationTexture writes this same 16-bit field at byte 4524. GetCameraTexture reads
		// a separate field at byte 4516.
		return *(ushort*)((ulong)camera + 4524u);
	}

	internal unsafe static uint GetTextureStageState(CGlobal* global, uint Stage, _D3DTEXTURESTAGESTATETYPE Type)
	{
		// Each stage has a block of 29 four-byte values starting at byte 42624, indexed Stage × 29
		// + Type. For Stage 1 and Type 3 the offset is (29 + 3) × 4 = 128, which is byte 42752.
		// Stage is not clamped here, unlike in GetTexture.
		return (uint)(*(int*)((ulong)global + 42624u + (ulong)((Stage * 29u + (uint)(int)Type) * 4u)));
	}

	internal unsafe static void SetDestinationTexture(CCamera* camera, ushort iDestinationTexture)
	{
		*(ushort*)((ulong)camera + 4524u) = iDestinationTexture;
	}

	internal unsafe static ushort GetCameraTexture(CCamera* camera)
	{
		return *(ushort*)((ulong)camera + 4516u);
	}

	internal unsafe static void DestroyPostScreenShader(CPostScreenShader* shader)
	{
	}

	internal unsafe static ushort GetPostScreenShaderType(CPostScreenShader* shader)
	{
		// The type is a 16-bit value at byte 4, and GetPostScreenShaderStrength reads a float at
		// byte 8.
		return *(ushort*)((ulong)shader + 4u);
	}

	internal unsafe static float GetPostScreenShaderStrength(CPostScreenShader* shader)
	{
		return *(float*)((ulong)shader + 8u);
	}

	internal unsafe static void DeletePostScreenShader(CPostScreenShader** rpPointer)
	{
		uint shader = (uint)(*(int*)rpPointer);
		if (shader != 0)
		{
			// Frees the object directly, without calling a teardown step first, and then zeroes
			// the caller's pointer.
			delete((void*)shader);
			*(int*)rpPointer = 0;
		}
	}

	internal unsafe static void* DisposePostScreenShader(CPostScreenShader* shader, uint Flags)
	{
		// Bit 0 of Flags decides whether the memory is freed. The pointer is returned either way,
		// so after a free it must not be dereferenced.
		if ((Flags & 1) != 0)
		{
			delete(shader);
		}
		return shader;
	}

	internal unsafe static C3DVector* DivideVector(C3DVector* vector, C3DVector* result, ushort Divisor)
	{
		// Computes the reciprocal once, multiplies each component by it and writes to result,
		// leaving vector untouched. Divisor 4 gives a factor of 0.25, turning (8,2,1) into
		// (2,0.5,0.25). Divisor 0 gives an infinite factor, so nonzero components become
		// infinities and zero components become NaN.
		float factor = (float)(1.0 / Divisor);
		*(float*)result = (float)(*(float*)vector * factor);
		*(float*)((ulong)result + 4u) = (float)(*(float*)((ulong)vector + 4u) * factor);
		*(float*)((ulong)result + 8u) = (float)(*(float*)((ulong)vector + 8u) * factor);
		return result;
	}

	internal unsafe static ushort GetVertexCount(CPrimitive* primitive, ushort nUSubivision, ushort nVSubdivision)
	{
		// A grid with (u+1) × (v+1) vertices, so 4 by 2 gives 15. The result is truncated to 16
		// bits, so 255 by 255 (65536) wraps to 0. The primitive argument is not read.
		return (ushort)(((int)nUSubivision + 1) * ((int)nVSubdivision + 1));
	}

	internal unsafe static ushort GetTriangleCount(CPrimitive* primitive, ushort nUSubivision, ushort nVSubdivision)
	{
		// Two triangles per grid cell, so 4 by 2 gives 16.
		return (ushort)(2 * ((uint)nUSubivision * nVSubdivision));
	}

	internal unsafe static SPrimitiveVertex* ConstructPrimitiveVertex(SPrimitiveVertex* vertex)
	{
		return vertex;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsRoomVisible(CCamera* camera, ushort iRoom)
	{
		// iRoom is used as a byte offset into the camera, so each room has one flag byte in a
		// table starting at byte 26 and another in a table starting at byte 2026. The room is
		// visible when either byte is nonzero.
		CCamera* room = (CCamera*)((ulong)camera + (ulong)iRoom);
		if (*((byte*)room + 26u) == 0)
		{
			if (*((byte*)room + 2026u) == 0)
			{
				return false;
			}
		}
		return true;
	}

	internal unsafe static void DestroyPrimitiveGroup(CPrimitiveGroup* group)
	{
		// Frees the three owned buffers at bytes 132, 0 and 8 and zeroes each one. The group
		// object itself stays allocated until DeletePrimitiveGroupPointer or DisposePrimitiveGroup
		// frees it.
		uint buffer = (uint)(*(int*)((ulong)group + 132u));
		if (buffer != 0)
		{
			ReleaseBuffer((void*)buffer);
			*(int*)((ulong)group + 132u) = 0;
		}
		uint buffer2 = (uint)(*(int*)group);
		if (buffer2 != 0)
		{
			ReleaseBuffer((void*)buffer2);
			*(int*)group = 0;
		}
		uint buffer3 = (uint)(*(int*)((ulong)group + 8u));
		if (buffer3 != 0)
		{
			ReleaseBuffer((void*)buffer3);
			*(int*)((ulong)group + 8u) = 0;
		}
	}

	internal unsafe static void ReleasePrimitiveVertices(SPrimitiveVertex** rpArray)
	{
		uint buffer = (uint)(*(int*)rpArray);
		if (buffer != 0)
		{
			ReleaseBuffer((void*)buffer);
			*(int*)rpArray = 0;
		}
	}

	internal unsafe static void ReleasePrimitiveArray(CPrimitive*** rpArray)
	{
		uint buffer = (uint)(*(int*)rpArray);
		if (buffer != 0)
		{
			ReleaseBuffer((void*)buffer);
			*(int*)rpArray = 0;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SceneNodesEqual(CSceneNode* node, CSceneNode* rRHS)
	{
		// Only the leading 16-bit values are compared.
		return *(ushort*)node == *(ushort*)rRHS;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ShadowReceiversEqual(CShadowReceiver* receiver, CShadowReceiver* rRHS)
	{
		// Compares the 16-bit value at byte 0 and every byte from 20 to 36. That range covers the
		// light bit mask read by ReceivesShadowFromLight and the flags at bytes 33 and 34 read by
		// ReceivesShadowFromRoomObject.
		return (*(ushort*)receiver == *(ushort*)rRHS && *((byte*)receiver + 20u) == *((byte*)rRHS + 20u) && *((byte*)receiver + 21u) == *((byte*)rRHS + 21u) && *((byte*)receiver + 22u) == *((byte*)rRHS + 22u) && *((byte*)receiver + 23u) == *((byte*)rRHS + 23u) && *((byte*)receiver + 24u) == *((byte*)rRHS + 24u) && *((byte*)receiver + 25u) == *((byte*)rRHS + 25u) && *((byte*)receiver + 26u) == *((byte*)rRHS + 26u) && *((byte*)receiver + 27u) == *((byte*)rRHS + 27u) && *((byte*)receiver + 28u) == *((byte*)rRHS + 28u) && *((byte*)receiver + 29u) == *((byte*)rRHS + 29u) && *((byte*)receiver + 30u) == *((byte*)rRHS + 30u) && *((byte*)receiver + 31u) == *((byte*)rRHS + 31u) && *((byte*)receiver + 32u) == *((byte*)rRHS + 32u) && *((byte*)receiver + 33u) == *((byte*)rRHS + 33u) && *((byte*)receiver + 34u) == *((byte*)rRHS + 34u) && *((byte*)receiver + 36u) == *((byte*)rRHS + 36u)) && *((byte*)receiver + 35u) == *((byte*)rRHS + 35u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReceivesShadowFromLight(CShadowReceiver* receiver, ushort iLightSource)
	{
		// Light bits are packed eight per byte starting at byte 20, using byte 20 + iLightSource /
		// 8 and bit iLightSource % 8. Light 11 maps to byte 21 with mask 1 << 3 = 8. iLightSource
		// is not bounded.
		uint byteIndex = (uint)iLightSource >> 3;
		return (1 << iLightSource - (int)byteIndex * 8 & *((byte*)receiver + (int)byteIndex + 20)) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ReceivesShadowFromRoomObject(CShadowReceiver* receiver, short iRoomObject)
	{
		// True when the flag at byte 34 is set, whatever the object. Also true when the flag at
		// byte 33 is set and the 16-bit value at byte 0 equals iRoomObject. A negative iRoomObject
		// never matches, because the stored value is read unsigned.
		if (*((byte*)receiver + 33u) == 0 || *(ushort*)receiver != iRoomObject)
		{
			if (*((byte*)receiver + 34u) == 0)
			{
				return false;
			}
		}
		return true;
	}

	internal unsafe static _D3DMATERIAL8* GetD3DMaterial(CMaterial* material)
	{
		// Returns the address of the D3D material embedded at byte 12, not a copy, so writes
		// through it change the material.
		return (_D3DMATERIAL8*)((ulong)material + 12u);
	}

	internal unsafe static ushort GetStageTexture(CMaterial* material, ushort iStage)
	{
		// Holds one 16-bit texture index per stage, starting at byte 82. iStage is not checked
		// against GetMaterialStageCount.
		return *(ushort*)((ulong)iStage * 2u + (ulong)material + 82u);
	}

	internal unsafe static void DestroyPrimitive(CPrimitive* primitive)
	{
		// Frees the buffers at bytes 40 and 48 and zeroes them, but not the primitive itself.
		// DeletePrimitivePointer, DisposePrimitive and DestroyPrimitiveManager repeat these steps
		// inline, so any change to what a primitive owns must be made in all four places.
		uint buffer = (uint)(*(int*)((ulong)primitive + 40u));
		if (buffer != 0)
		{
			ReleaseBuffer((void*)buffer);
			*(int*)((ulong)primitive + 40u) = 0;
		}
		uint buffer2 = (uint)(*(int*)((ulong)primitive + 48u));
		if (buffer2 != 0)
		{
			ReleaseBuffer((void*)buffer2);
			*(int*)((ulong)primitive + 48u) = 0;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MatchesPrimitive(CPrimitiveGroup* group, CPrimitive* rRHS)
	{
		// Compares a primitive with a group's render state: the texture index (124 vs 88), two
		// flag bytes in crossed positions (127 vs 90, 126 vs 91), the shadow receiver data (the
		// group's copy at byte 92 and the primitive's at its start), and two runs of four floats
		// (56–68 vs 20–32, 104–116 vs 68–80). The floats are compared exactly, so values that
		// differ only in the last bit do not match.
		return *(ushort*)((ulong)rRHS + 124u) == *(ushort*)((ulong)group + 88u) && *((byte*)rRHS + 127u) == *((byte*)group + 90u) && *((byte*)rRHS + 126u) == *((byte*)group + 91u) && ShadowReceiversEqual((CShadowReceiver*)((ulong)group + 92u), (CShadowReceiver*)rRHS) && *(float*)((ulong)rRHS + 56u) == *(float*)((ulong)group + 20u) && *(float*)((ulong)rRHS + 60u) == *(float*)((ulong)group + 24u) && *(float*)((ulong)rRHS + 64u) == *(float*)((ulong)group + 28u) && *(float*)((ulong)rRHS + 68u) == *(float*)((ulong)group + 32u) && *(float*)((ulong)rRHS + 104u) == *(float*)((ulong)group + 68u) && *(float*)((ulong)rRHS + 108u) == *(float*)((ulong)group + 72u) && *(float*)((ulong)rRHS + 112u) == *(float*)((ulong)group + 76u) && *(float*)((ulong)rRHS + 116u) == *(float*)((ulong)group + 80u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsTranslucent(CPrimitiveGroup* group)
	{
		// True when the float at byte 32 is below 0.94. Otherwise the texture manager at byte 220
		// of the object pointed to from byte 16 is asked about the group's texture at byte 88;
		// that lookup runs only when the float test fails.
		return 0.9399999976158142 > *(float*)((ulong)group + 32u) || IsTextureTranslucent((CTextureManager*)(*(int*)((ulong)group + 16u) + 220u), *(ushort*)((ulong)group + 88u));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsOpaque(CPrimitiveGroup* group)
	{
		// Checks only the float at byte 32 against the same 0.94 bound and ignores the texture. A
		// group with a translucent texture can therefore report true here and from IsTranslucent
		// at once.
		return *(float*)((ulong)group + 32u) >= 0.9399999976158142;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasPrimaryFlag(CPrimitiveGroup* group)
	{
		// HasPrimaryFlag reads byte 90 and HasSecondaryFlag reads byte 91, the same bytes that
		// MatchesPrimitive compares in crossed order.
		return *((byte*)group + 90u) != 0;
	}

	internal unsafe static CShadowReceiver* GetShadowReceiver(CPrimitiveGroup* group)
	{
		// Returns the address MatchesPrimitive passes as the group's receiver; it is embedded in
		// the group, not a copy.
		return (CShadowReceiver*)((ulong)group + 92u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasSecondaryFlag(CPrimitiveGroup* group)
	{
		return *((byte*)group + 91u) != 0;
	}

	internal unsafe static void DestroyPrimitiveManager(CPrimitiveManager* manager)
	{
		// All groups are freed before any primitive. There are 2499 four-byte group slots starting
		// at byte 150012, and each group has its buffers released inline before it is freed and
		// its slot zeroed.
		uint groupCount = 2499u;
		CPrimitiveManager* groupSlot = (CPrimitiveManager*)((ulong)manager + 150012u);
		do
		{
			uint group = (uint)(*(int*)groupSlot);
			if (group != 0)
			{
				uint buffer = (uint)(*(int*)((ulong)group + 132u));
				if (buffer != 0)
				{
					ReleaseBuffer((void*)buffer);
					*(int*)((ulong)group + 132u) = 0;
				}
				uint buffer2 = (uint)(*(int*)group);
				if (buffer2 != 0)
				{
					ReleaseBuffer((void*)buffer2);
					*(int*)group = 0;
				}
				uint buffer3 = (uint)(*(int*)((ulong)group + 8u));
				if (buffer3 != 0)
				{
					ReleaseBuffer((void*)buffer3);
					*(int*)((ulong)group + 8u) = 0;
				}
				delete((void*)group);
				*(int*)groupSlot = 0;
			}
			groupSlot = (CPrimitiveManager*)((ulong)groupSlot + 4u);
			groupCount -= 1u;
		}
		while (groupCount > 0u);
		// The Create methods address slots as index × 4 + 8, so starting at byte 12 covers indices
		// 1 through 24999 and never visits index 0.
		CPrimitiveManager* primitiveSlot = (CPrimitiveManager*)((ulong)manager + 12u);
		uint primitiveCount = 24999u;
		do
		{
			uint primitive = (uint)(*(int*)primitiveSlot);
			if (primitive != 0)
			{
				uint buffer4 = (uint)(*(int*)((ulong)primitive + 40u));
				if (buffer4 != 0)
				{
					ReleaseBuffer((void*)buffer4);
					*(int*)((ulong)primitive + 40u) = 0;
				}
				uint buffer5 = (uint)(*(int*)((ulong)primitive + 48u));
				if (buffer5 != 0)
				{
					ReleaseBuffer((void*)buffer5);
					*(int*)((ulong)primitive + 48u) = 0;
				}
				delete((void*)primitive);
				*(int*)primitiveSlot = 0;
			}
			primitiveSlot = (CPrimitiveManager*)((ulong)primitiveSlot + 4u);
			primitiveCount -= 1u;
		}
		while (primitiveCount > 0u);
	}

	internal unsafe static ushort CreateWall(CPrimitiveManager* manager, C3DVector* rWallExpansion, ushort nUSubdivision, ushort nVSubdivision, ushort iTexture, C2DVector TexCoordOrigin, C2DVector TexCoordEnd)
	{
		// The index is claimed before allocating, and 268 bytes are then requested for the
		// primitive.
		ushort index = FindFreePrimitiveSlot(manager);
		CPrimitive* memory = (CPrimitive*)@new(268u);
		bool constructed = false;
		CPrimitive* primitive;
		try
		{
			// When the allocation returns null, the slot is set to null and AddToRenderGroup is
			// still called with that index.
			if (memory == null)
			{
				primitive = null;
			}
			else
			{
				primitive = ConstructPrimitive(memory, rWallExpansion, nUSubdivision, nVSubdivision, iTexture, TexCoordOrigin, TexCoordEnd);
			}
			constructed = true;
		}
		finally
		{
			// constructed stays false only when ConstructPrimitive throws. In that case the memory
			// is freed before the exception propagates; after a successful construction it is
			// never freed here.
			if (!constructed)
			{
				delete(memory);
			}
		}
		*(int*)((ulong)index * 4u + (ulong)manager + 8u) = (int)primitive;
		AddToRenderGroup(manager, index);
		return index;
	}

	internal unsafe static ushort CreateFloor(CPrimitiveManager* manager, C2DVector* rFloorExpansion, ushort nUSubdivision, ushort nVSubdivision, ushort iTexture, C2DVector TexCoordOrigin, C2DVector TexCoordEnd)
	{
		// Same sequence as CreateWall, passing the 2D floor expansion to the matching
		// ConstructPrimitive overload.
		ushort index = FindFreePrimitiveSlot(manager);
		CPrimitive* memory = (CPrimitive*)@new(268u);
		bool constructed = false;
		CPrimitive* primitive;
		try
		{
			if (memory == null)
			{
				primitive = null;
			}
			else
			{
				primitive = ConstructPrimitive(memory, rFloorExpansion, nUSubdivision, nVSubdivision, iTexture, TexCoordOrigin, TexCoordEnd);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory);
			}
		}
		*(int*)((ulong)index * 4u + (ulong)manager + 8u) = (int)primitive;
		AddToRenderGroup(manager, index);
		return index;
	}

	internal unsafe static ushort CreateCube(CPrimitiveManager* manager, C3DVector* rCubeDimensions, C3DVector* rCubeOrigin, ushort nUSubdivision, ushort nVSubdivision, ushort nWSubdivision, ushort iTexture, C3DVector TexCoordOrigin, C3DVector TexCoordEnd, [MarshalAs(UnmanagedType.U1)] bool TextureSidesIndividually)
	{
		// Same sequence, using the cube overload, which takes the dimensions, the origin, three
		// subdivision counts and whether each side is textured separately.
		ushort index = FindFreePrimitiveSlot(manager);
		CPrimitive* memory = (CPrimitive*)@new(268u);
		bool constructed = false;
		CPrimitive* primitive;
		try
		{
			if (memory == null)
			{
				primitive = null;
			}
			else
			{
				primitive = ConstructPrimitive(memory, rCubeDimensions, rCubeOrigin, nUSubdivision, nVSubdivision, nWSubdivision, iTexture, TexCoordOrigin, TexCoordEnd, TextureSidesIndividually);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory);
			}
		}
		*(int*)((ulong)index * 4u + (ulong)manager + 8u) = (int)primitive;
		AddToRenderGroup(manager, index);
		return index;
	}

	internal unsafe static ushort CreateBillboard(CPrimitiveManager* manager, C2DVector* rBillboardExpansion, float OriginOffsetU, float OriginOffsetV, ushort nUSubdivision, ushort nVSubdivision, ushort iTexture, C2DVector TexCoordOrigin, C2DVector TexCoordEnd)
	{
		// Same sequence, using the billboard overload, which also takes the U and V origin
		// offsets.
		ushort index = FindFreePrimitiveSlot(manager);
		CPrimitive* memory = (CPrimitive*)@new(268u);
		bool constructed = false;
		CPrimitive* primitive;
		try
		{
			if (memory == null)
			{
				primitive = null;
			}
			else
			{
				primitive = ConstructPrimitive(memory, rBillboardExpansion, OriginOffsetU, OriginOffsetV, nUSubdivision, nVSubdivision, iTexture, TexCoordOrigin, TexCoordEnd);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory);
			}
		}
		*(int*)((ulong)index * 4u + (ulong)manager + 8u) = (int)primitive;
		AddToRenderGroup(manager, index);
		return index;
	}

	internal unsafe static ushort CreateCustomPrimitive(CPrimitiveManager* manager, ushort nVertex, C3DVector* pVertexPosition, C2DVector* pVertexTexCoord)
	{
		// Same sequence; this overload builds the primitive from nVertex caller-supplied positions
		// and texture coordinates.
		ushort index = FindFreePrimitiveSlot(manager);
		CPrimitive* memory = (CPrimitive*)@new(268u);
		bool constructed = false;
		CPrimitive* primitive;
		try
		{
			if (memory == null)
			{
				primitive = null;
			}
			else
			{
				primitive = ConstructPrimitive(memory, nVertex, pVertexPosition, pVertexTexCoord);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory);
			}
		}
		*(int*)((ulong)index * 4u + (ulong)manager + 8u) = (int)primitive;
		AddToRenderGroup(manager, index);
		return index;
	}

	internal unsafe static void RefreshPrimitive(CPrimitiveManager* manager, ushort iPrimitive)
	{
		// Only an occupied slot is re-registered with a render group; an empty index is ignored.
		if (*(int*)((ulong)iPrimitive * 4u + (ulong)manager + 8u) != 0)
		{
			AddToRenderGroup(manager, iPrimitive);
		}
	}

	internal unsafe static void DeletePrimitive(CPrimitiveManager* manager, ushort iPrimitive)
	{
		// The primitive is removed from its render group while the slot still holds it.
		// DeletePrimitivePointer then frees it and zeroes the slot.
		RemoveFromRenderGroup(manager, iPrimitive);
		int* slot = (int*)((ulong)iPrimitive * 4u + (ulong)manager + 8u);
		DeletePrimitivePointer((CPrimitive**)slot);
	}

	internal unsafe static void DeletePrimitiveGroupPointer(CPrimitiveGroup** rpPointer)
	{
		uint group = (uint)(*(int*)rpPointer);
		if (group != 0)
		{
			// The group's buffers are released by DestroyPrimitiveGroup before the group memory
			// itself is freed; a null pointer is skipped.
			DestroyPrimitiveGroup((CPrimitiveGroup*)group);
			delete((void*)group);
			*(int*)rpPointer = 0;
		}
	}

	internal unsafe static void DeletePrimitivePointer(CPrimitive** rpPointer)
	{
		uint primitive = (uint)(*(int*)rpPointer);
		if (primitive != 0)
		{
			// Repeats the DestroyPrimitive steps inline before freeing the primitive and zeroing
			// the caller's pointer.
			uint buffer = (uint)(*(int*)((ulong)primitive + 40u));
			if (buffer != 0)
			{
				ReleaseBuffer((void*)buffer);
				*(int*)((ulong)primitive + 40u) = 0;
			}
			uint buffer2 = (uint)(*(int*)((ulong)primitive + 48u));
			if (buffer2 != 0)
			{
				ReleaseBuffer((void*)buffer2);
				*(int*)((ulong)primitive + 48u) = 0;
			}
			delete((void*)primitive);
			*(int*)rpPointer = 0;
		}
	}

	internal unsafe static void* DisposePrimitiveGroup(CPrimitiveGroup* group, uint Flags)
	{
		// The buffers are always released, while bit 0 of Flags decides whether the memory is
		// freed. The returned pointer is dangling when that bit was set.
		DestroyPrimitiveGroup(group);
		if ((Flags & 1) != 0)
		{
			delete(group);
		}
		return group;
	}

	internal unsafe static void* DisposePrimitive(CPrimitive* primitive, uint Flags)
	{
		// Same rule as DisposePrimitiveGroup: the buffers at bytes 40 and 48 are always released,
		// and memory is freed only when bit 0 of Flags is set.
		uint buffer = (uint)(*(int*)((ulong)primitive + 40u));
		if (buffer != 0)
		{
			ReleaseBuffer((void*)buffer);
			*(int*)((ulong)primitive + 40u) = 0;
		}
		uint buffer2 = (uint)(*(int*)((ulong)primitive + 48u));
		if (buffer2 != 0)
		{
			ReleaseBuffer((void*)buffer2);
			*(int*)((ulong)primitive + 48u) = 0;
		}
		if ((Flags & 1) != 0)
		{
			delete(primitive);
		}
		return primitive;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsLightActive(CLightSource* light)
	{
		// The active flag is the byte at 133; GetLightInnerCone and GetLightOuterCone read floats
		// at bytes 124 and 128.
		return *((byte*)light + 133u) != 0;
	}

	internal unsafe static D3DXPLANE* ConstructPlane(D3DXPLANE* plane, float a, float b, float c, float d)
	{
		*(float*)plane = a;
		*(float*)((ulong)plane + 4u) = b;
		*(float*)((ulong)plane + 8u) = c;
		*(float*)((ulong)plane + 12u) = d;
		return plane;
	}

	/// <summary>
	/// Euclidean distance; for example, from (3,4) to (0,0) it is √(9 + 16) = 5. The sum of squares
	/// is rounded to float before the square root.
	/// </summary>
	internal unsafe static float Distance(C2DVector* vector, C2DVector* rRHS)
	{
		float deltaX = (float)((double)(*(float*)vector) - (double)(*(float*)rRHS));
		float deltaY = (float)((double)(*(float*)((ulong)vector + 4u)) - (double)(*(float*)((ulong)rRHS + 4u)));
		double y = (double)deltaY;
		double x = (double)deltaX;
		double value = (double)(float)(x * x + y * y);
		return (float)Math.Sqrt(value);
	}

	internal unsafe static _D3DCOLORVALUE* ToColorValue(SColor32Bit* color, _D3DCOLORVALUE* result)
	{
		*(float*)result = (float)((uint)(*((byte*)color + 2)) * 0.003921568393707275);
		*(float*)((ulong)result + 4u) = (float)((uint)(*((byte*)color + 1)) * 0.003921568393707275);
		*(float*)((ulong)result + 8u) = (float)((uint)(*(byte*)color) * 0.003921568393707275);
		*(float*)((ulong)result + 12u) = (float)((uint)(*((byte*)color + 3)) * 0.003921568393707275);
		return result;
	}

	internal unsafe static float GetColorChannel(SColor128Bit* color, U3D_COLOR_CHANNEL ColorChannel)
	{
		// Red, green, blue and alpha are the floats at offsets 0, 4, 8 and 12. Any unlisted
		// channel returns 0.
		switch (ColorChannel)
		{
		case U3D_COLOR_CHANNEL.U3D_RED:
			return *(float*)color;
		case U3D_COLOR_CHANNEL.U3D_GREEN:
			return *(float*)((ulong)color + 4u);
		case U3D_COLOR_CHANNEL.U3D_BLUE:
			return *(float*)((ulong)color + 8u);
		case U3D_COLOR_CHANNEL.U3D_ALPHA:
			return *(float*)((ulong)color + 12u);
		case U3D_COLOR_CHANNEL.U3D_RGB_MEAN:
			// Returns the plain average of red, green and blue; (0.3, 0.6, 0.9) gives 0.6.
			return (float)(((double)(*(float*)((ulong)color + 4u)) + *(float*)color + *(float*)((ulong)color + 8u)) * 0.3333333432674408);
		default:
			return 0f;
		}
	}

	internal unsafe static void SampleTexture(SColor128Bit* pOut, SColor32Bit* pTexture, ushort Width, ushort Height, float X, float Y)
	{
		// X and Y are taken as 0..1 and scaled by Width−1 and Height−1, so 0 hits the first texel
		// and 1 hits the last. For Width 5, X = 0.5 becomes 2.
		float maxX = (float)(Width - 1);
		X = (float)((double)maxX * (double)X);
		float maxY = (float)(Height - 1);
		Y = (float)((double)maxY * (double)Y);
		float limitedX;
		// Clamps to [0, max] in two steps, so coordinates outside 0..1 stick to the edge texel.
		if ((double)X < (double)maxX)
		{
			limitedX = X;
		}
		else
		{
			limitedX = maxX;
		}
		float limitedY;
		if ((double)Y < (double)maxY)
		{
			limitedY = Y;
		}
		else
		{
			limitedY = maxY;
		}
		float clampedX;
		if (limitedX > 0f)
		{
			clampedX = limitedX;
		}
		else
		{
			clampedX = 0f;
		}
		float clampedY;
		if (limitedY > 0f)
		{
			clampedY = limitedY;
		}
		else
		{
			clampedY = 0f;
		}
		// The top-left texel is found row-major at floor(Y) × Width + floor(X), with 4 bytes per
		// texel.
		SColor32Bit* topLeft = (SColor32Bit*)((ulong)pTexture + (ulong)((((uint)(double)clampedY & 65535u) * Width + ((uint)(double)clampedX & 65535u)) * 4u));
		int stepX;
		// On the last column or row the neighbour step is 0, so the right or bottom samples reuse
		// the edge texel rather than reading past the row or the image.
		if ((double)clampedX < (double)maxX)
		{
			stepX = 1;
		}
		else
		{
			stepX = 0;
		}
		SColor32Bit* topRight = (SColor32Bit*)((ulong)topLeft + (ulong)(stepX * 4));
		int stepY;
		if ((double)clampedY < (double)maxY)
		{
			stepY = 1;
		}
		else
		{
			stepY = 0;
		}
		SColor32Bit* bottomLeft = (SColor32Bit*)((ulong)topLeft + (ulong)(Width * stepY * 4));
		SColor32Bit* bottomRight = (SColor32Bit*)((ulong)topRight + (ulong)(Width * stepY * 4));
		// The fractional parts become the blend weights. For Width 3, X = 0.75 becomes 1.5, so
		// texels 1 and 2 are weighted 0.5 each.
		X = (float)((double)clampedX - (double)(float)(int)clampedX);
		Y = (float)((double)clampedY - (double)(float)(int)clampedY);
		double inverseX = 1.0 - (double)X;
		// Each channel blends the two top and two bottom texels by X, then the two rows by Y, and
		// scales by 1/255. Bytes 2, 1, 0 and 3 go to outputs 0, 1, 2 and 3, the same mapping as
		// ToColorValue.
		double inverseY = 1.0 - (double)Y;
		*(float*)pOut = (float)((((double)(uint)(*((byte*)bottomRight + 2)) * (double)X + (uint)(*((byte*)bottomLeft + 2)) * inverseX) * (double)Y + ((double)(uint)(*((byte*)topRight + 2)) * (double)X + (uint)(*((byte*)topLeft + 2)) * inverseX) * inverseY) * 0.003921568859368563);
		*(float*)((ulong)pOut + 4u) = (float)((((double)(uint)(*((byte*)bottomRight + 1)) * (double)X + (uint)(*((byte*)bottomLeft + 1)) * inverseX) * (double)Y + ((double)(uint)(*((byte*)topRight + 1)) * (double)X + (uint)(*((byte*)topLeft + 1)) * inverseX) * inverseY) * 0.003921568859368563);
		*(float*)((ulong)pOut + 8u) = (float)((((double)(uint)(*((byte*)bottomRight + 0)) * (double)X + (uint)(*((byte*)bottomLeft + 0)) * inverseX) * (double)Y + ((double)(uint)(*((byte*)topRight + 0)) * (double)X + (uint)(*((byte*)topLeft + 0)) * inverseX) * inverseY) * 0.003921568859368563);
		*(float*)((ulong)pOut + 12u) = (float)((((double)(uint)(*((byte*)bottomRight + 3)) * (double)X + (uint)(*((byte*)bottomLeft + 3)) * inverseX) * (double)Y + ((double)(uint)(*((byte*)topRight + 3)) * (double)X + (uint)(*((byte*)topLeft + 3)) * inverseX) * inverseY) * 0.003921568859368563);
	}

	internal unsafe static float GetLightInnerCone(CLightSource* light)
	{
		return *(float*)((ulong)light + 124u);
	}

	internal unsafe static float GetLightOuterCone(CLightSource* light)
	{
		return *(float*)((ulong)light + 128u);
	}

	internal unsafe static float GetViewDistance(CCamera* camera)
	{
		// The view distance is the float at byte 4432.
		return *(float*)((ulong)camera + 4432u);
	}

	internal unsafe static void DestroyTile(CTile* tile)
	{
	}

	internal unsafe static ushort GetTileIndex(CTerrain* terrain, ushort iTileX, ushort iTileY)
	{
		// Tiles are stored row-major with the row width at byte 60, so index = width × y + x. For
		// width 10, tile (3,2) is 23. The result wraps at 16 bits.
		return (ushort)(*(ushort*)((ulong)terrain + 60u) * (uint)iTileY + iTileX);
	}

	internal unsafe static ushort GetTileX(CTerrain* terrain, ushort iTile)
	{
		// Reverses GetTileIndex: 23 % 10 = 3. A width of 0 throws DivideByZeroException.
		return (ushort)(iTile % *(ushort*)((ulong)terrain + 60u));
	}

	internal unsafe static ushort GetTileY(CTerrain* terrain, ushort iTile)
	{
		// Also reverses GetTileIndex: 23 / 10 = 2, and a width of 0 throws in the same way.
		return (ushort)(iTile / *(ushort*)((ulong)terrain + 60u));
	}

	internal unsafe static SDirectionalLight* ConstructDirectionalLight(SDirectionalLight* light)
	{
		// Returns the pointer unchanged and writes no fields, as the point and spot light versions
		// below also do.
		return light;
	}

	internal unsafe static SPointLight* ConstructPointLight(SPointLight* light)
	{
		return light;
	}

	internal unsafe static SSpotLight* ConstructSpotLight(SSpotLight* light)
	{
		return light;
	}
}
