/*
 * Helpers that read and write engine structures through fixed byte offsets, and treat vectors,
 * matrices, quaternions and planes as flat float arrays. The vector and quaternion routines write
 * into a caller-supplied output and return that same pointer, so calls can be chained. Matrices
 * are read as 16 floats, with the translation in elements 12 to 14. The SafeDelete and
 * SAFE_DELETE_ARRAY routines free a non-zero stored pointer and then zero the slot, so a second
 * call does nothing. The accessors for primitives, models, terrain, lights, cameras, materials and
 * counters depend on the owning structures keeping their current layouts.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Looks up a primitive in the manager's table of 32-bit entries, which starts at byte 8, and
    /// returns the matrix stored 128 bytes into that primitive. It returns null when the index is
    /// 25000 or more, or when the slot is empty. For example, index 3 reads the entry at offset 8 +
    /// 3*4 = 20.
    /// </summary>
    internal static unsafe CMatrix4x4* getConstRef(CPrimitiveManager* primitiveManager, ushort iPrimitive)
    {
        if (iPrimitive < 0x61a8)
        {
            uint primitive = *(uint*)((byte*)primitiveManager + iPrimitive * 4 + 8);
            if (primitive != 0)
            {
                return (CMatrix4x4*)((byte*)primitive + 128);
            }
        }
        return null;
    }

    /// <summary>
    /// Reads the primitive manager pointer stored at byte 52 of the engine object.
    /// </summary>
    internal static unsafe CPrimitiveManager* getPrimitiveManager(CUltimate3D* engine)
    {
        return *(CPrimitiveManager**)((byte*)engine + 52);
    }

    /// <summary>
    /// Copies three floats one by one, so the source and target may be the same memory.
    /// </summary>
    internal static unsafe D3DXVECTOR3* convert(D3DXVECTOR3* target, _D3DVECTOR* source)
    {
        float* to = (float*)target;
        float* from = (float*)source;
        to[0] = from[0];
        to[1] = from[1];
        to[2] = from[2];
        return target;
    }

    /// <summary>
    /// The output is the middle parameter, not the last. Each component reads only the same index
    /// from its inputs, so result may alias either input.
    /// </summary>
    internal static unsafe D3DXVECTOR3* add(D3DXVECTOR3* left, D3DXVECTOR3* result, D3DXVECTOR3* right)
    {
        float* l = (float*)left;
        float* r = (float*)right;
        float* res = (float*)result;
        res[0] = r[0] + l[0];
        res[1] = r[1] + l[1];
        res[2] = r[2] + l[2];
        return result;
    }

    /// <summary>
    /// Computes left minus right per component, with the output in the middle position. For
    /// example, (5,3,1) minus (2,2,2) gives (3,1,-1).
    /// </summary>
    internal static unsafe D3DXVECTOR3* subtract(D3DXVECTOR3* left, D3DXVECTOR3* result, D3DXVECTOR3* right)
    {
        float* l = (float*)left;
        float* r = (float*)right;
        float* res = (float*)result;
        res[0] = l[0] - r[0];
        res[1] = l[1] - r[1];
        res[2] = l[2] - r[2];
        return result;
    }

    /// <summary>
    /// Scales each component of v by f into result. The factor comes before the vector in the
    /// argument list.
    /// </summary>
    internal static unsafe D3DXVECTOR3* multiply(D3DXVECTOR3* result, float f, D3DXVECTOR3* v)
    {
        float* res = (float*)result;
        float* source = (float*)v;
        res[0] = source[0] * f;
        res[1] = source[1] * f;
        res[2] = source[2] * f;
        return result;
    }

    internal static unsafe C3DVector* AssignD3DVector(C3DVector* vector, _D3DVECTOR* rRHS)
    {
        float* to = (float*)vector;
        float* from = (float*)rRHS;
        to[0] = from[0];
        to[1] = from[1];
        to[2] = from[2];
        return vector;
    }

    /// <summary>
    /// Scales the vector in place and returns the same pointer.
    /// </summary>
    internal static unsafe C3DVector* ScaleVector(C3DVector* vector, float RHS)
    {
        float* v = (float*)vector;
        v[0] = v[0] * RHS;
        v[1] = v[1] * RHS;
        v[2] = RHS * v[2];
        return vector;
    }

    /// <summary>
    /// Applies only the upper-left 3x3 part of the matrix, so translation is ignored. The vector is
    /// treated as a row vector: x' = x*m0 + y*m4 + z*m8. The output must not share memory with the
    /// input vector, because later components still read v after res[0] has been written.
    /// </summary>
    internal static unsafe C3DVector* RotateByMatrix(C3DVector* vector, C3DVector* result, CMatrix4x4* rRHS)
    {
        float* v = (float*)vector;
        float* res = (float*)result;
        float* m = (float*)rRHS;
        res[0] = m[4] * v[1] + m[0] * v[0] + m[8] * v[2];
        res[1] = m[1] * v[0] + m[5] * v[1] + m[9] * v[2];
        res[2] = m[2] * v[0] + m[6] * v[1] + m[10] * v[2];
        return result;
    }

    /// <summary>
    /// Sums the squares in double, narrows the sum to float, then takes the square root. For
    /// example, (3,4,0) gives 5.
    /// </summary>
    internal static unsafe float Magnitude(C3DVector* vector)
    {
        float* v = (float*)vector;
        double y = v[1];
        double x = v[0];
        double z = v[2];
        return (float)Math.Sqrt((double)(float)(x * x + y * y + z * z));
    }

    /// <summary>
    /// Raises each component of vector in place to the matching component of rVector wherever that
    /// one is larger. Repeated calls over a point set build the maximum corner of a bounding box.
    /// </summary>
    internal static unsafe void FindMax(C3DVector* vector, C3DVector* rVector)
    {
        float* v = (float*)vector;
        float* other = (float*)rVector;
        v[0] = v[0] > other[0] ? v[0] : other[0];
        v[1] = v[1] > other[1] ? v[1] : other[1];
        v[2] = v[2] > other[2] ? v[2] : other[2];
    }

    /// <summary>
    /// Lowers each component in place to the smaller of the two values. This is the counterpart of
    /// FindMax for the minimum corner of a box.
    /// </summary>
    internal static unsafe void FindMin(C3DVector* vector, C3DVector* rVector)
    {
        float* v = (float*)vector;
        float* other = (float*)rVector;
        v[0] = v[0] < other[0] ? v[0] : other[0];
        v[1] = v[1] < other[1] ? v[1] : other[1];
        v[2] = v[2] < other[2] ? v[2] : other[2];
    }

    /// <summary>
    /// Multiplies the point as a row vector by the full matrix and adds the translation in elements
    /// 12 to 14. For example, with the identity matrix and m[12..14] = (1,2,3), the point (4,5,6)
    /// becomes (5,7,9). The output must not alias rLHS.
    /// </summary>
    internal static unsafe C3DVector* TransformVector(C3DVector* result, C3DVector* rLHS, CMatrix4x4* rRHS)
    {
        float* res = (float*)result;
        float* v = (float*)rLHS;
        float* m = (float*)rRHS;
        res[0] = m[4] * v[1] + v[0] * m[0] + m[8] * v[2] + m[12];
        res[1] = m[1] * v[0] + m[5] * v[1] + m[9] * v[2] + m[13];
        res[2] = m[2] * v[0] + m[6] * v[1] + m[10] * v[2] + m[14];
        return result;
    }

    /// <summary>
    /// Two-component version of FindMax: it updates vector in place with the larger x and y.
    /// </summary>
    internal static unsafe void FindMax(C2DVector* vector, C2DVector* rVector)
    {
        float* v = (float*)vector;
        float* other = (float*)rVector;
        v[0] = v[0] > other[0] ? v[0] : other[0];
        v[1] = v[1] > other[1] ? v[1] : other[1];
    }

    internal static unsafe void FindMin(C2DVector* vector, C2DVector* rVector)
    {
        float* v = (float*)vector;
        float* other = (float*)rVector;
        v[0] = v[0] < other[0] ? v[0] : other[0];
        v[1] = v[1] < other[1] ? v[1] : other[1];
    }

    /// <summary>
    /// Stores the normal as a, b and c, and stores d = -dot(point, normal) in the fourth float, so
    /// that ax + by + cz + d = 0 holds at the point. For example, the normal (0,1,0) through
    /// (5,3,2) gives d = -3, which is the plane y = 3.
    /// </summary>
    internal static unsafe CPlane* planeFromPointGradient(CPlane* plane, C3DVector* rPoint, C3DVector* rNormal)
    {
        float* p = (float*)plane;
        float* point = (float*)rPoint;
        float* normal = (float*)rNormal;
        float nx = normal[0];
        p[0] = nx;
        float ny = normal[1];
        p[1] = ny;
        float nz = normal[2];
        p[2] = nz;
        p[3] = -point[0] * nx - point[1] * ny - point[2] * nz;
        return plane;
    }

    /// <summary>
    /// Comparison callback that orders edges by the float at byte 8. The difference is scaled by
    /// 1000 and truncated toward zero, so keys 1.5 and 1.2 give 300, and keys that differ by less
    /// than 0.001 compare as equal (0).
    /// </summary>
    internal static unsafe int CompareEdges(void* pEdgePointer1, void* pEdgePointer2)
    {
        return (int)(((double)*(float*)((byte*)pEdgePointer1 + 8) - (double)*(float*)((byte*)pEdgePointer2 + 8)) * 1000.0);
    }

    internal static unsafe SShadowEdge* returnRef(SShadowEdge* edge)
    {
        return edge;
    }

    /// <summary>
    /// Stores the two vertex indices at bytes 0 and 2, and clears the 16-bit field at byte 16.
    /// Other fields, including the float key at byte 8 that CompareEdges reads, are left unchanged.
    /// </summary>
    internal static unsafe SShadowEdge* SetEdge(SShadowEdge* edge, ushort iVertex1, ushort iVertex2)
    {
        *(ushort*)edge = iVertex1;
        *(ushort*)((byte*)edge + 2) = iVertex2;
        *(short*)((byte*)edge + 16) = 0;
        return edge;
    }

    /// <summary>
    /// Compares the edges without regard to direction: indices (1,2) and (2,1) count as the same
    /// edge.
    /// </summary>
    internal static unsafe bool SameEdge(SShadowEdge* edge, SShadowEdge* rRHS)
    {
        ushort first = *(ushort*)edge;
        ushort otherFirst = *(ushort*)rRHS;
        ushort second = *(ushort*)((byte*)edge + 2);
        ushort otherSecond = *(ushort*)((byte*)rRHS + 2);
        return (first == otherFirst && second == otherSecond) || (first == otherSecond && second == otherFirst);
    }

    /// <summary>
    /// Reads the stored pointer as a 32-bit value. If it is non-zero, the buffer is handed to
    /// ReleaseBuffer and the slot is zeroed, so calling this again on the same slot does nothing. A
    /// zero slot is left untouched.
    /// </summary>
    internal static unsafe void SafeDeleteArray(float** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SafeDeleteArray(SEdge** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SafeDeleteArray(bool** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SafeDeleteArray(SFace** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    /// <summary>
    /// Runs DestroyMesh before delete, so the mesh can release what it owns before its own memory
    /// goes. The slot is zeroed afterwards, which makes a repeated call harmless.
    /// </summary>
    internal static unsafe void SafeDelete(CMesh** rpPointer)
    {
        uint pointer = *(uint*)rpPointer;
        if (pointer != 0)
        {
            CMesh* mesh = (CMesh*)pointer;
            DestroyMesh(mesh);
            delete((void*)mesh);
            *(int*)rpPointer = 0;
        }
    }

    internal static unsafe void SafeDeleteArray(SShadowEdge** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    /// <summary>
    /// Always runs DestroyMesh, but frees the memory only when bit 0 of flags is set. For example,
    /// flags 0 tears the mesh down and keeps its storage, while flags 1 also deletes it. The
    /// pointer passed in is returned in either case.
    /// </summary>
    internal static unsafe void* DestroyMeshAndFree(CMesh* mesh, uint flags)
    {
        DestroyMesh(mesh);
        if ((flags & 1) != 0)
        {
            delete((void*)mesh);
        }
        return (void*)mesh;
    }

    /// <summary>
    /// Adds the offsets to the translation elements 12 to 14 and leaves the rest of the matrix
    /// unchanged.
    /// </summary>
    internal static unsafe void translate(CMatrix4x4* matrix, float x, float y, float z)
    {
        float* m = (float*)matrix;
        m[12] = x + m[12];
        m[13] = m[13] + y;
        m[14] = m[14] + z;
    }

    /// <summary>
    /// Reads all three components before writing any of them, so result may be the same vector as
    /// the input.
    /// </summary>
    internal static unsafe C3DVector* Negate(C3DVector* vector, C3DVector* result)
    {
        float* v = (float*)vector;
        float* res = (float*)result;
        float x = -v[0];
        float y = -v[1];
        float z = -v[2];
        res[0] = x;
        res[1] = y;
        res[2] = z;
        return result;
    }

    /// <summary>
    /// Same effect as translate, but the offset comes from a vector.
    /// </summary>
    internal static unsafe void AddTranslation(CMatrix4x4* rLHS, C3DVector* rRHS)
    {
        float* m = (float*)rLHS;
        float* v = (float*)rRHS;
        m[12] = v[0] + m[12];
        m[13] = v[1] + m[13];
        m[14] = v[2] + m[14];
    }

    /// <summary>
    /// Uses exact float equality, so values that differ only by rounding count as unequal.
    /// </summary>
    internal static unsafe bool VectorsEqual(C2DVector* vector, C2DVector* rRHS)
    {
        float* v = (float*)vector;
        float* other = (float*)rRHS;
        return v[0] == other[0] && v[1] == other[1];
    }

    internal static unsafe CQuaternion* SetQuaternionFromArray(CQuaternion* quaternion, float* pQuaternionData)
    {
        float* q = (float*)quaternion;
        q[0] = pQuaternionData[0];
        q[1] = pQuaternionData[1];
        q[2] = pQuaternionData[2];
        q[3] = pQuaternionData[3];
        return quaternion;
    }

    /// <summary>
    /// Builds the quaternion (axis * sin(a/2), cos(a/2)) from an angle in radians. The axis is not
    /// normalised here, so the result has unit length only when the axis does. For example, an
    /// angle of pi gives (axis, 0).
    /// </summary>
    internal static unsafe CQuaternion* QuaternionFromAxisAngle(CQuaternion* quaternion, C3DVector* rAxis, float RotationAngle)
    {
        float* q = (float*)quaternion;
        float* axis = (float*)rAxis;
        float halfAngle = RotationAngle * 0.5f;
        float sine = (float)Math.Sin((double)halfAngle);
        q[0] = axis[0] * sine;
        q[1] = axis[1] * sine;
        q[2] = axis[2] * sine;
        q[3] = (float)Math.Cos((double)halfAngle);
        return quaternion;
    }

    /// <summary>
    /// Copies x, y and z unchanged and negates only the fourth component, w.
    /// </summary>
    internal static unsafe CQuaternion* QuaternionConjugate(CQuaternion* quaternion, CQuaternion* result)
    {
        float* q = (float*)quaternion;
        float* res = (float*)result;
        float x = q[0];
        float y = q[1];
        float z = q[2];
        float w = -q[3];
        res[0] = x;
        res[1] = y;
        res[2] = z;
        res[3] = w;
        return result;
    }

    /// <summary>
    /// Hamilton-style product with w stored in element 3. Later components read l and r after
    /// res[0] is written, so result must be separate memory from both inputs. As a check,
    /// multiplying by (0,0,0,1) returns the other quaternion unchanged.
    /// </summary>
    internal static unsafe CQuaternion* QuaternionMultiply(CQuaternion* left, CQuaternion* result, CQuaternion* rRHS)
    {
        float* l = (float*)left;
        float* r = (float*)rRHS;
        float* res = (float*)result;
        res[0] = r[0] * l[3] + l[0] * r[3] + r[1] * l[2] - r[2] * l[1];
        res[1] = l[1] * r[3] + r[1] * l[3] + r[2] * l[0] - l[2] * r[0];
        res[2] = r[2] * l[3] + l[2] * r[3] + l[1] * r[0] - r[1] * l[0];
        res[3] = r[3] * l[3] - r[0] * l[0] - l[1] * r[1] - r[2] * l[2];
        return result;
    }

    /// <summary>
    /// Builds rotation-matrix terms from the quaternion with w negated; each row has the form
    /// 2*(0.5 - ...), which equals 1 - 2*(...). For the identity quaternion (0,0,0,1) every product
    /// term is 0, so each output is v*0.5*2 = v. Later rows read v after res[0] is written, so
    /// result must not alias rVector.
    /// </summary>
    internal static unsafe C3DVector* RotateVector(C3DVector* result, C3DVector* rVector, CQuaternion* rQuaternion)
    {
        float* q = (float*)rQuaternion;
        float* v = (float*)rVector;
        float* res = (float*)result;
        float xx = q[0] * q[0];
        float xy = q[1] * q[0];
        float xz = q[2] * q[0];
        float negW = -q[3];
        float wx = negW * q[0];
        float yy = q[1] * q[1];
        float yz = q[2] * q[1];
        float wy = negW * q[1];
        float zz = q[2] * q[2];
        float wz = q[2] * negW;
        res[0] = (float)(((0.5 - (zz + yy)) * v[0] + (xy - wz) * v[1] + (wy + xz) * v[2]) * 2.0);
        res[1] = (float)(((0.5 - (zz + xx)) * v[1] + (wz + xy) * v[0] + (yz - wx) * v[2]) * 2.0);
        res[2] = (float)(((xz - wy) * v[0] + (yz + wx) * v[1] + (0.5 - (yy + xx)) * v[2]) * 2.0);
        return result;
    }

    /// <summary>
    /// Forwards to the four-argument overload with false as the final argument.
    /// </summary>
    internal static unsafe void SetMaterialTexture(CMaterial* material, uint Stage, ushort iTexture)
    {
        SetMaterialTexture(material, Stage, iTexture, false);
    }

    /// <summary>
    /// Writes the operation into a table of 32-bit entries at byte 100 of the material, one entry
    /// per stage. For example, stage 2 writes at offset 108.
    /// </summary>
    internal static unsafe void SetTextureOperation(CMaterial* material, uint Stage, _D3DTEXTUREOP TextureOperation)
    {
        *(int*)((byte*)material + Stage * 4 + 100) = (int)TextureOperation;
    }

    /// <summary>
    /// Writes into a parallel table that starts at byte 132, with 4 bytes per stage.
    /// </summary>
    internal static unsafe void SetTexCoordSet(CMaterial* material, uint Stage, uint TexCoordSet)
    {
        *(int*)((byte*)material + Stage * 4 + 132) = (int)TexCoordSet;
    }

    /// <summary>
    /// Reads the first two bytes as signed values from -128 to 127, scales each by its own fixed
    /// factor, and passes the two angles to SetVectorFromSphericalCoords, which fills result.
    /// </summary>
    internal static unsafe C3DVector* DecompressNormal(SCompressedNormal* normal, C3DVector* result)
    {
        SetVectorFromSphericalCoords(result, (float)(*(sbyte*)normal * 0.04927987977862358), (float)(*(sbyte*)((byte*)normal + 1) * 0.02463994175195694));
        return result;
    }

    /// <summary>
    /// Reads only when the destination size covers ElementSize * Count bytes. Otherwise it returns
    /// 0 without touching the file, and a caller cannot tell that case apart from a read that
    /// returned no elements.
    /// </summary>
    internal static unsafe uint fread_s(void* _DstBuf, uint _DstSize, uint _ElementSize, uint _Count, _iobuf* _File)
    {
        if (_DstSize >= (_ElementSize * _Count))
        {
            return fread(_DstBuf, _ElementSize, _Count, _File);
        }
        return 0;
    }

    internal static unsafe SMD2Frame* returnRef(SMD2Frame* frame)
    {
        return frame;
    }

    internal static unsafe SMD3Frame* returnRef(SMD3Frame* frame)
    {
        return frame;
    }

    internal static unsafe S3DSMaterial* returnRef(S3DSMaterial* material)
    {
        return material;
    }

    /// <summary>
    /// Squares the value in double and then narrows the result to float.
    /// </summary>
    internal static float square(float Value)
    {
        double value = Value;
        return (float)(value * value);
    }

    /// <summary>
    /// Same release-and-zero pattern as SafeDeleteArray: only the outer array buffer is released,
    /// and the objects its entries point to are not visited.
    /// </summary>
    internal static unsafe void SAFE_DELETE_ARRAY(CMesh*** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(C3DVector*** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(C2DVector** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMD2Triangle** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SVertexTexCoord** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMD3Frame** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMD3Surface** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMD3ParsedSurface** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMD3Vertex** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMD3Triangle** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMD3TexCoord** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SFace*** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMD3Tag** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SSkinningWeight** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(byte** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(CQuaternion** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMS3DVertex** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMS3DSkinWeight** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMS3DTriangle** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMS3DMaterial** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMS3DGroup** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMS3DTranslationKey** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMS3DRotationKey** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    internal static unsafe void SAFE_DELETE_ARRAY(SMS3DBone** rpArray)
    {
        uint array = *(uint*)rpArray;
        if (array != 0)
        {
            ReleaseBuffer((void*)array);
            *(int*)rpArray = 0;
        }
    }

    /// <summary>
    /// The unsigned compare accepts only Index values from 1 to 1499. An Index of 0 wraps to a very
    /// large value and is rejected. The model pointer for index i is read at byte i*4 + 4, so index
    /// 1 reads byte 8.
    /// </summary>
    internal static unsafe CModel* GetModel(CModelManager* manager, int Index)
    {
        if ((uint)(Index - 1) <= 0x5da)
        {
            return *(CModel**)((byte*)manager + Index * 4 + 4);
        }
        return null;
    }

    /// <summary>
    /// Walks 1500 consecutive 32-bit slots starting at byte 4. Each non-empty slot is destroyed,
    /// deleted and zeroed, and empty slots are skipped. The do/while runs the body before its first
    /// test, which is sound here because the count starts above zero.
    /// </summary>
    internal static unsafe void DestroyModelManager(CModelManager* manager)
    {
        uint* slot = (uint*)((byte*)manager + 4);
        uint remaining = 0x5dc;
        do
        {
            uint pointer = *slot;
            if (pointer != 0)
            {
                CModel* model = (CModel*)pointer;
                DestroyModel(model);
                delete((void*)model);
                *slot = 0;
            }
            slot++;
            remaining -= 1;
        }
        while (remaining > 0);
    }

    /// <summary>
    /// Same destroy-then-delete-then-zero order as the CMesh overload, using DestroyModel.
    /// </summary>
    internal static unsafe void SafeDelete(CModel** rpPointer)
    {
        uint pointer = *(uint*)rpPointer;
        if (pointer != 0)
        {
            CModel* model = (CModel*)pointer;
            DestroyModel(model);
            delete((void*)model);
            *(int*)rpPointer = 0;
        }
    }

    /// <summary>
    /// Bit 0 of flags decides whether the memory is freed after DestroyModel; any other bits are
    /// ignored. The original pointer is returned either way.
    /// </summary>
    internal static unsafe void* DestroyModelAndFree(CModel* model, uint flags)
    {
        DestroyModel(model);
        if ((flags & 1) != 0)
        {
            delete((void*)model);
        }
        return (void*)model;
    }

    /// <summary>
    /// Rounds in double and narrows back to float. For example, -1.5 gives -1.
    /// </summary>
    internal static float ceilf(float _X)
    {
        return (float)Math.Ceiling((double)_X);
    }

    internal static float floorf(float _X)
    {
        return (float)Math.Floor((double)_X);
    }

    internal static float ceil(float _X)
    {
        return (float)Math.Ceiling((double)_X);
    }

    internal static float floor(float _X)
    {
        return (float)Math.Floor((double)_X);
    }

    /// <summary>
    /// Stops at the first of the 16 elements that differs. Because NaN != NaN is true, a matrix
    /// that contains NaN always counts as differing, even from itself.
    /// </summary>
    internal static unsafe bool MatricesDiffer(CMatrix4x4* matrix, CMatrix4x4* rRHS)
    {
        float* m = (float*)matrix;
        float* other = (float*)rRHS;
        for (int i = 0; i < 16; i++)
        {
            if (m[i] != other[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Despite its name, this returns the exact Euclidean distance, squared and summed in double
    /// and then square-rooted. For example, (1,2,3) and (4,6,3) are 5 apart.
    /// </summary>
    internal static unsafe float distanceApx(C3DVector* vector, C3DVector* rRHS)
    {
        float* v = (float*)vector;
        float* other = (float*)rRHS;
        float dx = v[0] - other[0];
        float dy = v[1] - other[1];
        float dz = v[2] - other[2];
        double y = dy;
        double x = dx;
        double z = dz;
        return (float)Math.Sqrt((double)(float)((x * x) + (y * y) + (z * z)));
    }

    /// <summary>
    /// Output in the middle position, as in the 3D add. Per-component reads allow result to alias
    /// either input.
    /// </summary>
    internal static unsafe C2DVector* add(C2DVector* left, C2DVector* result, C2DVector* rRHS)
    {
        float* l = (float*)left;
        float* r = (float*)rRHS;
        float* res = (float*)result;
        res[0] = r[0] + l[0];
        res[1] = r[1] + l[1];
        return result;
    }

    internal static unsafe C2DVector* subtract(C2DVector* left, C2DVector* result, C2DVector* rRHS)
    {
        float* l = (float*)left;
        float* r = (float*)rRHS;
        float* res = (float*)result;
        res[0] = l[0] - r[0];
        res[1] = l[1] - r[1];
        return result;
    }

    /// <summary>
    /// Adds to a running triangle count stored as an int at byte 0xaa30 of the global object. The
    /// unsigned amount is reinterpreted as int before it is added.
    /// </summary>
    internal static unsafe void AddPerformanceInfo_Triangles(CGlobal* global, uint nTriangleToAdd)
    {
        int* counter = (int*)((byte*)global + 0xaa30);
        *counter = *counter + (int)nTriangleToAdd;
    }

    /// <summary>
    /// Same accumulation for the draw-call counter, which sits 4 bytes after the triangle counter.
    /// </summary>
    internal static unsafe void AddPerformanceInfo_DrawCalls(CGlobal* global, uint nDrawCallToAdd)
    {
        int* counter = (int*)((byte*)global + 0xaa34);
        *counter = *counter + (int)nDrawCallToAdd;
    }

    /// <summary>
    /// Reads the light type as a 32-bit value at byte 0x1c of the light.
    /// </summary>
    internal static unsafe _D3DLIGHTTYPE getLightType(CLightSource* light)
    {
        return (_D3DLIGHTTYPE)(*(int*)((byte*)light + 0x1c));
    }

    /// <summary>
    /// Returns the address of the plane array inside the camera rather than a copy, so changes made
    /// through it affect the camera.
    /// </summary>
    internal static unsafe CPlane* getAllPlanes(CCamera* camera)
    {
        return (CPlane*)((byte*)camera + 0x107c);
    }

    /// <summary>
    /// Horizontal and vertical quad counts are adjacent 16-bit fields at bytes 0x3c and 0x3e.
    /// </summary>
    internal static unsafe ushort getNumHorzQuads(CTerrain* terrain)
    {
        return *(ushort*)((byte*)terrain + 0x3c);
    }

    internal static unsafe ushort getNumVertQuads(CTerrain* terrain)
    {
        return *(ushort*)((byte*)terrain + 0x3e);
    }

    internal static unsafe float getHfLinScaleY(CTerrain* terrain)
    {
        return *(float*)((byte*)terrain + 0x60);
    }

    internal static unsafe float getHorzStep(CTerrain* terrain)
    {
        return *(float*)((byte*)terrain + 0x74);
    }

    /// <summary>
    /// Copies x, y and z, and sets the fourth component to 1 so the constant fills a full
    /// four-float register.
    /// </summary>
    internal static unsafe SShaderConstant* SetShaderConstantFromVector(SShaderConstant* constant, C3DVector* r3DVector)
    {
        float* c = (float*)constant;
        float* v = (float*)r3DVector;
        c[0] = v[0];
        c[1] = v[1];
        c[2] = v[2];
        c[3] = 1f;
        return constant;
    }
}
