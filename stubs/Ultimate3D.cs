// Stand-in for the Ultimate 3D engine (no Direct3D device exists here): the start, the release and
// the internals that the project's code calls, kept plain. What the code reads stands at the
// engine's offsets; what the stand-in adds stands where the code reads nothing:
//   CUltimate3D +4 CGlobal*, +8 CCamera*, +56 objects, +60060 terrains
//   CGlobal     +0 clear colour (SColor32Bit), +4 HWND of the view, +220 CTextureManager
//   CTextureManager +8 CTexture*[2001], +12816 initialised flag; index 2000 means no texture
//   CTexture    +0 SColor32Bit* pixels, +4 width, +6 height, +8 translucent flag
//   CTerrain    +0 SColor32Bit* height map, +4 width, +6 height, +8 extent along x, +12 along z,
//               +60/+62 quads across and down, +96 height scale, +116 step, +501 released flag
using System;
using System.Windows.Forms;

internal static unsafe partial class Module1
{
    internal static CTile* pgTile;
    internal static C3DVector* pgRayOrigin;

    internal static void InitializeUltimate3D(CUltimate3D* engine, HWND__* hWnd)
    {
        byte* global = (byte*)@new((uint)sizeof(CGlobal));
        *(int*)((byte*)engine + 4) = (int)global;
        *(int*)(global + 4) = (int)hWnd;
        EnsureInitialized((CTextureManager*)(global + 220));
        byte* camera = (byte*)@new((uint)sizeof(CCamera));
        SetIdentityMatrix((CMatrix4x4*)(camera + 4028));
        SetIdentityMatrix((CMatrix4x4*)(camera + 4092));
        SetIdentityMatrix((CMatrix4x4*)(camera + 4156));
        System.Drawing.Size viewport = Control.FromHandle((IntPtr)hWnd).ClientSize;
        *(int*)(camera + 4500) = Math.Max(1, viewport.Width);
        *(int*)(camera + 4504) = Math.Max(1, viewport.Height);
        *(int*)((byte*)engine + 8) = (int)camera;
    }

    internal static void ReleaseUltimate3D(CUltimate3D* engine)
    {
        byte* global = (byte*)*(int*)((byte*)engine + 4);
        for (ushort terrain = 0; terrain < 100; terrain++)
        {
            RemoveTerrain(engine, terrain);
        }
        for (ushort texture = 0; texture < 2000; texture++)
        {
            ReleaseTexture((CTextureManager*)(global + 220), texture);
        }
        delete((void*)*(int*)((byte*)engine + 8));
        delete(global);
        *(int*)((byte*)engine + 8) = 0;
        *(int*)((byte*)engine + 4) = 0;
    }

    internal static void SetClearColor(int global, SColor32Bit Color)
    {
        *(SColor32Bit*)global = Color;
    }

    internal static ushort LoadTexture(CTextureManager* manager, sbyte* File)
    {
        int* slots = (int*)((byte*)manager + 8);
        ushort index = 0;
        while (index < 2000 && slots[index] != 0)
        {
            index++;
        }
        ushort width = 0, height = 0;
        SColor32Bit* pixels = index < 2000 ? ReadImageFile(File, &width, &height) : null;
        if (pixels == null)
        {
            return 2000;
        }
        byte* texture = (byte*)@new((uint)sizeof(CTexture));
        *(int*)texture = (int)pixels;
        *(ushort*)(texture + 4) = width;
        *(ushort*)(texture + 6) = height;
        for (int i = 0; i < width * height; i++)
        {
            if (*((byte*)(pixels + i) + 3) < 255)
            {
                *(texture + 8) = 1;
                break;
            }
        }
        slots[index] = (int)texture;
        return index;
    }

    internal static bool IsTextureTranslucent(CTextureManager* manager, ushort iTexture)
    {
        CTexture* texture = iTexture < 2000 ? GetTexture(manager, iTexture) : null;
        return texture != null && *((byte*)texture + 8) != 0;
    }

    internal static void ReleaseTexture(CTextureManager* manager, ushort iTexture)
    {
        if (iTexture < 2000)
        {
            ReleaseTexture((CTexture**)((byte*)manager + 8 + iTexture * 4));
        }
    }

