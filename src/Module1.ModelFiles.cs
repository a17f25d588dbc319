/*
 * Drives the AN8 and 3DS chunk loaders, turns a 3x4 matrix into a 4x4 one, reads bone, material
 * and object fields at fixed byte offsets, and frees the heap buffers that model records point to.
 * Both loaders first store their file handle in the loader record, then call the chunk reader in a
 * do-while loop until input runs out, so at least one chunk is always read. Each free helper
 * releases a non-null slot and then zeroes it, so calling it again on the same slot does nothing.
 * The U3D routines apply that to every pointer field of a record, and texture records owned by a
 * material have their buffers freed before the record is deleted. WriteU3DHeader writes a fixed
 * 53-byte block followed by two arrays sized by a count in the header.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualC;

internal partial class Module1
{
  /// <summary>
  /// True only when the byte at offset 24 is nonzero, the int at offset 0 is not 3, and the int at
  /// offset 20 plus nBytes does not exceed the int at offset 12, compared as unsigned. With 98 at
  /// offset 20, 100 at offset 12 and nBytes 1, 99 &lt;= 100 gives true; with 100 at offset 20 it is
  /// 101 &gt; 100, so false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool HasBytesRemaining(CU3DFile* file, uint nBytes)
  {
    return *((byte*)file + 24) != 0 && *(int*)file != 3 && (uint)(*(int*)((byte*)file + 20) + (int)nBytes) <= (uint)*(int*)((byte*)file + 12);
  }

  /// <summary>
  /// Stores pFile at offset 580 of the loader, then reads chunks until HasBytesRemaining reports
  /// that not even one byte is left. Only the result of the last ReadAN8Chunk call is returned, and
  /// a false from an earlier chunk does not end the loop.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool LoadAn8File(CAN8Loader* loader, CU3DFile* pFile, sbyte* File)
  {
    *(int*)((byte*)loader + 580) = (int)pFile;
    bool result;
    do
      result = ReadAN8Chunk(loader, File);
    while (HasBytesRemaining(pFile, 1U));
    return result;
  }

  /// <summary>
  /// Same loop for 3DS: pFile is stored at offset 68, and reading continues while ftell on it is
  /// below the int at offset 24 of the loader. As with the AN8 loader, only the final chunk's
  /// result is returned.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool Load3DSFile(C3DSLoader* loader, _iobuf* pFile, sbyte* File)
  {
    *(int*)((byte*)loader + 68) = (int)pFile;
    // The loop condition dereferences this pointer on every pass, so the bound at offset 24 is
    // reread after each chunk rather than captured once.
    C3DSLoader* ptr = (C3DSLoader*)((byte*)loader + 24);
    bool result;
    do
      result = Read3DSChunk(loader, File);
    while (ftell(pFile) < *(int*)ptr);
    return result;
  }

  /// <summary>
  /// Returns its argument unchanged.
  /// </summary>
  internal unsafe static S3DSBone* ToBoneRef(S3DSBone* bone)
  {
    return bone;
  }

  /// <summary>
  /// Starts from identity, clears the last element of the first three rows and sets the corner to
  /// 1, then copies the 12 source floats while exchanging the second and third axes in both rows
  /// and columns. Source row 0 (1,2,3) becomes result row 0 (1,3,2); source row 2 at offset 24
  /// becomes result row 1, source row 1 at offset 12 becomes result row 2, and the fourth row takes
  /// source offsets 36, 44 and 40.
  /// </summary>
  internal unsafe static CMatrix4x4* ConvertMatrix3x4To4x4(S3DSMatrix3x4* matrix, CMatrix4x4* result)
  {
    SetIdentityMatrix(result);
    *(float*)((byte*)result + 44) = 0.0f;
    *(float*)((byte*)result + 28) = 0.0f;
    *(float*)((byte*)result + 12) = 0.0f;
    *(float*)((byte*)result + 60) = 1f;
    *(float*)result = *(float*)matrix;
    *(float*)((byte*)result + 4) = *(float*)((byte*)matrix + 8);
    *(float*)((byte*)result + 8) = *(float*)((byte*)matrix + 4);
    *(float*)((byte*)result + 16) = *(float*)((byte*)matrix + 24);
    *(float*)((byte*)result + 20) = *(float*)((byte*)matrix + 32);
    *(float*)((byte*)result + 24) = *(float*)((byte*)matrix + 28);
    *(float*)((byte*)result + 32) = *(float*)((byte*)matrix + 12);
    *(float*)((byte*)result + 36) = *(float*)((byte*)matrix + 20);
    *(float*)((byte*)result + 40) = *(float*)((byte*)matrix + 16);
    *(float*)((byte*)result + 48) = *(float*)((byte*)matrix + 36);
    *(float*)((byte*)result + 52) = *(float*)((byte*)matrix + 44);
    *(float*)((byte*)result + 56) = *(float*)((byte*)matrix + 40);
    return result;
  }

  /// <summary>
  /// Releases the array through ReleaseBuffer and zeroes the caller's slot, so a second call sees
  /// null and does nothing. The other FreeAN8, Free3DS and FreeSX helpers and FreeCompressedNormal
  /// follow this same pattern.
  /// </summary>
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

  /// <summary>
  /// Releases only the pointer array itself; the strings it points to are not released here.
  /// </summary>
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

  /// <summary>
  /// 3DS record arrays use the same release-and-zero pattern as the AN8 ones.
  /// </summary>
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

  /// <summary>
  /// Untyped form of the same release-and-zero pattern.
  /// </summary>
  internal unsafe static void FreeVoidPointer(void** rpArray)
  {
    void* ptr = *(void**)rpArray;
    if (ptr != null)
    {
      ReleaseBuffer(ptr);
      *(int*)rpArray = 0;
    }
  }

  /// <summary>
  /// SX arrays follow the same pattern; a slot that is already null is left as it is.
  /// </summary>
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

  /// <summary>
  /// Returns its argument unchanged.
  /// </summary>
  internal unsafe static SAN8Material* ToAn8Material(SAN8Material* material)
  {
    return material;
  }

  /// <summary>
  /// Sets the two 4x4 matrices at offsets 4 and 68, 64 bytes apart, to identity and leaves every
  /// other field as it was; the same pointer is returned so the call can be chained.
  /// </summary>
  internal unsafe static SXFrame* InitSXFrame(SXFrame* frame)
  {
    SetIdentityMatrix((CMatrix4x4*)((byte*)frame + 4));
    SetIdentityMatrix((CMatrix4x4*)((byte*)frame + 68));
    return frame;
  }

  /// <summary>
  /// Only the matrix at offset 268 is set to identity; other fields keep whatever the caller left
  /// in them.
  /// </summary>
  internal unsafe static SXSkinWeight* InitSXSkinWeight(SXSkinWeight* weight)
  {
    SetIdentityMatrix((CMatrix4x4*)((byte*)weight + 268));
    return weight;
  }

  /// <summary>
  /// Sequence and scene arrays use the same release-and-zero pattern.
  /// </summary>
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

  /// <summary>
  /// Math.Atan2 takes y then x, so the first parameter _X is used as y: atan2f(1, 0) returns about
  /// 1.5708, while atan2f(0, 1) returns 0.
  /// </summary>
  internal static float atan2f(float _X, float _Y)
  {
    return (float)Math.Atan2(_X, _Y);
  }

  /// <summary>
  /// Passes the arguments in Math.Atan2 order and narrows the double result to float; atan2(1, 0)
  /// is about 1.5708.
  /// </summary>
  internal static float atan2(float _Y, float _X)
  {
    return (float)Math.Atan2(_Y, _X);
  }

  /// <summary>
  /// This and the next two getters return 16-bit counts stored in the bone at offsets 188, 196 and
  /// 204.
  /// </summary>
  internal unsafe static ushort GetBoneKeyCount(CBone* bone)
  {
    return *(ushort*)((byte*)bone + 188);
  }

  internal unsafe static ushort GetBoneScaleCount(CBone* bone)
  {
    return *(ushort*)((byte*)bone + 196);
  }

  internal unsafe static ushort GetBoneRotationCount(CBone* bone)
  {
    return *(ushort*)((byte*)bone + 204);
  }

  /// <summary>
  /// Finds the key Index * 20 bytes past the array pointer stored at offset 192 and copies a ushort
  /// and four floats; bytes 2 and 3 of the record are not copied. Index 3 reads the key at base +
  /// 60. The caller must keep Index inside the key array, since it is used as given.
  /// </summary>
  internal unsafe static SRotationKey* CopyRotationKey(CBone* bone, SRotationKey* result, ushort Index)
  {
    SRotationKey* key = (SRotationKey*) ((int) Index * 20 + (int) *(int*) ((byte*)bone + 192));
    *(ushort*) result = *(ushort*) key;
    *(float*) ((byte*)result + 4) = *(float*) ((byte*)key + 4);
    *(float*) ((byte*)result + 4 + 4) = *(float*) ((byte*)key + 4 + 4);
    *(float*) ((byte*)result + 4 + 8) = *(float*) ((byte*)key + 4 + 8);
    *(float*) ((byte*)result + 4 + 12) = *(float*) ((byte*)key + 4 + 12);
    return result;
  }

  /// <summary>
  /// Returns the effect pointer stored at offset 180 without changing it.
  /// </summary>
  internal unsafe static CEffect* GetMaterialEffect(CMaterial* material)
  {
    return *(CEffect**) ((byte*)material + 180);
  }

  /// <summary>
  /// Reads the operation for one texture stage from an int array at offset 100, four bytes per
  /// stage, so stage 2 reads offset 108. From stage 8 upward the offset reaches 132, where the
  /// argument array read by GetTextureArg begins.
  /// </summary>
  internal unsafe static _D3DTEXTUREOP GetTextureOp(CMaterial* material, ushort iStage)
  {
    return (_D3DTEXTUREOP) (*(int*)((byte*)material + (int)iStage * 4 + 100));
  }

  /// <summary>
  /// Per-stage argument from the int array at offset 132; stage 1 reads offset 136.
  /// </summary>
  internal unsafe static uint GetTextureArg(CMaterial* material, ushort iStage)
  {
    return (uint) *(int*) ((byte*)material + (int) iStage * 4 + 132);
  }

  internal unsafe static SCompressedNormal* ToCompressedNormal(SCompressedNormal* normal)
  {
    return normal;
  }

  /// <summary>
  /// These object getters each read one field at a fixed offset: the float scale at 128, the counts
  /// as 16-bit values, and the flags as a 32-bit value at 156.
  /// </summary>
  internal unsafe static float GetObjectScale(CObject* obj)
  {
    return *(float*) ((byte*)obj + 128);
  }

  internal unsafe static ushort GetObjectVertexCount(CObject* obj)
  {
    return *(ushort*) ((byte*)obj + 116);
  }

  internal unsafe static ushort GetObjectFaceCount(CObject* obj)
  {
    return *(ushort*)((byte*)obj + 124);
  }

  internal unsafe static ushort GetObjectBoneCount(CObject* obj)
  {
    return *(ushort*)((byte*)obj + 160);
  }

  internal unsafe static uint GetObjectFlags(CObject* obj)
  {
    return (uint) *(int*) ((byte*)obj + 156);
  }

  internal unsafe static ushort GetObjectMaterialCount(CObject* obj)
  {
    return *(ushort*) ((byte*)obj + 162);
  }

  internal unsafe static ushort GetObjectTextureCount(CObject* obj)
  {
    return *(ushort*)((byte*)obj + 152);

  }

  /// <summary>
  /// Any nonzero byte at offset 376 counts as hidden; the locked flag is the next byte, at 377.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsObjectHidden(CObject* obj)
  {
    return *((byte*)obj + 376) != 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsObjectLocked(CObject* obj)
  {
    return *((byte*)obj + 377) != 0;
  }

  /// <summary>
  /// The two array pointers sit at offsets 53 and 57, not aligned to four bytes, right after the 53
  /// bytes WriteU3DHeader writes as a block. Each is released and zeroed, so freeing the header
  /// twice is harmless.
  /// </summary>
  internal unsafe static void FreeU3DHeader(SU3DHeader* header)
  {
    void* voidPointer = (void*) *(int*) ((byte*)header + 53);
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) ((byte*)header + 53) = 0;
    }
    void* voidPointer2 = (void*) *(int*) ((byte*)header + 57);
    if (voidPointer2 != null)
    {
      ReleaseBuffer(voidPointer2);
      *(int*) ((byte*)header + 57) = 0;
    }
  }

  /// <summary>
  /// Writes the first 53 bytes raw, which leaves out the two array pointers, then the arrays they
  /// point to. Each array holds count - 1 four-byte entries, where count is the ushort at offset
  /// 25: count 3 writes 8 bytes from each. With count 0 or 1 only the fixed block is written.
  /// </summary>
  internal unsafe static void WriteU3DHeader(SU3DHeader* header, CU3DFile* pFile)
  {
    WriteU3DFile(pFile, header, 53U);
    ushort count = *(ushort*)((byte*)header + 25);
    if (count > 1)
    {
      // The count > 1 check keeps count * 4 - 4 from wrapping below zero as an unsigned value.
      WriteU3DFile(pFile, (void*)*(int*)((byte*)header + 53), (uint)count * 4U - 4U);
      WriteU3DFile(pFile, (void*)*(int*)((byte*)header + 57), (uint)*(ushort*)((byte*)header + 25) * 4U - 4U);
    }
  }

  /// <summary>
  /// Releases every pointer slot in the mesh: offsets 0, 40, 44, 48 and 52, eight consecutive slots
  /// from 57 through 85, then 89, 93, 99 and 103. The slots are independent, so release order does
  /// not matter, and each one is zeroed after release.
  /// </summary>
  internal unsafe static void FreeU3DMesh(SU3DMesh* mesh)
  {
    void* voidPointer = (void*) *(int*) mesh;
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) mesh = 0;
    }
    void* voidPointer2 = (void*) *(int*) ((byte*)mesh + 48);
    if (voidPointer2 != null)
    {
      ReleaseBuffer(voidPointer2);
      *(int*) ((byte*)mesh + 48) = 0;
    }
    void* voidPointer3 = (void*) *(int*) ((byte*)mesh + 52);
    if (voidPointer3 != null)
    {
      ReleaseBuffer(voidPointer3);
      *(int*) ((byte*)mesh + 52) = 0;
    }
    SU3DMesh* ptr = (SU3DMesh*) ((byte*)mesh + 57);
    // Eight slots four bytes apart cover offsets 57 to 85; ptr serves only as a cursor, and its
    // SU3DMesh type has no meaning here.
    for (int index = 8; index > 0; index--)
    {
      void* voidPointer4 = (void*) *(int*) ptr;
      if (voidPointer4 != null)
      {
        ReleaseBuffer(voidPointer4);
        *(int*) ptr = 0;
      }
      ptr = (SU3DMesh*) ((byte*)ptr + 4);
    }
    void* voidPointer5 = (void*) *(int*) ((byte*)mesh + 89);
    if (voidPointer5 != null)
    {
      ReleaseBuffer(voidPointer5);
      *(int*) ((byte*)mesh + 89) = 0;
    }
    void* voidPointer6 = (void*) *(int*) ((byte*)mesh + 93);
    if (voidPointer6 != null)
    {
      ReleaseBuffer(voidPointer6);
      *(int*) ((byte*)mesh + 93) = 0;
    }
    void* voidPointer7 = (void*) *(int*) ((byte*)mesh + 99);
    if (voidPointer7 != null)
    {
      ReleaseBuffer(voidPointer7);
      *(int*) ((byte*)mesh + 99) = 0;
    }
    void* voidPointer8 = (void*) *(int*) ((byte*)mesh + 103);
    if (voidPointer8 != null)
    {
      ReleaseBuffer(voidPointer8);
      *(int*) ((byte*)mesh + 103) = 0;
    }
    void* voidPointer9 = (void*) *(int*) ((byte*)mesh + 40);
    if (voidPointer9 != null)
    {
      ReleaseBuffer(voidPointer9);
      *(int*) ((byte*)mesh + 40) = 0;
    }
    void* voidPointer10 = (void*) *(int*) ((byte*)mesh + 44);
    if (voidPointer10 != null)
    {
      ReleaseBuffer(voidPointer10);
      *(int*) ((byte*)mesh + 44) = 0;
    }
  }

  /// <summary>
  /// Releases and zeroes the pointer slots at offsets 0, 13, 17, 23, 29 and 35; as in the other U3D
  /// records, most of these offsets are not four-byte aligned.
  /// </summary>
  internal unsafe static void FreeU3DBone(SU3DBone* bone)
  {
    void* voidPointer = (void*) *(int*) bone;
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) bone = 0;
    }
    void* voidPointer2 = (void*) *(int*) ((byte*)bone + 13);
    if (voidPointer2 != null)
    {
      ReleaseBuffer(voidPointer2);
      *(int*) ((byte*)bone + 13) = 0;
    }
    void* voidPointer3 = (void*) *(int*) ((byte*)bone + 17);
    if (voidPointer3 != null)
    {
      ReleaseBuffer(voidPointer3);
      *(int*) ((byte*)bone + 17) = 0;
    }
    void* voidPointer4 = (void*) *(int*) ((byte*)bone + 23);
    if (voidPointer4 != null)
    {
      ReleaseBuffer(voidPointer4);
      *(int*) ((byte*)bone + 23) = 0;
    }
    void* voidPointer5 = (void*) *(int*) ((byte*)bone + 35);
    if (voidPointer5 != null)
    {
      ReleaseBuffer(voidPointer5);
      *(int*) ((byte*)bone + 35) = 0;
    }
    void* voidPointer6 = (void*) *(int*) ((byte*)bone + 29);
    if (voidPointer6 != null)
    {
      ReleaseBuffer(voidPointer6);
      *(int*) ((byte*)bone + 29) = 0;
    }
  }

  /// <summary>
  /// Releases the buffers at offsets 4 and 20 and six slots from 48 to 68, but not the texture
  /// record itself; FreeU3DTextureRef, ReleaseU3DTexture and FreeU3DMaterial delete the record
  /// after calling this.
  /// </summary>
  internal unsafe static void FreeU3DTexture(SU3DTexture* texture)
  {
    void* voidPointer = (void*) *(int*) ((byte*)texture + 4);
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) ((byte*)texture + 4) = 0;
    }
    void* voidPointer2 = (void*) *(int*) ((byte*)texture + 20);
    if (voidPointer2 != null)
    {
      ReleaseBuffer(voidPointer2);
      *(int*) ((byte*)texture + 20) = 0;
    }
    SU3DTexture* ptr = (SU3DTexture*) ((byte*)texture + 48);
    for (int index = 6; index > 0; index--)
    {
      void* voidPointer3 = (void*) *(int*) ptr;
      if (voidPointer3 != null)
      {
        ReleaseBuffer(voidPointer3);
        *(int*) ptr = 0;
      }
      ptr = (SU3DTexture*) ((byte*)ptr + 4);
    }
  }

  /// <summary>
  /// Releases the buffer at offset 0, then handles eight texture slots starting at 139 and the slot
  /// at 171, which follows them directly since 139 + 8 * 4 = 171.
  /// </summary>
  internal unsafe static void FreeU3DMaterial(SU3DMaterial* material)
  {
    void* voidPointer = (void*) *(int*) material;
    if (voidPointer != null)
    {
      ReleaseBuffer(voidPointer);
      *(int*) material = 0;
    }
    SU3DMaterial* ptr = (SU3DMaterial*) ((byte*)material + 139);
    // Each slot owns a whole texture record: its inner buffers are freed first, then the record is
    // deleted and the slot zeroed. Deleting first would leave the inner buffers unreachable.
    for (int index = 8; index > 0; index--)
    {
      void* voidPointer2 = (void*) *(int*) ptr;
      if (voidPointer2 != null)
      {
        FreeU3DTexture((SU3DTexture*) voidPointer2);
        delete(voidPointer2);
        *(int*) ptr = 0;
      }
      ptr = (SU3DMaterial*) ((byte*)ptr + 4);
    }
    // This slot is freed with delete, not ReleaseBuffer, like the texture records above.
    void* voidPointer3 = (void*) *(int*) ((byte*)material + 171);
    if (voidPointer3 != null)
    {
      delete(voidPointer3);
      *(int*) ((byte*)material + 171) = 0;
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

  /// <summary>
  /// Frees the texture's inner buffers, deletes the record and nulls the caller's pointer, so a
  /// repeat call does nothing.
  /// </summary>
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

  /// <summary>
  /// Always frees the inner buffers; the record itself is deleted only when bit 0 of flags is set.
  /// The same pointer is returned either way, and after a delete it must not be dereferenced.
  /// </summary>
  internal unsafe static void* ReleaseU3DTexture(SU3DTexture* texture, uint flags)
  {
    FreeU3DTexture(texture);
    if (((int) flags & 1) != 0)
      delete(texture);
    return texture;
  }
}
