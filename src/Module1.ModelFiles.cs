using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualC;

internal partial class Module1
{
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool HasBytesRemaining(CU3DFile* ptr, uint nBytes)
  {
    int result = 0;
    if (*(byte*)((IntPtr)ptr + 24) != 0 && *(int*)ptr != 3 && (uint)(*(int*)((IntPtr)ptr + 20) + (int)nBytes) <= (uint)*(int*)((IntPtr)ptr + 12))
      result = 1;
    return (byte)result != 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool LoadAn8File(CAN8Loader* pThis, CU3DFile* pFile, sbyte* File)
  {
    *(int*)((IntPtr)pThis + 580) = (int)pFile;
    bool result;
    do
      result = ReadAN8Chunk(pThis, File);
    while (HasBytesRemaining(pFile, 1U));
    return result;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool Load3DSFile(C3DSLoader* pThis, _iobuf* pFile, sbyte* File)
  {
    *(int*)((IntPtr)pThis + 68) = (int)pFile;
    C3DSLoader* ptr = (C3DSLoader*)((IntPtr)pThis + 24);
    bool result;
    do
      result = Read3DSChunk(pThis, File);
    while (ftell(pFile) < *(int*)ptr);
    return result;
  }

  internal unsafe static S3DSBone* ToBoneRef(S3DSBone* p_left)
  {
    return p_left;
  }

  internal unsafe static CMatrix4x4* ConvertMatrix3x4To4x4(S3DSMatrix3x4* p_left, CMatrix4x4* result)
  {
    SetIdentityMatrix(result);
    *(float*)((IntPtr)result + 44) = 0.0f;
    *(float*)((IntPtr)result + 28) = 0.0f;
    *(float*)((IntPtr)result + 12) = 0.0f;
    *(float*)((IntPtr)result + 60) = 1f;
    *(float*)result = *(float*)p_left;
    *(float*)((IntPtr)result + 4) = *(float*)((IntPtr)p_left + 8);
    *(float*)((IntPtr)result + 8) = *(float*)((IntPtr)p_left + 4);
    *(float*)((IntPtr)result + 16) = *(float*)((IntPtr)p_left + 24);
    *(float*)((IntPtr)result + 20) = *(float*)((IntPtr)p_left + 32);
    *(float*)((IntPtr)result + 24) = *(float*)((IntPtr)p_left + 28);
    *(float*)((IntPtr)result + 32) = *(float*)((IntPtr)p_left + 12);
    *(float*)((IntPtr)result + 36) = *(float*)((IntPtr)p_left + 20);
    *(float*)((IntPtr)result + 40) = *(float*)((IntPtr)p_left + 16);
    *(float*)((IntPtr)result + 48) = *(float*)((IntPtr)p_left + 36);
    *(float*)((IntPtr)result + 52) = *(float*)((IntPtr)p_left + 44);
    *(float*)((IntPtr)result + 56) = *(float*)((IntPtr)p_left + 40);
    return result;
  }

  internal unsafe static void FreeAN8Chunk(AN8_CHUNK** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Transformation(SAN8Transformation** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8PointIndices(SAN8PointIndices** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Face(SAN8Face** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Position(SAN8Position** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8TexCoord(SAN8TexCoord** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Mesh(SAN8Mesh** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Object(SAN8Object** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Texture(SAN8Texture** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Material(SAN8Material** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8RotationKey(SAN8RotationKey** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8BoneAnimation(SAN8BoneAnimation** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8SkinWeight(SAN8SkinWeight** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeStringArray(sbyte*** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8MeshWeight(SAN8MeshWeight** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8NamedObject(SAN8NamedObject** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Bone(SAN8Bone** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Figure(SAN8Figure** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8FigureElement(SAN8FigureElement** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8ObjectElement(SAN8ObjectElement** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void Free3DSObject(S3DSObject** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void Free3DSMaterial(S3DSMaterial** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void Free3DSBone(S3DSBone** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void Free3DSRotationKey(S3DSRotationKey** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void Free3DSScalingKey(S3DSScalingKey** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void Free3DSTranslationKey(S3DSTranslationKey** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeVoidPointer(void** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeSXSkinWeight(SXSkinWeight** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeSXAnimationKey(SXAnimationKey** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeSXAnimation(SXAnimation** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeSXMaterial(SXMaterial** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeSXFace(SXFace** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeSXTexCoord(SXTexCoord** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeSXVector(SXVector** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeSXFrame(SXFrame** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeSXMesh(SXMesh** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static SAN8Material* ToAn8Material(SAN8Material* p_left)
  {
    return p_left;
  }

  internal unsafe static SXFrame* InitSXFrame(SXFrame* p_left)
  {
    SetIdentityMatrix((CMatrix4x4*)((IntPtr)p_left + 4));
    SetIdentityMatrix((CMatrix4x4*)((IntPtr)p_left + 68));
    return p_left;
  }

  internal unsafe static SXSkinWeight* InitSXSkinWeight(SXSkinWeight* p_left)
  {
    SetIdentityMatrix((CMatrix4x4*)((IntPtr)p_left + 268));
    return p_left;
  }

  internal unsafe static void FreeAN8Sequence(SAN8Sequence** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeAN8Scene(SAN8Scene** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal static float atan2f(float _X, float _Y)
  {
    return (float)Math.Atan2(_X, _Y);
  }

  internal static float atan2(float _Y, float _X)
  {
    return (float)Math.Atan2(_Y, _X);
  }

  internal unsafe static ushort GetBoneKeyCount(CBone* p)
  {
    return *(ushort*)((IntPtr)p + 188);
  }

  internal unsafe static ushort GetBoneScaleCount(CBone* p)
  {
    return *(ushort*)((IntPtr)p + 196);
  }

  internal unsafe static ushort GetBoneRotationCount(CBone* p)
  {
    return *(ushort*)((IntPtr)p + 204);
  }

  internal unsafe static SRotationKey* CopyRotationKey(CBone* p, SRotationKey* result, ushort Index)
  {
    SRotationKey* sRotationKeyPtr = (SRotationKey*) ((int) Index * 20 + (int) *(int*) ((IntPtr) p + 192));
    *(ushort*) result = *(ushort*) sRotationKeyPtr;
    *(float*) ((IntPtr) result + 4) = *(float*) ((IntPtr) sRotationKeyPtr + 4);
    *(float*) ((IntPtr) result + 4 + 4) = *(float*) ((IntPtr) sRotationKeyPtr + 4 + 4);
    *(float*) ((IntPtr) result + 4 + 8) = *(float*) ((IntPtr) sRotationKeyPtr + 4 + 8);
    *(float*) ((IntPtr) result + 4 + 12) = *(float*) ((IntPtr) sRotationKeyPtr + 4 + 12);
    return result;
  }

  internal unsafe static CEffect* GetMaterialEffect(CMaterial* p)
  {
    return *(CEffect**) ((IntPtr) p + 180);
  }

  internal unsafe static _D3DTEXTUREOP GetTextureOp(CMaterial* p, ushort iStage)
  {
    return (_D3DTEXTUREOP) (*(int*)((IntPtr)p + (int)iStage * 4 + 100));
  }

  internal unsafe static uint GetTextureArg(CMaterial* p, ushort iStage)
  {
    return (uint) *(int*) ((IntPtr) p + (int) iStage * 4 + 132);
  }

  internal unsafe static SCompressedNormal* ToCompressedNormal(SCompressedNormal* p_left)
  {
    return p_left;
  }

  internal unsafe static float GetObjectScale(CObject* p)
  {
    return *(float*) ((IntPtr) p + 128);
  }

  internal unsafe static ushort GetObjectVertexCount(CObject* p)
  {
    return *(ushort*) ((IntPtr) p + 116);
  }

  internal unsafe static ushort GetObjectFaceCount(CObject* p)
  {
    return *(ushort*)((IntPtr) p + 124);
  }

  internal unsafe static ushort GetObjectBoneCount(CObject* p)
  {
    return *(ushort*)((IntPtr) p + 160);
  }

  internal unsafe static uint GetObjectFlags(CObject* p)
  {
    return (uint) *(int*) ((IntPtr) p + 156);
  }

  internal unsafe static ushort GetObjectMaterialCount(CObject* p)
  {
    return *(ushort*) ((IntPtr) p + 162);
  }

  internal unsafe static ushort GetObjectTextureCount(CObject* p)
  {
    return *(ushort*)((IntPtr) p + 152);

  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsObjectHidden(CObject* p)
  {
    return *(byte*)((IntPtr) p + 376) != (byte) 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsObjectLocked(CObject* p)
  {
    return *(byte*)((IntPtr) p + 377) != (byte) 0;
  }

  internal unsafe static void FreeU3DHeader(SU3DHeader* rpPointer)
  {
    void* voidPointer = (void*) *(int*) ((IntPtr) rpPointer + 53);
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) ((IntPtr) rpPointer + 53) = 0;
    }
    void* voidPointer2 = (void*) *(int*) ((IntPtr) rpPointer + 57);
    if (voidPointer2 != null)
    {
      ReleaseBuffer(voidPointer2);
      *(int*) ((IntPtr) rpPointer + 57) = 0;
    }
  }

  internal unsafe static void WriteU3DHeader(SU3DHeader* p, CU3DFile* pFile)
  {
    WriteU3DFile(pFile, p, 53U);
    ushort num = *(ushort*)((IntPtr)p + 25);
    if (num > 1)
    {
      WriteU3DFile(pFile, (void*)*(int*)((IntPtr)p + 53), (uint)num * 4U - 4U);
      WriteU3DFile(pFile, (void*)*(int*)((IntPtr)p + 57), (uint)*(ushort*)((IntPtr)p + 25) * 4U - 4U);
    }
  }

  internal unsafe static void FreeU3DMesh(SU3DMesh* rpPointer)
  {
    void* voidPointer = (void*) *(int*) rpPointer;
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) rpPointer = 0;
    }
    void* voidPointer2 = (void*) *(int*) ((IntPtr) rpPointer + 48);
    if (voidPointer2 != null)
    {
      ReleaseBuffer(voidPointer2);
      *(int*) ((IntPtr) rpPointer + 48) = 0;
    }
    void* voidPointer3 = (void*) *(int*) ((IntPtr) rpPointer + 52);
    if (voidPointer3 != null)
    {
      ReleaseBuffer(voidPointer3);
      *(int*) ((IntPtr) rpPointer + 52) = 0;
    }
    SU3DMesh* ptr = (SU3DMesh*) ((IntPtr) rpPointer + 57);
    for (int index = 8; index > 0; index--)
    {
      void* voidPointer4 = (void*) *(int*) ptr;
      if (voidPointer4 != null)
      {
        ReleaseBuffer(voidPointer4);
        *(int*) ptr = 0;
      }
      ptr = (SU3DMesh*) ((IntPtr) ptr + 4);
    }
    void* voidPointer5 = (void*) *(int*) ((IntPtr) rpPointer + 89);
    if (voidPointer5 != null)
    {
      ReleaseBuffer(voidPointer5);
      *(int*) ((IntPtr) rpPointer + 89) = 0;
    }
    void* voidPointer6 = (void*) *(int*) ((IntPtr) rpPointer + 93);
    if (voidPointer6 != null)
    {
      ReleaseBuffer(voidPointer6);
      *(int*) ((IntPtr) rpPointer + 93) = 0;
    }
    void* voidPointer7 = (void*) *(int*) ((IntPtr) rpPointer + 99);
    if (voidPointer7 != null)
    {
      ReleaseBuffer(voidPointer7);
      *(int*) ((IntPtr) rpPointer + 99) = 0;
    }
    void* voidPointer8 = (void*) *(int*) ((IntPtr) rpPointer + 103);
    if (voidPointer8 != null)
    {
      ReleaseBuffer(voidPointer8);
      *(int*) ((IntPtr) rpPointer + 103) = 0;
    }
    void* voidPointer9 = (void*) *(int*) ((IntPtr) rpPointer + 40);
    if (voidPointer9 != null)
    {
      ReleaseBuffer(voidPointer9);
      *(int*) ((IntPtr) rpPointer + 40) = 0;
    }
    void* voidPointer10 = (void*) *(int*) ((IntPtr) rpPointer + 44);
    if (voidPointer10 != null)
    {
      ReleaseBuffer(voidPointer10);
      *(int*) ((IntPtr) rpPointer + 44) = 0;
    }
  }

  internal unsafe static void FreeU3DBone(SU3DBone* rpPointer)
  {
    void* voidPointer = (void*) *(int*) rpPointer;
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) rpPointer = 0;
    }
    void* voidPointer2 = (void*) *(int*) ((IntPtr) rpPointer + 13);
    if (voidPointer2 != null)
    {
      ReleaseBuffer(voidPointer2);
      *(int*) ((IntPtr) rpPointer + 13) = 0;
    }
    void* voidPointer3 = (void*) *(int*) ((IntPtr) rpPointer + 17);
    if (voidPointer3 != null)
    {
      ReleaseBuffer(voidPointer3);
      *(int*) ((IntPtr) rpPointer + 17) = 0;
    }
    void* voidPointer4 = (void*) *(int*) ((IntPtr) rpPointer + 23);
    if (voidPointer4 != null)
    {
      ReleaseBuffer(voidPointer4);
      *(int*) ((IntPtr) rpPointer + 23) = 0;
    }
    void* voidPointer5 = (void*) *(int*) ((IntPtr) rpPointer + 35);
    if (voidPointer5 != null)
    {
      ReleaseBuffer(voidPointer5);
      *(int*) ((IntPtr) rpPointer + 35) = 0;
    }
    void* voidPointer6 = (void*) *(int*) ((IntPtr) rpPointer + 29);
    if (voidPointer6 != null)
    {
      ReleaseBuffer(voidPointer6);
      *(int*) ((IntPtr) rpPointer + 29) = 0;
    }
  }

  internal unsafe static void FreeU3DTexture(SU3DTexture* rpPointer)
  {
    void* voidPointer = (void*) *(int*) ((IntPtr) rpPointer + 4);
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) ((IntPtr) rpPointer + 4) = 0;
    }
    void* voidPointer2 = (void*) *(int*) ((IntPtr) rpPointer + 20);
    if (voidPointer2 != null)
    {
      ReleaseBuffer(voidPointer2);
      *(int*) ((IntPtr) rpPointer + 20) = 0;
    }
    SU3DTexture* ptr = (SU3DTexture*) ((IntPtr) rpPointer + 48);
    for (int index = 6; index > 0; index--)
    {
      void* voidPointer3 = (void*) *(int*) ptr;
      if (voidPointer3 != null)
      {
        ReleaseBuffer(voidPointer3);
        *(int*) ptr = 0;
      }
      ptr = (SU3DTexture*) ((IntPtr) ptr + 4);
    }
  }

  internal unsafe static void FreeU3DMaterial(SU3DMaterial* rpPointer)
  {
    void* voidPointer = (void*) *(int*) rpPointer;
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) rpPointer = 0;
    }
    SU3DMaterial* ptr = (SU3DMaterial*) ((IntPtr) rpPointer + 139);
    for (int index = 8; index > 0; index--)
    {
      void* voidPointer2 = (void*) *(int*) ptr;
      if (voidPointer2 != null)
      {
        FreeU3DTexture((SU3DTexture*) voidPointer2);
        delete(voidPointer2);
        *(int*) ptr = 0;
      }
      ptr = (SU3DMaterial*) ((IntPtr) ptr + 4);
    }
    void* voidPointer3 = (void*) *(int*) ((IntPtr) rpPointer + 171);
    if (voidPointer3 != null)
    {
      delete(voidPointer3);
      *(int*) ((IntPtr) rpPointer + 171) = 0;
    }
  }

  internal unsafe static void FreeCompressedNormal(SCompressedNormal** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  internal unsafe static void FreeU3DTextureRef(SU3DTexture** rpPointer)
  {
    void* voidPointer = (void*) *(int*) rpPointer;
    if (voidPointer != null)
    {
      FreeU3DTexture((SU3DTexture*) voidPointer);
      delete(voidPointer);
      *(int*) rpPointer = 0;
    }
  }

  internal unsafe static void* ReleaseU3DTexture(SU3DTexture* result, uint initialized)
  {
    FreeU3DTexture(result);
    if (((int) initialized & 1) != 0)
      delete(result);
    return result;
  }
}