    internal static bool CreateTerrain(CUltimate3D* engine, ushort iTerrain, sbyte* HeightMap, float Height, float TileSize, ushort nTileX, ushort nTileY)
    {
        ushort width, height;
        SColor32Bit* heightMap = ReadImageFile(HeightMap, &width, &height);
        if (heightMap == null)
        {
            return false;
        }
        byte* terrain = (byte*)@new((uint)sizeof(CTerrain));
        *(int*)terrain = (int)heightMap;
        *(ushort*)(terrain + 4) = width;
        *(ushort*)(terrain + 6) = height;
        *(float*)(terrain + 8) = nTileX * TileSize;
        *(float*)(terrain + 12) = nTileY * TileSize;
        *(ushort*)(terrain + 60) = (ushort)Math.Max(1, width - 1);
        *(ushort*)(terrain + 62) = (ushort)Math.Max(1, height - 1);
        *(float*)(terrain + 96) = Height;
        *(float*)(terrain + 116) = nTileX * TileSize / *(ushort*)(terrain + 60);
        *(terrain + 501) = 0;
        *(int*)((byte*)engine + 60060 + Math.Min((int)iTerrain, 99) * 4) = (int)terrain;
        return true;
    }

    internal static float GetTerrainHeight(CTerrain* terrain, float X, float Z)
    {
        byte* data = (byte*)terrain;
        SColor128Bit sample;
        SampleTexture(&sample, (SColor32Bit*)*(int*)data, *(ushort*)(data + 4), *(ushort*)(data + 6), X / *(float*)(data + 8), Z / *(float*)(data + 12));
        return GetColorChannel(&sample, U3D_COLOR_CHANNEL.U3D_RGB_MEAN) * *(float*)(data + 96);
    }

    // The terrain's destructor.
    internal static void DestroyTerrain(CTerrain* terrain)
    {
        ReleaseBuffer((void*)*(int*)terrain);
        *(int*)terrain = 0;
        *((byte*)terrain + 501) = 1;
    }

    // The texture's destructor.
    internal static void DestroyTexture(CTexture* texture)
    {
        ReleaseBuffer((void*)*(int*)texture);
        *(int*)texture = 0;
    }

    // The texture manager's first initialisation.
    internal static void InitializeTextureManager(CTextureManager* manager)
    {
        for (int i = 0; i <= 2000; i++)
        {
            *(int*)((byte*)manager + 8 + i * 4) = 0;
        }
        *((byte*)manager + 12816) = 1;
    }

    // The device texture of a CTexture.
    internal static IDirect3DBaseTexture8* GetDeviceTexture(uint texture) => (IDirect3DBaseTexture8*)*(int*)texture;

