/*
 * Unsafe helpers read and write matrices, vectors, quaternions, planes, camera fields and bone
 * records through raw byte offsets. A matrix is 16 consecutive floats in row order, with element
 * (row, column) at byte row*16 + column*4 and translation in row 3. A vector is three floats, and
 * a quaternion is x, y, z, w at bytes 0, 4, 8 and 12. Builders fill a matrix the caller owns, and
 * most arithmetic helpers return the pointer they wrote so that calls can be chained. Release
 * helpers read 32-bit pointers stored inside objects, free them and write zero back, so a second
 * call finds zero and does nothing.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.Xml.Serialization;

internal partial class Module1
{
    /// <summary>
    /// Copies all 16 floats (64 bytes) from rRHS into matrix in the same order, one element at a
    /// time, and returns the destination so the call can be used inside an expression.
    /// </summary>
    internal static unsafe CMatrix4x4* CopyFromD3DMatrix(CMatrix4x4* matrix, _D3DMATRIX* rRHS)
    {
        *(float*)matrix = *(float*)rRHS;
        *(float*)((ulong)matrix + 4UL) = *(float*)((ulong)rRHS + 4UL);
        *(float*)((ulong)matrix + 8UL) = *(float*)((ulong)rRHS + 8UL);
        *(float*)((ulong)matrix + 12UL) = *(float*)((ulong)rRHS + 12UL);
        *(float*)((ulong)matrix + 16UL) = *(float*)((ulong)rRHS + 16UL);
        *(float*)((ulong)matrix + 20UL) = *(float*)((ulong)rRHS + 20UL);
        *(float*)((ulong)matrix + 24UL) = *(float*)((ulong)rRHS + 24UL);
        *(float*)((ulong)matrix + 28UL) = *(float*)((ulong)rRHS + 28UL);
        *(float*)((ulong)matrix + 32UL) = *(float*)((ulong)rRHS + 32UL);
        *(float*)((ulong)matrix + 36UL) = *(float*)((ulong)rRHS + 36UL);
        *(float*)((ulong)matrix + 40UL) = *(float*)((ulong)rRHS + 40UL);
        *(float*)((ulong)matrix + 44UL) = *(float*)((ulong)rRHS + 44UL);
        *(float*)((ulong)matrix + 48UL) = *(float*)((ulong)rRHS + 48UL);
        *(float*)((ulong)matrix + 52UL) = *(float*)((ulong)rRHS + 52UL);
        *(float*)((ulong)matrix + 56UL) = *(float*)((ulong)rRHS + 56UL);
        *(float*)((ulong)matrix + 60UL) = *(float*)((ulong)rRHS + 60UL);
        return matrix;
    }

    /// <summary>
    /// Compares the three components with exact float equality and no tolerance, so values that
    /// differ only by rounding are unequal and any NaN component gives false. The result is
    /// marshalled as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqual(C3DVector* vector, C3DVector* rRHS)
    {
        return *(float*)vector == *(float*)rRHS && *(float*)((ulong)vector + 4UL) == *(float*)((ulong)rRHS + 4UL) && *(float*)((ulong)vector + 8UL) == *(float*)((ulong)rRHS + 8UL);
    }

    /// <summary>
    /// Writes only row 3 (bytes 48, 52 and 56). The rotation and scale rows and the element at byte
    /// 60 are left as they were, so this can follow a rotation builder without disturbing it.
    /// </summary>
    internal static unsafe void SetTranslation(CMatrix4x4* matrix, float x, float y, float z)
    {
        *(float*)((ulong)matrix + 48UL) = x;
        *(float*)((ulong)matrix + 52UL) = y;
        *(float*)((ulong)matrix + 56UL) = z;
    }

    /// <summary>
    /// Every element is written: eleven are zeroed here, byte 44 (row 2, column 3) becomes 1 so
    /// that output w equals input z, and the remaining four are computed below. After division by
    /// w, a depth equal to the near plane maps to 0 and a depth equal to the far plane maps to 1.
    /// Angles are in radians because Math.Tan is used.
    /// </summary>
    internal static unsafe void SetPerspectiveFov(CMatrix4x4* matrix, float FieldOfViewVertical, float AspectRatio, float NearClippingPlane, float FarClippingPlane)
    {
        *(float*)((ulong)matrix + 60UL) = 0f;
        *(float*)((ulong)matrix + 52UL) = 0f;
        *(float*)((ulong)matrix + 48UL) = 0f;
        *(float*)((ulong)matrix + 36UL) = 0f;
        *(float*)((ulong)matrix + 32UL) = 0f;
        *(float*)((ulong)matrix + 28UL) = 0f;
        *(float*)((ulong)matrix + 24UL) = 0f;
        *(float*)((ulong)matrix + 16UL) = 0f;
        *(float*)((ulong)matrix + 12UL) = 0f;
        *(float*)((ulong)matrix + 8UL) = 0f;
        *(float*)((ulong)matrix + 4UL) = 0f;
        *(float*)((ulong)matrix + 44UL) = 1f;
        // The vertical scale is the cotangent of half the field of view. For example, a field of
        // view of π/2 gives tan(π/4) = 1 and a scale of 1, and an aspect ratio of 16/9 then gives
        // a horizontal scale of 0.5625. A field of view of 0 makes this infinite.
        float scale = (float)(1.0 / (float)Math.Tan((double)(FieldOfViewVertical * 0.5f)));
        *(float*)((ulong)matrix + 20UL) = scale;
        *(float*)matrix = (float)((double)scale / (double)AspectRatio);
        // The depth terms are computed in double and rounded to float once. For example, near 1
        // and far 101 give a z scale of 101/100 = 1.01 and a z offset of -101/100 = -1.01. Equal
        // near and far planes make depth zero, and both terms become infinite or NaN.
        double far = (double)FarClippingPlane;
        double depth = far - (double)NearClippingPlane;
        *(float*)((ulong)matrix + 40UL) = (float)(far / depth);
        *(float*)((ulong)matrix + 56UL) = (float)((double)(-NearClippingPlane) * (double)FarClippingPlane / depth);
    }

    /// <summary>
    /// Reads a 32-bit entry from a table of 4-byte values starting at byte 41936 of the globals,
    /// indexed by the enum value. For example, State 7 reads byte 41964. Nothing checks State, so
    /// it must lie within the table.
    /// </summary>
    internal static unsafe uint GetRenderState(CGlobal* globals, _D3DRENDERSTATETYPE State)
    {
        return (uint)(*(int*)((ulong)State * 4UL + (ulong)globals + 41936UL));
    }

    /// <summary>
    /// Returns the float stored at byte 4424 of the camera.
    /// </summary>
    internal static unsafe float GetLodDistance(CCamera* camera)
    {
        return *(float*)((ulong)camera + 4424UL);
    }

    /// <summary>
    /// Returns the float stored at byte 4436 when it is non-zero. Otherwise it divides the unsigned
    /// 32-bit value at byte 4500 by the one at byte 4504.
    /// </summary>
    internal static unsafe float GetAspectRatio(CCamera* camera)
    {
        if (*(float*)((ulong)camera + 4436UL) != 0f)
        {
            return *(float*)((ulong)camera + 4436UL);
        }
        // Both integers are converted to float before dividing. For example, 800 and 600 give
        // 1.3333. A zero divisor gives infinity, or NaN when both values are zero.
        return (float)((double)(float)(double)(uint)(*(int*)((ulong)camera + 4500UL)) / (double)(float)(double)(uint)(*(int*)((ulong)camera + 4504UL)));
    }

    /// <summary>
    /// Returns a pointer into the camera itself, not a copy, so writes through it change the
    /// camera's view matrix directly.
    /// </summary>
    internal static unsafe CMatrix4x4* GetViewMatrix(CCamera* camera)
    {
        return (CMatrix4x4*)((ulong)camera + 4092UL);
    }

    /// <summary>
    /// Also returns a pointer into the camera. Its byte offset, 4156, is 64 bytes past the view
    /// matrix, so the two matrices sit back to back.
    /// </summary>
    internal static unsafe CMatrix4x4* GetProjectionMatrix(CCamera* camera)
    {
        return (CMatrix4x4*)((ulong)camera + 4156UL);
    }

    internal static unsafe void SetFrustumCulling(CCamera* camera, [MarshalAs(UnmanagedType.U1)] bool FrustumCullingEnabled)
    {
        // The byte at 4420 holds the inverse of the argument: passing true stores 0 and passing
        // false stores 1.
        sbyte value = (sbyte)(FrustumCullingEnabled ? 0 : 1);
        *(sbyte*)((ulong)camera + 4420UL) = value;
    }

    /// <summary>
    /// Handles three object pointer slots at bytes 12, 16 and 20 in that order. Each non-zero slot
    /// is torn down with DestroyObject, then freed with delete, then zeroed. Zeroing the slot stops
    /// a later call from freeing the same object again. Empty slots are skipped.
    /// </summary>
    internal static unsafe void ReleaseBackgroundObjects(CBackground* background)
    {
        uint lastObjectAddress;
        uint objectAddress = (uint)(*(int*)((ulong)background + 12UL));
        if (objectAddress != 0u)
        {
            CObject* firstObject = (CObject*)objectAddress;
            DestroyObject(firstObject);
            delete((void*)firstObject);
            *(int*)((ulong)background + 12UL) = 0;
        }
        objectAddress = (uint)(*(int*)((ulong)background + 16UL));
        if (objectAddress != 0u)
        {
            CObject* secondObject = (CObject*)objectAddress;
            DestroyObject(secondObject);
            delete((void*)secondObject);
            *(int*)((ulong)background + 16UL) = 0;
        }
        lastObjectAddress = (uint)(*(int*)((ulong)background + 20UL));
        if (lastObjectAddress != 0u)
        {
            CObject* thirdObject = (CObject*)lastObjectAddress;
            DestroyObject(thirdObject);
            delete((void*)thirdObject);
            *(int*)((ulong)background + 20UL) = 0;
        }
    }

    /// <summary>
    /// Same teardown for a single slot reached through a pointer-to-pointer. The slot is read and
    /// cleared as a 32-bit value, and nothing happens when it already holds zero.
    /// </summary>
    internal static unsafe void ReleaseObject(CObject** rpPointer)
    {
        uint address = (uint)(*(int*)rpPointer);
        if (address != 0u)
        {
            CObject* obj = (CObject*)address;
            DestroyObject(obj);
            delete((void*)obj);
            *(int*)rpPointer = 0;
        }
    }

    /// <summary>
    /// DestroyObject always runs. The memory is freed only when bit 0 of flags is set. The same
    /// address is returned in both cases, so when bit 0 was set the caller must not dereference the
    /// result.
    /// </summary>
    internal static unsafe void* DetachObject(CObject* obj, uint flags)
    {
        DestroyObject(obj);
        if ((flags & 1u) != 0u)
        {
            delete((void*)obj);
        }
        return (void*)obj;
    }

    /// <summary>
    /// Computes in double and rounds to float. Inputs outside [-1, 1] yield NaN from Math.Acos.
    /// </summary>
    internal static float acosf(float _X)
    {
        return (float)Math.Acos((double)_X);
    }

    /// <summary>
    /// Fills the matrix from twelve values and forces column 3 to (0, 0, 0, 1). The result is
    /// therefore always affine, with _41.._43 as the translation row.
    /// </summary>
    internal static unsafe CMatrix4x4* SetMatrix4x3(CMatrix4x4* matrix, float _11, float _12, float _13, float _21, float _22, float _23, float _31, float _32, float _33, float _41, float _42, float _43)
    {
        *(float*)matrix = _11;
        *(float*)((ulong)matrix + 4UL) = _12;
        *(float*)((ulong)matrix + 8UL) = _13;
        *(float*)((ulong)matrix + 12UL) = 0f;
        *(float*)((ulong)matrix + 16UL) = _21;
        *(float*)((ulong)matrix + 20UL) = _22;
        *(float*)((ulong)matrix + 24UL) = _23;
        *(float*)((ulong)matrix + 28UL) = 0f;
        *(float*)((ulong)matrix + 32UL) = _31;
        *(float*)((ulong)matrix + 36UL) = _32;
        *(float*)((ulong)matrix + 40UL) = _33;
        *(float*)((ulong)matrix + 44UL) = 0f;
        *(float*)((ulong)matrix + 48UL) = _41;
        *(float*)((ulong)matrix + 52UL) = _42;
        *(float*)((ulong)matrix + 56UL) = _43;
        *(float*)((ulong)matrix + 60UL) = 1f;
        return matrix;
    }

    /// <summary>
    /// Writes all sixteen values in row order: parameter _rc lands at byte (r-1)*16 + (c-1)*4. For
    /// example, _34 goes to byte 44.
    /// </summary>
    internal static unsafe CMatrix4x4* SetMatrix4x4(CMatrix4x4* matrix, float _11, float _12, float _13, float _14, float _21, float _22, float _23, float _24, float _31, float _32, float _33, float _34, float _41, float _42, float _43, float _44)
    {
        *(float*)matrix = _11;
        *(float*)((ulong)matrix + 4UL) = _12;
        *(float*)((ulong)matrix + 8UL) = _13;
        *(float*)((ulong)matrix + 12UL) = _14;
        *(float*)((ulong)matrix + 16UL) = _21;
        *(float*)((ulong)matrix + 20UL) = _22;
        *(float*)((ulong)matrix + 24UL) = _23;
        *(float*)((ulong)matrix + 28UL) = _24;
        *(float*)((ulong)matrix + 32UL) = _31;
        *(float*)((ulong)matrix + 36UL) = _32;
        *(float*)((ulong)matrix + 40UL) = _33;
        *(float*)((ulong)matrix + 44UL) = _34;
        *(float*)((ulong)matrix + 48UL) = _41;
        *(float*)((ulong)matrix + 52UL) = _42;
        *(float*)((ulong)matrix + 56UL) = _43;
        *(float*)((ulong)matrix + 60UL) = _44;
        return matrix;
    }

    /// <summary>
    /// Computes result = left × rRHS, so that element (r, c) is the sum over k of left(r, k) ×
    /// rRHS(k, c). Note that result is the middle parameter. Each element is summed in double and
    /// rounded to float once. Because each output element is stored while inputs are still being
    /// read, result must be a different matrix from both left and rRHS. With translation in row 3,
    /// transforming a point by the result equals transforming it by left and then by rRHS.
    /// </summary>
    internal static unsafe CMatrix4x4* MultiplyMatrices(CMatrix4x4* left, CMatrix4x4* result, CMatrix4x4* rRHS)
    {
        *(float*)result = (float)((double)(*(float*)rRHS) * (double)(*(float*)left) + (double)(*(float*)((ulong)rRHS + 16UL)) * (double)(*(float*)((ulong)left + 4UL)) + (double)(*(float*)((ulong)rRHS + 32UL)) * (double)(*(float*)((ulong)left + 8UL)) + (double)(*(float*)((ulong)rRHS + 48UL)) * (double)(*(float*)((ulong)left + 12UL)));
        *(float*)((ulong)result + 4UL) = (float)((double)(*(float*)((ulong)rRHS + 20UL)) * (double)(*(float*)((ulong)left + 4UL)) + (double)(*(float*)left) * (double)(*(float*)((ulong)rRHS + 4UL)) + (double)(*(float*)((ulong)rRHS + 36UL)) * (double)(*(float*)((ulong)left + 8UL)) + (double)(*(float*)((ulong)left + 12UL)) * (double)(*(float*)((ulong)rRHS + 52UL)));
        *(float*)((ulong)result + 8UL) = (float)((double)(*(float*)((ulong)rRHS + 8UL)) * (double)(*(float*)left) + (double)(*(float*)((ulong)rRHS + 24UL)) * (double)(*(float*)((ulong)left + 4UL)) + (double)(*(float*)((ulong)left + 8UL)) * (double)(*(float*)((ulong)rRHS + 40UL)) + (double)(*(float*)((ulong)left + 12UL)) * (double)(*(float*)((ulong)rRHS + 56UL)));
        *(float*)((ulong)result + 12UL) = (float)((double)(*(float*)((ulong)rRHS + 28UL)) * (double)(*(float*)((ulong)left + 4UL)) + (double)(*(float*)left) * (double)(*(float*)((ulong)rRHS + 12UL)) + (double)(*(float*)((ulong)rRHS + 44UL)) * (double)(*(float*)((ulong)left + 8UL)) + (double)(*(float*)((ulong)left + 12UL)) * (double)(*(float*)((ulong)rRHS + 60UL)));
        *(float*)((ulong)result + 16UL) = (float)((double)(*(float*)((ulong)left + 20UL)) * (double)(*(float*)((ulong)rRHS + 16UL)) + (double)(*(float*)((ulong)left + 16UL)) * (double)(*(float*)rRHS) + (double)(*(float*)((ulong)rRHS + 32UL)) * (double)(*(float*)((ulong)left + 24UL)) + (double)(*(float*)((ulong)rRHS + 48UL)) * (double)(*(float*)((ulong)left + 28UL)));
        *(float*)((ulong)result + 20UL) = (float)((double)(*(float*)((ulong)left + 16UL)) * (double)(*(float*)((ulong)rRHS + 4UL)) + (double)(*(float*)((ulong)rRHS + 20UL)) * (double)(*(float*)((ulong)left + 20UL)) + (double)(*(float*)((ulong)rRHS + 36UL)) * (double)(*(float*)((ulong)left + 24UL)) + (double)(*(float*)((ulong)left + 28UL)) * (double)(*(float*)((ulong)rRHS + 52UL)));
        *(float*)((ulong)result + 24UL) = (float)((double)(*(float*)((ulong)rRHS + 24UL)) * (double)(*(float*)((ulong)left + 20UL)) + (double)(*(float*)((ulong)rRHS + 8UL)) * (double)(*(float*)((ulong)left + 16UL)) + (double)(*(float*)((ulong)rRHS + 40UL)) * (double)(*(float*)((ulong)left + 24UL)) + (double)(*(float*)((ulong)rRHS + 56UL)) * (double)(*(float*)((ulong)left + 28UL)));
        *(float*)((ulong)result + 28UL) = (float)((double)(*(float*)((ulong)left + 16UL)) * (double)(*(float*)((ulong)rRHS + 12UL)) + (double)(*(float*)((ulong)rRHS + 28UL)) * (double)(*(float*)((ulong)left + 20UL)) + (double)(*(float*)((ulong)rRHS + 44UL)) * (double)(*(float*)((ulong)left + 24UL)) + (double)(*(float*)((ulong)left + 28UL)) * (double)(*(float*)((ulong)rRHS + 60UL)));
        *(float*)((ulong)result + 32UL) = (float)((double)(*(float*)((ulong)left + 36UL)) * (double)(*(float*)((ulong)rRHS + 16UL)) + (double)(*(float*)((ulong)left + 32UL)) * (double)(*(float*)rRHS) + (double)(*(float*)((ulong)rRHS + 32UL)) * (double)(*(float*)((ulong)left + 40UL)) + (double)(*(float*)((ulong)rRHS + 48UL)) * (double)(*(float*)((ulong)left + 44UL)));
        *(float*)((ulong)result + 36UL) = (float)((double)(*(float*)((ulong)left + 32UL)) * (double)(*(float*)((ulong)rRHS + 4UL)) + (double)(*(float*)((ulong)rRHS + 20UL)) * (double)(*(float*)((ulong)left + 36UL)) + (double)(*(float*)((ulong)rRHS + 36UL)) * (double)(*(float*)((ulong)left + 40UL)) + (double)(*(float*)((ulong)left + 44UL)) * (double)(*(float*)((ulong)rRHS + 52UL)));
        *(float*)((ulong)result + 40UL) = (float)((double)(*(float*)((ulong)rRHS + 24UL)) * (double)(*(float*)((ulong)left + 36UL)) + (double)(*(float*)((ulong)left + 32UL)) * (double)(*(float*)((ulong)rRHS + 8UL)) + (double)(*(float*)((ulong)rRHS + 40UL)) * (double)(*(float*)((ulong)left + 40UL)) + (double)(*(float*)((ulong)rRHS + 56UL)) * (double)(*(float*)((ulong)left + 44UL)));
        *(float*)((ulong)result + 44UL) = (float)((double)(*(float*)((ulong)left + 32UL)) * (double)(*(float*)((ulong)rRHS + 12UL)) + (double)(*(float*)((ulong)rRHS + 28UL)) * (double)(*(float*)((ulong)left + 36UL)) + (double)(*(float*)((ulong)rRHS + 44UL)) * (double)(*(float*)((ulong)left + 40UL)) + (double)(*(float*)((ulong)left + 44UL)) * (double)(*(float*)((ulong)rRHS + 60UL)));
        *(float*)((ulong)result + 48UL) = (float)((double)(*(float*)((ulong)left + 52UL)) * (double)(*(float*)((ulong)rRHS + 16UL)) + (double)(*(float*)((ulong)left + 48UL)) * (double)(*(float*)rRHS) + (double)(*(float*)((ulong)rRHS + 32UL)) * (double)(*(float*)((ulong)left + 56UL)) + (double)(*(float*)((ulong)rRHS + 48UL)) * (double)(*(float*)((ulong)left + 60UL)));
        *(float*)((ulong)result + 52UL) = (float)((double)(*(float*)((ulong)left + 48UL)) * (double)(*(float*)((ulong)rRHS + 4UL)) + (double)(*(float*)((ulong)rRHS + 20UL)) * (double)(*(float*)((ulong)left + 52UL)) + (double)(*(float*)((ulong)rRHS + 36UL)) * (double)(*(float*)((ulong)left + 56UL)) + (double)(*(float*)((ulong)left + 60UL)) * (double)(*(float*)((ulong)rRHS + 52UL)));
        *(float*)((ulong)result + 56UL) = (float)((double)(*(float*)((ulong)left + 52UL)) * (double)(*(float*)((ulong)rRHS + 24UL)) + (double)(*(float*)((ulong)left + 48UL)) * (double)(*(float*)((ulong)rRHS + 8UL)) + (double)(*(float*)((ulong)left + 56UL)) * (double)(*(float*)((ulong)rRHS + 40UL)) + (double)(*(float*)((ulong)rRHS + 56UL)) * (double)(*(float*)((ulong)left + 60UL)));
        *(float*)((ulong)result + 60UL) = (float)((double)(*(float*)((ulong)left + 48UL)) * (double)(*(float*)((ulong)rRHS + 12UL)) + (double)(*(float*)((ulong)rRHS + 28UL)) * (double)(*(float*)((ulong)left + 52UL)) + (double)(*(float*)((ulong)rRHS + 44UL)) * (double)(*(float*)((ulong)left + 56UL)) + (double)(*(float*)((ulong)left + 60UL)) * (double)(*(float*)((ulong)rRHS + 60UL)));
        return result;
    }

    /// <summary>
    /// Multiplies row 0 by x, row 1 by y and row 2 by z, touching only columns 0 to 2. Row 3
    /// (translation) and column 3 stay unchanged. This matches multiplying a diagonal scale matrix
    /// on the left. For example, x = 2 turns an identity row 0 of (1, 0, 0) into (2, 0, 0).
    /// </summary>
    internal static unsafe void Scale(CMatrix4x4* matrix, float x, float y, float z)
    {
        *(float*)matrix = (float)((double)(*(float*)matrix) * (double)x);
        *(float*)((ulong)matrix + 4UL) = (float)((double)(*(float*)((ulong)matrix + 4UL)) * (double)x);
        *(float*)((ulong)matrix + 8UL) = (float)((double)x * (double)(*(float*)((ulong)matrix + 8UL)));
        *(float*)((ulong)matrix + 16UL) = (float)((double)(*(float*)((ulong)matrix + 16UL)) * (double)y);
        *(float*)((ulong)matrix + 20UL) = (float)((double)(*(float*)((ulong)matrix + 20UL)) * (double)y);
        *(float*)((ulong)matrix + 24UL) = (float)((double)(*(float*)((ulong)matrix + 24UL)) * (double)y);
        *(float*)((ulong)matrix + 32UL) = (float)((double)(*(float*)((ulong)matrix + 32UL)) * (double)z);
        *(float*)((ulong)matrix + 36UL) = (float)((double)z * (double)(*(float*)((ulong)matrix + 36UL)));
        *(float*)((ulong)matrix + 40UL) = (float)((double)(*(float*)((ulong)matrix + 40UL)) * (double)z);
    }

    /// <summary>
    /// Length of the first three elements of row 0. For a matrix scaled by Scale, this recovers the
    /// x factor: identity scaled by x = 2 gives 2. The sum of squares is rounded to float before
    /// the square root.
    /// </summary>
    internal static unsafe float GetRow0Length(CMatrix4x4* matrix)
    {
        double y = (double)(*(float*)((ulong)matrix + 4UL));
        double x = (double)(*(float*)matrix);
        double z = (double)(*(float*)((ulong)matrix + 8UL));
        return (float)Math.Sqrt((double)((float)(x * x + y * y + z * z)));
    }

    /// <summary>
    /// Same calculation for row 1 (bytes 16, 20 and 24), which gives the y factor.
    /// </summary>
    internal static unsafe float GetRow1Length(CMatrix4x4* matrix)
    {
        double y = (double)(*(float*)((ulong)matrix + 20UL));
        double x = (double)(*(float*)((ulong)matrix + 16UL));
        double z = (double)(*(float*)((ulong)matrix + 24UL));
        return (float)Math.Sqrt((double)((float)(x * x + y * y + z * z)));
    }

    /// <summary>
    /// Same calculation for row 2 (bytes 32, 36 and 40), which gives the z factor.
    /// </summary>
    internal static unsafe float GetRow2Length(CMatrix4x4* matrix)
    {
        double y = (double)(*(float*)((ulong)matrix + 36UL));
        double x = (double)(*(float*)((ulong)matrix + 32UL));
        double z = (double)(*(float*)((ulong)matrix + 40UL));
        return (float)Math.Sqrt((double)((float)(x * x + y * y + z * z)));
    }

    /// <summary>
    /// Copies three consecutive floats, so pVectorData must point at no fewer than three readable
    /// floats.
    /// </summary>
    internal static unsafe C3DVector* SetFromArray(C3DVector* vector, float* pVectorData)
    {
        *(float*)vector = *pVectorData;
        *(float*)((ulong)vector + 4UL) = *(float*)((ulong)pVectorData + 4UL);
        *(float*)((ulong)vector + 8UL) = *(float*)((ulong)pVectorData + 8UL);
        return vector;
    }

    /// <summary>
    /// Computes result = vector − rRHS component by component. Each component reads only its own
    /// index before writing, so result may be the same vector as either input.
    /// </summary>
    internal static unsafe C3DVector* SubtractVectors(C3DVector* vector, C3DVector* result, C3DVector* rRHS)
    {
        *(float*)result = (float)((double)(*(float*)vector) - (double)(*(float*)rRHS));
        *(float*)((ulong)result + 4UL) = (float)((double)(*(float*)((ulong)vector + 4UL)) - (double)(*(float*)((ulong)rRHS + 4UL)));
        *(float*)((ulong)result + 8UL) = (float)((double)(*(float*)((ulong)vector + 8UL)) - (double)(*(float*)((ulong)rRHS + 8UL)));
        return result;
    }

    /// <summary>
    /// Computes result = vector + (rVector2 − vector) × LerpFactor per component. The factor is not
    /// clamped, so values outside [0, 1] extrapolate. For example, (0,0,0) and (10,20,30) at 0.25
    /// give (2.5,5,7.5). As in SubtractVectors, result may alias either input.
    /// </summary>
    internal static unsafe C3DVector* LerpVectors(C3DVector* vector, C3DVector* result, C3DVector* rVector2, float LerpFactor)
    {
        *(float*)result = (float)(((double)(*(float*)rVector2) - (double)(*(float*)vector)) * (double)LerpFactor + (double)(*(float*)vector));
        *(float*)((ulong)result + 4UL) = (float)(((double)(*(float*)((ulong)rVector2 + 4UL)) - (double)(*(float*)((ulong)vector + 4UL))) * (double)LerpFactor + (double)(*(float*)((ulong)vector + 4UL)));
        *(float*)((ulong)result + 8UL) = (float)(((double)(*(float*)((ulong)rVector2 + 8UL)) - (double)(*(float*)((ulong)vector + 8UL))) * (double)LerpFactor + (double)(*(float*)((ulong)vector + 8UL)));
        return result;
    }

    /// <summary>
    /// Returns the pointer it receives and writes nothing to the quaternion.
    /// </summary>
    internal static unsafe CQuaternion* Identity(CQuaternion* quaternion)
    {
        return quaternion;
    }

    /// <summary>
    /// Stores the components in the x, y, z, w order that FromRotationMatrix, ToRotationMatrix and
    /// Normalize read.
    /// </summary>
    internal static unsafe CQuaternion* SetComponents(CQuaternion* quaternion, float x, float y, float z, float w)
    {
        *(float*)quaternion = x;
        *(float*)((ulong)quaternion + 4UL) = y;
        *(float*)((ulong)quaternion + 8UL) = z;
        *(float*)((ulong)quaternion + 12UL) = w;
        return quaternion;
    }

    /// <summary>
    /// Reads only the upper-left 3×3 of the matrix, so translation is ignored. Each component's
    /// magnitude comes from a diagonal combination, half the square root of one plus or minus the
    /// diagonal elements. The signs of x, y and z come from comparing mirrored off-diagonal
    /// elements, and w is never negative. For example, an identity matrix gives a w term of 4, so w
    /// = 1, and x, y and z terms of 0, which gives (0, 0, 0, 1).
    /// </summary>
    internal static unsafe CQuaternion* FromRotationMatrix(CQuaternion* quaternion, CMatrix4x4* rMatrix)
    {
        double diagonalSum = (double)(*(float*)rMatrix) + (double)(*(float*)((ulong)rMatrix + 20UL));
        // wTerm = m22 + m00 + m11 + 1, reusing the partial sum so that zTerm can use it too.
        float wTerm = (float)((double)(*(float*)((ulong)rMatrix + 40UL)) + diagonalSum + 1.0);
        float wClamped;
        // Rounding can push a term slightly below zero for a valid rotation. Clamping to 0 keeps
        // Math.Sqrt from returning NaN.
        if (0.0 > wTerm)
        {
            wClamped = 0f;
        }
        else
        {
            wClamped = wTerm;
        }
        *(float*)((ulong)quaternion + 12UL) = (float)Math.Sqrt((double)wClamped) * 0.5f;
        // xTerm = m00 − m11 − m22 + 1.
        float xTerm = (float)((double)(*(float*)rMatrix) - (double)(*(float*)((ulong)rMatrix + 20UL)) - (double)(*(float*)((ulong)rMatrix + 40UL)) + 1.0);
        float xClamped;
        if (0.0 > xTerm)
        {
            xClamped = 0f;
        }
        else
        {
            xClamped = xTerm;
        }
        int xNegative;
        // x is made negative when m21 (byte 36) exceeds m12 (byte 24). When the two are equal, x
        // stays positive.
        if ((double)(*(float*)((ulong)rMatrix + 36UL)) > (double)(*(float*)((ulong)rMatrix + 24UL)))
        {
            xNegative = 1;
        }
        else
        {
            xNegative = 0;
        }
        *(float*)quaternion = (float)((double)((float)Math.Sqrt((double)xClamped)) * 0.5 * (1.0 - (double)((float)xNegative) * 2.0));
        // yTerm = m11 − m00 − m22 + 1.
        float yTerm = (float)((double)(*(float*)((ulong)rMatrix + 20UL)) - (double)(*(float*)rMatrix) - (double)(*(float*)((ulong)rMatrix + 40UL)) + 1.0);
        float yClamped;
        if (0.0 > yTerm)
        {
            yClamped = 0f;
        }
        else
        {
            yClamped = yTerm;
        }
        int yNegative;
        // y is made negative when m02 (byte 8) exceeds m20 (byte 32).
        if ((double)(*(float*)((ulong)rMatrix + 8UL)) > (double)(*(float*)((ulong)rMatrix + 32UL)))
        {
            yNegative = 1;
        }
        else
        {
            yNegative = 0;
        }
        *(float*)((ulong)quaternion + 4UL) = (float)((double)((float)Math.Sqrt((double)yClamped)) * 0.5 * (1.0 - (double)((float)yNegative) * 2.0));
        // zTerm = m22 − (m00 + m11) + 1.
        float zTerm = (float)((double)(*(float*)((ulong)rMatrix + 40UL)) - diagonalSum + 1.0);
        float zClamped;
        if (0.0 > zTerm)
        {
            zClamped = 0f;
        }
        else
        {
            zClamped = zTerm;
        }
        int zNegative;
        // z is made negative when m10 (byte 16) exceeds m01 (byte 4). This matches
        // ToRotationMatrix, where m10 − m01 = −4zw, which is positive only when z < 0 given w ≥ 0.
        if ((double)(*(float*)((ulong)rMatrix + 16UL)) > (double)(*(float*)((ulong)rMatrix + 4UL)))
        {
            zNegative = 1;
        }
        else
        {
            zNegative = 0;
        }
        *(float*)((ulong)quaternion + 8UL) = (float)((double)((float)Math.Sqrt((double)zClamped)) * 0.5 * (1.0 - (double)((float)zNegative) * 2.0));
        // Rescales to unit length to absorb the clamping and rounding in the four separately
        // computed magnitudes.
        Normalize(quaternion);
        return quaternion;
    }

    /// <summary>
    /// Builds the 3×3 rotation from pairwise products, each rounded to float, and sets translation
    /// to zero and byte 60 to 1. The 3×3 is a pure rotation only for a unit quaternion. For
    /// example, (0, 0, 0, 1) gives identity, and z = w = √½ gives m00 = 0, m01 = 1, m10 = −1 and
    /// m11 = 0.
    /// </summary>
    internal static unsafe CMatrix4x4* ToRotationMatrix(CQuaternion* quaternion, CMatrix4x4* result)
    {
        double x = (double)(*(float*)quaternion);
        double xx = (double)((float)(x * x));
        double xy = (float)((double)(*(float*)((ulong)quaternion + 4UL)) * (double)(*(float*)quaternion));
        double xz = (float)((double)(*(float*)((ulong)quaternion + 8UL)) * (double)(*(float*)quaternion));
        double xw = (float)((double)(*(float*)((ulong)quaternion + 12UL)) * (double)(*(float*)quaternion));
        double y = (double)(*(float*)((ulong)quaternion + 4UL));
        double yy = (double)((float)(y * y));
        double yz = (float)((double)(*(float*)((ulong)quaternion + 8UL)) * (double)(*(float*)((ulong)quaternion + 4UL)));
        double yw = (float)((double)(*(float*)((ulong)quaternion + 12UL)) * (double)(*(float*)((ulong)quaternion + 4UL)));
        double z = (double)(*(float*)((ulong)quaternion + 8UL));
        double zz = (double)((float)(z * z));
        double zw = (float)((double)(*(float*)((ulong)quaternion + 8UL)) * (double)(*(float*)((ulong)quaternion + 12UL)));
        *(float*)result = (float)(1.0 - (zz + yy) * 2.0);
        *(float*)((ulong)result + 4UL) = (float)((zw + xy) * 2.0);
        *(float*)((ulong)result + 8UL) = (float)((xz - yw) * 2.0);
        *(float*)((ulong)result + 12UL) = 0f;
        *(float*)((ulong)result + 16UL) = (float)((xy - zw) * 2.0);
        *(float*)((ulong)result + 20UL) = (float)(1.0 - (zz + xx) * 2.0);
        *(float*)((ulong)result + 24UL) = (float)((yz + xw) * 2.0);
        *(float*)((ulong)result + 28UL) = 0f;
        *(float*)((ulong)result + 32UL) = (float)((yw + xz) * 2.0);
        *(float*)((ulong)result + 36UL) = (float)((yz - xw) * 2.0);
        *(float*)((ulong)result + 40UL) = (float)(1.0 - (yy + xx) * 2.0);
        *(float*)((ulong)result + 44UL) = 0f;
        *(float*)((ulong)result + 48UL) = 0f;
        *(float*)((ulong)result + 52UL) = 0f;
        *(float*)((ulong)result + 56UL) = 0f;
        *(float*)((ulong)result + 60UL) = 1f;
        return result;
    }

    /// <summary>
    /// Divides all four components by the length. A zero quaternion is left unchanged rather than
    /// turned into NaN. For example, (0, 0, 3, 4) has length 5 and becomes (0, 0, 0.6, 0.8).
    /// </summary>
    internal static unsafe void Normalize(CQuaternion* quaternion)
    {
        double y = (double)(*(float*)((ulong)quaternion + 4UL));
        double x = (double)(*(float*)quaternion);
        double z = (double)(*(float*)((ulong)quaternion + 8UL));
        double w = (double)(*(float*)((ulong)quaternion + 12UL));
        // norm first holds the squared length and is then replaced by its reciprocal square root.
        float norm = (float)(x * x + y * y + z * z + w * w);
        if (norm != 0f)
        {
            norm = (float)(1.0 / (float)Math.Sqrt((double)norm));
            *(float*)quaternion = (float)((double)(*(float*)quaternion) * (double)norm);
            *(float*)((ulong)quaternion + 4UL) = (float)((double)norm * (double)(*(float*)((ulong)quaternion + 4UL)));
            *(float*)((ulong)quaternion + 8UL) = (float)((double)norm * (double)(*(float*)((ulong)quaternion + 8UL)));
            *(float*)((ulong)quaternion + 12UL) = (float)((double)(*(float*)((ulong)quaternion + 12UL)) * (double)norm);
        }
    }

    /// <summary>
    /// Returns the key pointer unchanged. The rotation and scaling variants below do the same.
    /// </summary>
    internal static unsafe STranslationKey* AsTranslationKey(STranslationKey* key)
    {
        return key;
    }

    internal static unsafe SRotationKey* AsRotationKey(SRotationKey* key)
    {
        return key;
    }

    internal static unsafe SScalingKey* AsScalingKey(SScalingKey* key)
    {
        return key;
    }

    /// <summary>
    /// Checks seven pointer slots in this order: bytes 184, 192, 200, 4, 20, 160 and 164. Each
    /// non-zero slot is passed to ReleaseBuffer and then zeroed, so a repeated call frees nothing
    /// twice.
    /// </summary>
    internal static unsafe void ReleaseBoneResources(CBone* bone)
    {
        uint buffer2;
        uint buffer3;
        uint buffer4;
        uint buffer5;
        uint buffer6;
        uint buffer7;
        uint buffer1 = (uint)(*(int*)((ulong)bone + 184UL));
        if (buffer1 != 0u)
        {
            ReleaseBuffer((void*)buffer1);
            *(int*)((ulong)bone + 184UL) = 0;
        }
        buffer2 = (uint)(*(int*)((ulong)bone + 192UL));
        if (buffer2 != 0u)
        {
            ReleaseBuffer((void*)buffer2);
            *(int*)((ulong)bone + 192UL) = 0;
        }
        buffer3 = (uint)(*(int*)((ulong)bone + 200UL));
        if (buffer3 != 0u)
        {
            ReleaseBuffer((void*)buffer3);
            *(int*)((ulong)bone + 200UL) = 0;
        }
        buffer4 = (uint)(*(int*)((ulong)bone + 4UL));
        if (buffer4 != 0u)
        {
            ReleaseBuffer((void*)buffer4);
            *(int*)((ulong)bone + 4UL) = 0;
        }
        buffer5 = (uint)(*(int*)((ulong)bone + 20UL));
        if (buffer5 != 0u)
        {
            ReleaseBuffer((void*)buffer5);
            *(int*)((ulong)bone + 20UL) = 0;
        }
        buffer6 = (uint)(*(int*)((ulong)bone + 160UL));
        if (buffer6 != 0u)
        {
            ReleaseBuffer((void*)buffer6);
            *(int*)((ulong)bone + 160UL) = 0;
        }
        buffer7 = (uint)(*(int*)((ulong)bone + 164UL));
        if (buffer7 != 0u)
        {
            ReleaseBuffer((void*)buffer7);
            *(int*)((ulong)bone + 164UL) = 0;
        }
    }

    /// <summary>
    /// Clears three 16-bit fields (bytes 168, 170 and 172) and one byte (byte 180) on each bone of
    /// a tree. The tree is stored as 208-byte records addressed by index from a base pointer held
    /// at byte 8 of the current bone. The index at byte 12 is handled by recursion and the index at
    /// byte 14 by looping, so stack depth grows only with the byte-12 chain. The value 65535 means
    /// no link. The links must not form a cycle, or the walk never ends.
    /// </summary>
    internal static unsafe void ResetBones(CBone* bone)
    {
        for (;;)
        {
            *(short*)((ulong)bone + 170UL) = 0;
            *(short*)((ulong)bone + 172UL) = 0;
            *(short*)((ulong)bone + 168UL) = 0;
            *(sbyte*)((ulong)bone + 180UL) = 0;
            ushort childIndex = *(ushort*)((ulong)bone + 12UL);
            if (childIndex != 65535)
            {
                // The record address is index × 208 plus the base, truncated to 32 bits. For
                // example, index 3 lies 624 bytes past the base.
                ResetBones((CBone*)(ulong)(uint)(childIndex * 208 + *(int*)((ulong)bone + 8UL)));
            }
            ushort siblingIndex = *(ushort*)((ulong)bone + 14UL);
            if (siblingIndex == 65535)
            {
                break;
            }
            bone = (CBone*)(ulong)(uint)(siblingIndex * 208 + *(int*)((ulong)bone + 8UL));
        }
    }

    /// <summary>
    /// Frees the key array through ReleaseBuffer and zeroes the caller's 32-bit slot. A slot that
    /// is already zero is left alone. The three functions below follow the same pattern.
    /// </summary>
    internal static unsafe void ReleaseTranslationKeys(STranslationKey** rpArray)
    {
        uint address = (uint)(*(int*)rpArray);
        if (address != 0u)
        {
            ReleaseBuffer((void*)address);
            *(int*)rpArray = 0;
        }
    }

    /// <summary>
    /// Same free-and-zero pattern for a rotation key array.
    /// </summary>
    internal static unsafe void ReleaseRotationKeys(SRotationKey** rpArray)
    {
        uint address = (uint)(*(int*)rpArray);
        if (address != 0u)
        {
            ReleaseBuffer((void*)address);
            *(int*)rpArray = 0;
        }
    }

    /// <summary>
    /// Same free-and-zero pattern for a scaling key array.
    /// </summary>
    internal static unsafe void ReleaseScalingKeys(SScalingKey** rpArray)
    {
        uint address = (uint)(*(int*)rpArray);
        if (address != 0u)
        {
            ReleaseBuffer((void*)address);
            *(int*)rpArray = 0;
        }
    }

    /// <summary>
    /// Same free-and-zero pattern for a matrix array.
    /// </summary>
    internal static unsafe void ReleaseMatrices(CMatrix4x4** rpArray)
    {
        uint address = (uint)(*(int*)rpArray);
        if (address != 0u)
        {
            ReleaseBuffer((void*)address);
            *(int*)rpArray = 0;
        }
    }

    /// <summary>
    /// Forwards to PowInt, so the exponent is always an integer.
    /// </summary>
    internal static float pow(float _X, int _Y)
    {
        return PowInt(_X, _Y);
    }

    /// <summary>
    /// Writes a full rotation matrix with translation zeroed and byte 60 set to 1. Angles are in
    /// radians. For a point transformed by the matrix, roll is applied about z first, then pitch
    /// about x, then yaw about y. All zero angles give identity. A pitch of π/2 alone sets m12 = 1
    /// and m21 = −1.
    /// </summary>
    internal static unsafe void SetRotationYawPitchRoll(CMatrix4x4* matrix, float Yaw, float Pitch, float Roll)
    {
        // Each sine and cosine is computed once and rounded to float.
        float sinPitch = (float)Math.Sin((double)Pitch);
        float sinYaw = (float)Math.Sin((double)Yaw);
        float sinRoll = (float)Math.Sin((double)Roll);
        float cosPitch = (float)Math.Cos((double)Pitch);
        float cosYaw = (float)Math.Cos((double)Yaw);
        float cosRoll = (float)Math.Cos((double)Roll);
        // This product is shared by m00 and m02.
        double sinRollSinPitch = (double)sinRoll * (double)sinPitch;
        *(float*)matrix = (float)((double)cosRoll * (double)cosYaw + (double)sinYaw * sinRollSinPitch);
        *(float*)((ulong)matrix + 4UL) = (float)((double)cosPitch * (double)sinRoll);
        *(float*)((ulong)matrix + 8UL) = (float)((double)cosYaw * sinRollSinPitch - (double)cosRoll * (double)sinYaw);
        // This product is shared by m10 and m12.
        double cosRollSinPitch = (double)cosRoll * (double)sinPitch;
        *(float*)((ulong)matrix + 16UL) = (float)((double)sinYaw * cosRollSinPitch - (double)cosYaw * (double)sinRoll);
        *(float*)((ulong)matrix + 20UL) = (float)((double)cosRoll * (double)cosPitch);
        *(float*)((ulong)matrix + 24UL) = (float)((double)sinRoll * (double)sinYaw + (double)cosYaw * cosRollSinPitch);
        *(float*)((ulong)matrix + 32UL) = (float)((double)cosPitch * (double)sinYaw);
        *(float*)((ulong)matrix + 36UL) = -sinPitch;
        *(float*)((ulong)matrix + 40UL) = (float)((double)cosYaw * (double)cosPitch);
        *(float*)((ulong)matrix + 56UL) = 0f;
        *(float*)((ulong)matrix + 52UL) = 0f;
        *(float*)((ulong)matrix + 48UL) = 0f;
        *(float*)((ulong)matrix + 44UL) = 0f;
        *(float*)((ulong)matrix + 28UL) = 0f;
        *(float*)((ulong)matrix + 12UL) = 0f;
        *(float*)((ulong)matrix + 60UL) = 1f;
    }

    /// <summary>
    /// Every element is written, with eleven zeros, byte 60 set to 1, and four computed terms. An x
    /// range of width Width centred on zero maps to [−1, 1], and likewise y for Height. For
    /// example, Width 800 gives an x scale of 0.0025. Zero Width or Height makes the scale
    /// infinite.
    /// </summary>
    internal static unsafe void SetOrthographic(CMatrix4x4* matrix, float Width, float Height, float NearClippingPlane, float FarClippingPlane)
    {
        *(float*)((ulong)matrix + 52UL) = 0f;
        *(float*)((ulong)matrix + 48UL) = 0f;
        *(float*)((ulong)matrix + 44UL) = 0f;
        *(float*)((ulong)matrix + 36UL) = 0f;
        *(float*)((ulong)matrix + 32UL) = 0f;
        *(float*)((ulong)matrix + 28UL) = 0f;
        *(float*)((ulong)matrix + 24UL) = 0f;
        *(float*)((ulong)matrix + 16UL) = 0f;
        *(float*)((ulong)matrix + 12UL) = 0f;
        *(float*)((ulong)matrix + 8UL) = 0f;
        *(float*)((ulong)matrix + 4UL) = 0f;
        *(float*)((ulong)matrix + 60UL) = 1f;
        *(float*)matrix = (float)(2.0 / (double)Width);
        *(float*)((ulong)matrix + 20UL) = (float)(2.0 / (double)Height);
        // Depth maps linearly so that the near plane lands on 0 and the far plane on 1. For
        // example, near 1 and far 11 give a scale of 0.1 and an offset of −0.1. Equal planes make
        // the scale infinite.
        float depthScale = (float)(1.0 / ((double)FarClippingPlane - (double)NearClippingPlane));
        *(float*)((ulong)matrix + 40UL) = depthScale;
        *(float*)((ulong)matrix + 56UL) = (float)((double)(-NearClippingPlane) * (double)depthScale);
    }

    /// <summary>
    /// Rows are 16 bytes apart, so iLine 2 points at byte 32. There is no range check, so only
    /// values from 0 to 3 stay inside the matrix.
    /// </summary>
    internal static unsafe float* GetRowPointer(CMatrix4x4* matrix, ushort iLine)
    {
        return (float*)((ulong)(iLine * 16) + (ulong)matrix);
    }

    /// <summary>
    /// Returns the plane pointer unchanged.
    /// </summary>
    internal static unsafe CPlane* AsPlane(CPlane* plane)
    {
        return plane;
    }

    /// <summary>
    /// Adds rRHS into vector in place and returns vector. This differs from SubtractVectors, which
    /// writes to a separate result.
    /// </summary>
    internal static unsafe C3DVector* AddVectors(C3DVector* vector, C3DVector* rRHS)
    {
        *(float*)vector = (float)((double)(*(float*)rRHS) + (double)(*(float*)vector));
        *(float*)((ulong)vector + 4UL) = (float)((double)(*(float*)((ulong)rRHS + 4UL)) + (double)(*(float*)((ulong)vector + 4UL)));
        *(float*)((ulong)vector + 8UL) = (float)((double)(*(float*)((ulong)rRHS + 8UL)) + (double)(*(float*)((ulong)vector + 8UL)));
        return vector;
    }

    /// <summary>
    /// Sums the three products in double and rounds to float once. For example, (1,2,3)·(4,5,6) =
    /// 32.
    /// </summary>
    internal static unsafe float DotProduct(C3DVector* vector, C3DVector* rRHS)
    {
        return (float)((double)(*(float*)((ulong)rRHS + 4UL)) * (double)(*(float*)((ulong)vector + 4UL)) + (double)(*(float*)rRHS) * (double)(*(float*)vector) + (double)(*(float*)((ulong)rRHS + 8UL)) * (double)(*(float*)((ulong)vector + 8UL)));
    }

    /// <summary>
    /// Skips the square root so that callers can compare against squared thresholds. For example,
    /// (3, 4, 0) gives 25.
    /// </summary>
    internal static unsafe float GetLengthSquared(C3DVector* vector)
    {
        double y = (double)(*(float*)((ulong)vector + 4UL));
        double x = (double)(*(float*)vector);
        double z = (double)(*(float*)((ulong)vector + 8UL));
        return (float)(x * x + y * y + z * z);
    }

    /// <summary>
    /// Each difference is rounded to float before being squared in double. For example, (1,1,1) and
    /// (4,5,1) give 9 + 16 + 0 = 25.
    /// </summary>
    internal static unsafe float GetDistanceSquared(C3DVector* vector, C3DVector* rRHS)
    {
        float dx = (float)((double)(*(float*)vector) - (double)(*(float*)rRHS));
        float dy = (float)((double)(*(float*)((ulong)vector + 4UL)) - (double)(*(float*)((ulong)rRHS + 4UL)));
        float dz = (float)((double)(*(float*)((ulong)vector + 8UL)) - (double)(*(float*)((ulong)rRHS + 8UL)));
        double y = (double)dy;
        double x = (double)dx;
        double z = (double)dz;
        return (float)(x * x + y * y + z * z);
    }

    /// <summary>
    /// Stores the four coefficients as given at bytes 0 to 12, without normalising (a, b, c).
    /// </summary>
    internal static unsafe CPlane* SetPlane(CPlane* plane, float a, float b, float c, float d)
    {
        *(float*)plane = a;
        *(float*)((ulong)plane + 4UL) = b;
        *(float*)((ulong)plane + 8UL) = c;
        *(float*)((ulong)plane + 12UL) = d;
        return plane;
    }
}