    // Inverts a matrix in place (Gauss-Jordan elimination with partial pivoting).
    internal static void InvertMatrix(CMatrix4x4* matrix)
    {
        float* m = (float*)matrix;
        double* a = stackalloc double[32];
        for (int row = 0; row < 4; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                a[row * 8 + column] = m[row * 4 + column];
                a[row * 8 + column + 4] = row == column ? 1.0 : 0.0;
            }
        }
        for (int column = 0; column < 4; column++)
        {
            int pivot = column;
            for (int row = column + 1; row < 4; row++)
            {
                if (Math.Abs(a[row * 8 + column]) > Math.Abs(a[pivot * 8 + column]))
                {
                    pivot = row;
                }
            }
            if (a[pivot * 8 + column] == 0.0)
            {
                return;
            }
            for (int i = 0; i < 8; i++)
            {
                double swap = a[column * 8 + i];
                a[column * 8 + i] = a[pivot * 8 + i];
                a[pivot * 8 + i] = swap;
            }
            double scale = 1.0 / a[column * 8 + column];
            for (int i = 0; i < 8; i++)
            {
                a[column * 8 + i] *= scale;
            }
            for (int row = 0; row < 4; row++)
            {
                double factor = a[row * 8 + column];
                if (row != column && factor != 0.0)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        a[row * 8 + i] -= factor * a[column * 8 + i];
                    }
                }
            }
        }
        for (int row = 0; row < 4; row++)
        {
            for (int column = 0; column < 4; column++)
            {
                m[row * 4 + column] = (float)a[row * 8 + column + 4];
            }
        }
    }

    // Moves a scene node to its room: the stand-in has no rooms.
    internal static void UpdateSceneNodeRoom(CSceneNode* node, C3DVector* rPosition, int iRoom)
    {
    }

    // The object's destructor: the stand-in loads no objects.
    internal static void DestroyObject(CObject* obj)
    {
    }

    internal static void DestroyMesh(CMesh* mesh)
    {
    }

    internal static void DestroyModel(CModel* model)
    {
    }

    // Destroys a material's effect.
    internal static void DestroyMaterialEffect(uint effect) => delete((void*)effect);

    // Starts a bone animation: the stand-in animates nothing.
    internal static void StartBoneAnimation(CBone* bone, float DestinationFrame)
    {
    }

    // Opens a file from the archive: the stand-in reads no archives.
    internal static int OpenArchiveFile(int archive, sbyte* File, sbyte* Password) => 0;

    // Writes to a U3D file opened on disk.
    internal static bool WriteU3DFile(CU3DFile* file, void* data, uint nByte)
    {
        int mode = *(int*)file;
        return (mode == 2 || mode == 3) && fwrite(data, 1, nByte, (_iobuf*)*(int*)((byte*)file + 8)) == nByte;
    }

    // Reads an AN8 chunk: the stand-in does not parse AN8, it skips to the end of the file.
    internal static bool ReadAN8Chunk(CAN8Loader* loader, sbyte* File)
    {
        byte* file = (byte*)*(int*)((byte*)loader + 580);
        *(int*)(file + 20) = *(int*)(file + 12);
        return false;
    }

    // Reads a 3DS chunk: the stand-in does not parse 3DS, it skips to the end of the file.
    internal static bool Read3DSChunk(C3DSLoader* loader, sbyte* File)
    {
        fseek((_iobuf*)*(int*)((byte*)loader + 68), 0, 2);
        return false;
    }

    // The primitive constructors: a primitive with no geometry and an identity transformation.
    internal static CPrimitive* ConstructPrimitive(CPrimitive* primitive, C3DVector* rWallExpansion, ushort nUSubdivision, ushort nVSubdivision, ushort iTexture, C2DVector TexCoordOrigin, C2DVector TexCoordEnd) => ResetPrimitive(primitive);

    internal static CPrimitive* ConstructPrimitive(CPrimitive* primitive, C2DVector* rFloorExpansion, ushort nUSubdivision, ushort nVSubdivision, ushort iTexture, C2DVector TexCoordOrigin, C2DVector TexCoordEnd) => ResetPrimitive(primitive);

    internal static CPrimitive* ConstructPrimitive(CPrimitive* primitive, C3DVector* rCubeDimensions, C3DVector* rCubeOrigin, ushort nUSubdivision, ushort nVSubdivision, ushort nWSubdivision, ushort iTexture, C3DVector TexCoordOrigin, C3DVector TexCoordEnd, bool TextureSidesIndividually) => ResetPrimitive(primitive);

    internal static CPrimitive* ConstructPrimitive(CPrimitive* primitive, C2DVector* rBillboardExpansion, float OriginOffsetU, float OriginOffsetV, ushort nUSubdivision, ushort nVSubdivision, ushort iTexture, C2DVector TexCoordOrigin, C2DVector TexCoordEnd) => ResetPrimitive(primitive);

    internal static CPrimitive* ConstructPrimitive(CPrimitive* primitive, ushort nVertex, C3DVector* pVertexPosition, C2DVector* pVertexTexCoord) => ResetPrimitive(primitive);

    static CPrimitive* ResetPrimitive(CPrimitive* primitive)
    {
        SetIdentityMatrix((CMatrix4x4*)((byte*)primitive + 128));
        return primitive;
    }

    // The primitive manager's first free slot.
    internal static ushort FindFreePrimitiveSlot(CPrimitiveManager* manager)
    {
        ushort index = 0;
        while (index < 24999 && *(int*)((byte*)manager + 8 + index * 4) != 0)
        {
            index++;
        }
        return index;
    }

    // Sorts a primitive into its render group: the stand-in groups nothing.
    internal static void AddToRenderGroup(CPrimitiveManager* manager, ushort iPrimitive)
    {
    }

    // Takes a primitive out of its render group.
    internal static void RemoveFromRenderGroup(CPrimitiveManager* manager, ushort iPrimitive)
    {
    }

    // The std::vector<SDrawTextureParameters> helpers: too long, allocate, copy-construct.
    internal static void ThrowVectorTooLong() => throw new InvalidOperationException("vector<T> too long");

    internal static SDrawTextureParameters* AllocateElements(std.DrawTextureParametersAllocator* allocator, uint count) => (SDrawTextureParameters*)@new(count * 56);

    internal static void ConstructElement(SDrawTextureParameters* destination, SDrawTextureParameters* source)
    {
        Buffer.MemoryCopy(source, destination, 56, 56);
    }
}
