/*
 * Small helpers that work on raw native structures by reading and writing fixed byte offsets:
 * plane, color and power math, texture and surface lookups, camera and light accessors, shader
 * constant packing, and vertex shader declaration building. Declarations are lists of 32-bit
 * tokens ending in -1, plus two flag bytes at offset 128. AreDeclarationsEqual compares them the
 * same way, so FindVertexShaderIndex can match a newly built declaration against those held in the
 * global tables. Those global tables sit back to back: 783 vertex shader name pointers, then 410
 * pixel shader name pointers, then vertex declaration pointers. The release and destroy helpers
 * zero the caller's pointer after freeing it, so a repeated call does nothing.
 */
using System;


internal partial class Module1 {
	/// <summary>
	/// Returns a*x + b*y + c*z + d, summed in double. With a normalized plane this is the signed
	/// distance of the point from the plane; plane (0,0,1,-2) and point (5,5,3) give 1.
	/// </summary>
	internal static unsafe float DotPlaneVector(CPlane* plane, C3DVector* rRHS) {
		float* p = (float*)plane;
		float* v = (float*)rRHS;
		return (float)((double)v[1] * p[1] + (double)v[0] * p[0] + (double)v[2] * p[2] + p[3]);
	}

	/// <summary>
	/// Scales all four plane values by the reciprocal of the normal's length, so the normal becomes
	/// unit length and d still describes the same plane. For (0,3,4,10) the length is 5 and the
	/// result is (0,0.6,0.8,2).
	/// </summary>
	internal static unsafe void NormalizePlane(CPlane* plane) {
		float* p = (float*)plane;
		double y = p[1];
		double x = p[0];
		double z = p[2];
		float _Length = (float) Math.Sqrt((double)(float)(x * x + y * y + z * z));
		// A zero-length normal leaves the plane untouched instead of dividing by zero.
		if (_Length > 0f) {
			_Length = (float) (1.0 / _Length);
			p[0] = (float) ((double) p[0] * _Length);
			p[1] = (float) ((double) _Length * p[1]);
			p[2] = (float) ((double) p[2] * _Length);
			p[3] = (float) ((double) p[3] * _Length);
		}
	}

	/// <summary>
	/// Multiplies the plane as a row vector by the matrix: output j sums m[i*4+j]*source[i] over i.
	/// result must not overlap plane, because later components still read source after target[0] is
	/// written.
	/// </summary>
	internal static unsafe CPlane* TransformPlane(CPlane* plane, CPlane* result, CMatrix4x4* rRHS) {
		float* source = (float*)plane;
		float* target = (float*)result;
		float* m = (float*)rRHS;
		target[0] = (float) ((double)m[4] * source[1] + (double)m[0] * source[0] + (double)m[8] * source[2] + (double)m[12] * source[3]);
		target[1] = (float) ((double)m[1] * source[0] + (double)m[5] * source[1] + (double)m[9] * source[2] + (double)m[13] * source[3]);
		target[2] = (float) ((double)m[2] * source[0] + (double)m[6] * source[1] + (double)m[10] * source[2] + (double)m[14] * source[3]);
		target[3] = (float) ((double)m[3] * source[0] + (double)m[7] * source[1] + (double)m[11] * source[2] + (double)m[15] * source[3]);
		return result;
	}
	/// <summary>
	/// Texture pointers are kept as 32-bit ints in a 2001-entry table at offset 8. An index of 2001
	/// or more, or an empty entry, yields null.
	/// </summary>
	internal static unsafe IDirect3DBaseTexture8* GetBaseTexture(CTextureManager* textureManager, uint Index) {
		if (Index < 2001) {
			uint texture = (uint)((int*)((byte*)textureManager + 8))[Index];
			if (texture != 0) return GetDeviceTexture(texture);
		}
		return null;
	}
	/// <summary>
	/// Indices above 2000 are clamped to the last entry, 2000, so they read that entry instead of
	/// running past the table. An empty entry comes back as null.
	/// </summary>
	internal static unsafe CTexture* GetTexture(CTextureManager* textureManager, ushort iTexture) {
		int index;
		if (2000 < iTexture) {
			index = 2000;
		} else {
			index = iTexture;
		}
		return (CTexture*)((int*)((byte*)textureManager + 8))[index];
	}
	/// <summary>
	/// Goes through two tables. The first holds a ushort slot per texture at 8012, which is 8 +
	/// 2001*4, right after the pointer table. The second holds 8-byte records from 12016, whose
	/// first 32 bits are the surface pointer.
	/// </summary>
	internal static unsafe IDirect3DSurface8* GetSurface(CTextureManager* textureManager, ushort iTexture) {
		if (iTexture < 2001) {
			ushort slot = ((ushort*)((byte*)textureManager + 8012))[iTexture];
			return (IDirect3DSurface8*)(*(int*)((byte*)textureManager + 12016 + slot * 8));
		}
		return null;
	}
	/// <summary>
	/// True when iRoom equals either of the two room ids stored as the portal's first two ushorts.
	/// </summary>
	internal static unsafe bool PortalConnectsRoom(CPortal* portal, ushort iRoom) {
		ushort* rooms = (ushort*)portal;
		return (iRoom == rooms[0] || iRoom == rooms[1]);
	}

	/// <summary>
	/// Clears the leading short, the three floats at offsets 4 to 12 and the byte at 16, then
	/// returns the same pointer for chaining.
	/// </summary>
	internal static unsafe CSceneNode* ResetSceneNode(CSceneNode* sceneNode) {
		byte* node = (byte*)sceneNode;
		*(short*)node = 0;
		*(float*)(node + 4) = 0f;
		*(float*)(node + 8) = 0f;
		*(float*)(node + 12) = 0f;
		*(sbyte*)(node + 16) = 0;
		return sceneNode;
	}
	internal static unsafe void SetCameraTransform(CCamera* camera, CMatrix4x4* rTransformation) {
		byte* cameraData = (byte*)camera;
		float* matrix = (float*)rTransformation;
		float* actualPosition = (float*)(cameraData + 4480);
		float x = matrix[12];
		*(float*)(cameraData + 4452) = x;
		actualPosition[0] = x;
		float y = matrix[13];
		*(float*)(cameraData + 4456) = y;
		actualPosition[1] = y;
		float z = matrix[14];
		*(float*)(cameraData + 4460) = z;
		actualPosition[2] = z;
		// The copy at 4028 has its elements 12 to 14 at 4076, 4080 and 4084 (4028 + 12*4 = 4076).
		// The next three stores therefore strip its translation. The clone must come first or it
		// would overwrite those zeros.
		CloneMatrix4x4((CMatrix4x4*)(cameraData + 4028), rTransformation);
		*(float*)(cameraData + 4084) = 0f;
		*(float*)(cameraData + 4080) = 0f;
		*(float*)(cameraData + 4076) = 0f;
		// The inverse sits right after the 64-byte copy. It is built from the caller's full
		// matrix, not the zeroed copy, so it still undoes the translation.
		CMatrix4x4* inverse = (CMatrix4x4*)(cameraData + 4092);
		CloneMatrix4x4(inverse, rTransformation);
		InvertMatrix(inverse);
		// Must run after the position writes, since it reads the position just stored at 4480,
		// along with the int at offset 20.
		UpdateSceneNodeRoom((CSceneNode*)camera, (C3DVector*)actualPosition, *(int*)(cameraData + 20));
	}
	/// <summary>
	/// Only stores the flag, width and height; nothing here rebuilds a projection.
	/// </summary>
	internal static unsafe void SetOrthographic(CCamera* camera, bool ProjectionIsOrthgonal, float OrthoWidth, float OrthoHeight) {
		byte* cameraData = (byte*)camera;
		*(bool*)(cameraData + 4440) = ProjectionIsOrthgonal;
		*(float*)(cameraData + 4444) = OrthoWidth;
		*(float*)(cameraData + 4448) = OrthoHeight;
	}
	/// <summary>
	/// Raises _X to an integer power by repeated squaring, walking the exponent's bits from the
	/// lowest. For 3^5 (binary 101): the first bit gives Temp=3 and _X=9, the zero bit squares _X
	/// to 81, and the last bit gives Temp=243.
	/// </summary>
	internal static float PowInt(float _X, int _Y) {
		uint exponent;
		if (_Y >= 0) {
			exponent = (uint) _Y;
		} else {
			// For int.MinValue the negation overflows back to int.MinValue, but the cast to uint
			// still gives 2147483648, the right magnitude.
			exponent = (uint) -_Y;
		}
		float Temp = 1f;
		float _Result;
		while (true) {
			if ((exponent & 1) != 0) {
				Temp = (float) ((double) Temp * _X);
			}
			exponent >>= 1;
			// Breaking before squaring skips a needless multiply. With _Y of 0 the loop exits at
			// once and the result is 1, even for _X of 0.
			if (exponent == 0) {
				break;
			}
			double square = _X;
			_X = (float) (square * square);
		}
		// Negative powers return the reciprocal, so 2^-3 gives 0.125. A zero base here divides by
		// zero and yields infinity.
		if (_Y < 0) {
			_Result = (float) (1.0 / Temp);
		} else {
			_Result = (float) Temp;
		}
		return _Result;
	}

	/// <summary>
	/// Rows are 16 bytes (four floats) apart and counted from zero, so iLine 3 returns the row
	/// holding elements 12 to 15.
	/// </summary>
	internal static unsafe float* GetMatrixRow(CMatrix4x4* matrix, ushort iLine) {
		return (float*)((byte*)matrix + iLine * 16);
	}
	/// <summary>
	/// Leaves the color untouched and just returns the pointer.
	/// </summary>
	internal static unsafe SColor128Bit* InitColor(SColor128Bit* color) {
		return color;
	}
	internal static unsafe SColor128Bit* InitColor(SColor128Bit* color, float r, float g, float b, float a) {
		float* target = (float*)color;
		target[0] = r;
		target[1] = g;
		target[2] = b;
		target[3] = a;
		return color;
	}
	/// <summary>
	/// Multiplies component by component into result. result may share memory with color, since
	/// each output reads only its own index.
	/// </summary>
	internal static unsafe SColor128Bit* MultiplyColor(SColor128Bit* color, SColor128Bit* result, _D3DCOLORVALUE* rRHS) {
		float* source = (float*)color;
		float* target = (float*)result;
		float* other = (float*)rRHS;
		target[0] = (float) ((double) other[0] * source[0]);
		target[1] = (float) ((double) other[1] * source[1]);
		target[2] = (float) ((double) other[2] * source[2]);
		target[3] = (float) ((double) other[3] * source[3]);
		return result;
	}

	/// <summary>
	/// Adds component by component, alpha included; the same aliasing rule as MultiplyColor
	/// applies.
	/// </summary>
	internal static unsafe SColor128Bit* AddColor(SColor128Bit* color, SColor128Bit* result, _D3DCOLORVALUE* rRHS) {
		float* source = (float*)color;
		float* target = (float*)result;
		float* other = (float*)rRHS;
		target[0] = (float) ((double) other[0] + source[0]);
		target[1] = (float) ((double) other[1] + source[1]);
		target[2] = (float) ((double) other[2] + source[2]);
		target[3] = (float) ((double) other[3] + source[3]);
		return result;
	}
	/// <summary>
	/// Reads entry iVertexShader of the name-pointer table at 33804 without a range check;
	/// FindVertexShaderIndex scans the same table.
	/// </summary>
	internal static unsafe sbyte* GetVertexShaderName(CGlobal* global, ushort iVertexShader) {
		return (sbyte*)((int*)((byte*)global + 33804))[iVertexShader];
	}
	/// <summary>
	/// Reads the pixel shader name table at 36936, the one FindPixelShaderIndex scans.
	/// </summary>
	internal static unsafe sbyte* GetPixelShaderName(CGlobal* global, ushort iPixelShader) {
		return (sbyte*)((int*)((byte*)global + 36936))[iPixelShader];
	}

	internal static unsafe uint GetFirstCounter(CGlobal* global) {
		return (uint)(*(int*)((byte*)global + 43560));
	}
	internal static unsafe uint GetSecondCounter(CGlobal* global) {
		return (uint)(*(int*)((byte*)global + 43564));
	}

	/// <summary>
	/// Scales red, green and blue by the byte at 132, so brightness runs in whole steps from 0 to
	/// 255; red 0.5 with brightness 2 gives 1.0. Alpha is always 1.
	/// </summary>
	internal static unsafe SColor128Bit* GetLightColor(CLightSource* lightSource, SColor128Bit* result) {
		byte* light = (byte*)lightSource;
		float* color = (float*)result;
		double _BrightnessFactor = (double)(*(light + 132));
		color[0] = (float) (*(float*)(light + 32) * _BrightnessFactor);
		color[1] = (float) (*(float*)(light + 36) * _BrightnessFactor);
		color[2] = (float) (*(float*)(light + 40) * _BrightnessFactor);
		color[3] = 1f;
		return result;
	}

	internal static unsafe C3DVector* GetLightDirection(CLightSource* lightSource, C3DVector* result) {
		float* source = (float*)((byte*)lightSource + 92);
		float* target = (float*)result;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		return result;
	}
	/// <summary>
	/// Copies three floats from offset 80; GetLightDirection reads the next three floats, 12 bytes
	/// later at 92.
	/// </summary>
	internal static unsafe C3DVector* GetLightPosition(CLightSource* lightSource, C3DVector* result) {
		float* source = (float*)((byte*)lightSource + 80);
		float* target = (float*)result;
		target[0] = source[0];
		target[1] = source[1];
		target[2] = source[2];
		return result;
	}
	internal static unsafe float GetLightRange(CLightSource* lightSource) {
		return *(float*)((byte*)lightSource + 104);
	}


	internal static unsafe SShaderConstant* SetShaderConstant(SShaderConstant* shaderConstant, float x, float y, float z, float w) {
		float* constant = (float*)shaderConstant;
		constant[0] = x;
		constant[1] = y;
		constant[2] = z;
		constant[3] = w;
		return shaderConstant;
	}
	/// <summary>
	/// Column is one-based. Column 1 gathers elements 0, 4, 8 and 12, the first float of each
	/// 16-byte row, so the constant receives one matrix column.
	/// </summary>
	internal static unsafe SShaderConstant* SetShaderConstantFromColumn(SShaderConstant* shaderConstant, CMatrix4x4* rMatrix, ushort Column) {
		float* constant = (float*)shaderConstant;
		float* values = (float*)rMatrix;
		constant[0] = values[Column - 1];
		constant[1] = values[Column + 3];
		constant[2] = values[Column + 7];
		constant[3] = values[Column + 11];
		return shaderConstant;
	}

	internal static unsafe SShaderConstant* AssignShaderConstant(SShaderConstant* shaderConstant, _D3DCOLORVALUE* rRHS) {
		float* constant = (float*)shaderConstant;
		float* source = (float*)rRHS;
		constant[0] = source[0];
		constant[1] = source[1];
		constant[2] = source[2];
		constant[3] = source[3];
		return shaderConstant;
	}
	internal static unsafe SShaderConstant* AssignShaderConstant(SShaderConstant* shaderConstant, SColor128Bit* rRHS) {
		float* constant = (float*)shaderConstant;
		float* source = (float*)rRHS;
		constant[0] = source[0];
		constant[1] = source[1];
		constant[2] = source[2];
		constant[3] = source[3];
		return shaderConstant;
	}
	/// <summary>
	/// Sets w to 1, so the vector acts as a point under a 4x4 transform.
	/// </summary>
	internal static unsafe SShaderConstant* AssignShaderConstant(SShaderConstant* shaderConstant, C3DVector* rRHS) {
		float* constant = (float*)shaderConstant;
		float* source = (float*)rRHS;
		constant[0] = source[0];
		constant[1] = source[1];
		constant[2] = source[2];
		constant[3] = 1f;
		return shaderConstant;
	}


	/// <summary>
	/// Releases through the other ReleaseBuffer overload, then zeroes the caller's pointer, so a
	/// second call finds zero and returns.
	/// </summary>
	internal static unsafe void ReleaseBuffer(uint** rpArray) {
		uint buffer = (uint)(*(int*)rpArray);
		if (buffer != 0) {
			ReleaseBuffer((void*)buffer);
			*(int*)rpArray = 0;
		}
	}

	internal static unsafe uint GetFileHandle(CU3DFile* file) {
		return (uint)(*(int*)((byte*)file + 12));
	}
	internal static unsafe bool IsFileLoaded(CU3DFile* file) {
		return *((byte*)file + 24) != 0;
	}
	/// <summary>
	/// Each register is 16 bytes (four floats), so register 5 starts at byte 80.
	/// </summary>
	internal static unsafe CQuaternion* GetConstantRegister(SVertexShaderConstants* constants, uint iConstantRegister) {
		return (CQuaternion*)((byte*)constants + (int)(iConstantRegister * 16));
	}

	/// <summary>
	/// Writes the fixed opening tokens, then one texture-coordinate token and the -1 terminator at
	/// positions set by Normal. With Normal true the list is five tokens ending at index 4. With
	/// Normal false, index 2 is replaced and -1 lands at index 3. Both flag bytes are cleared.
	/// </summary>
	internal static unsafe SVSDeclaration* BuildVSDeclaration(SVSDeclaration* declaration, bool Normal) {
		int* tokens = (int*)declaration;
		tokens[0] = 0x20000000;
		tokens[1] = 0x40020000;
		tokens[2] = 0x40020003;
		tokens[(Normal ? 1 : 0) + 2] = 0x40010007;
		tokens[(Normal ? 1 : 0) + 3] = -1;
		*((byte*)declaration + 128) = 0;
		*((byte*)declaration + 129) = 0;
		return declaration;
	}


	/// <summary>
	/// Each non-zero dimension adds a token with dimension - 1 in bits 16 and up, and low bits
	/// naming the coordinate set. Dimension 2 for set 0 gives (1 &lt;&lt; 16) | 0x40000007 =
	/// 0x40010007. Zero dimensions are skipped, so tokens stay packed with -1 right after the last
	/// one.
	/// </summary>
	internal static unsafe SVSDeclaration* BuildVSDeclaration(SVSDeclaration* declaration, bool Normal,
								ushort nDimensionTex0, ushort nDimensionTex1, ushort nDimensionTex2, ushort nDimensionTex3,
								ushort nDimensionTex4, ushort nDimensionTex5, ushort nDimensionTex6, ushort nDimensionTex7) {
		int* tokens = (int*)declaration;
		tokens[0] = 0x20000000;
		tokens[1] = 0x40020000;
		tokens[2] = 0x40020003;
		// With Normal false, writing starts at index 2 and replaces the token there.
		ushort index = (ushort)((Normal ? 1:0) + 2);
		if (nDimensionTex0 != 0) {
			tokens[index] = (nDimensionTex0 - 1) << 16 | 0x40000007;
			index++;
		}
		if (nDimensionTex1 != 0) {
			tokens[index] = (nDimensionTex1 - 1) << 16 | 0x40000008;
			index++;
		}
		if (nDimensionTex2 != 0) {
			tokens[index] = (nDimensionTex2 - 1) << 16 | 0x40000009;
			index++;
		}
		if (nDimensionTex3 != 0) {
			tokens[index] = (nDimensionTex3 - 1) << 16 | 0x4000000A;
			index++;
		}
		if (nDimensionTex4 != 0) {
			tokens[index] = (nDimensionTex4 - 1) << 16 | 0x4000000B;
			index++;
		}
		if (nDimensionTex5 != 0) {
			tokens[index] = (nDimensionTex5 - 1) << 16 | 0x4000000C;
			index++;
		}
		if (nDimensionTex6 != 0) {
			tokens[index] = (nDimensionTex6 - 1) << 16 | 0x4000000D;
			index++;
		}
		if (nDimensionTex7 != 0) {
			tokens[index] = (nDimensionTex7 - 1) << 16 | 0x4000000E;
			index++;
		}
		tokens[index] = -1;
		*((byte*)declaration + 128) = 0;
		*((byte*)declaration + 129) = 0;
		return declaration;
	}

	/// <summary>
	/// Same as the eight-argument overload, but reads the eight dimensions from pTexCoordDimension,
	/// which must hold at least eight entries.
	/// </summary>
	internal static unsafe SVSDeclaration* BuildVSDeclaration(SVSDeclaration* declaration, bool Normal, ushort* pTexCoordDimension) {
		int* tokens = (int*)declaration;
		tokens[0] = 0x20000000;
		tokens[1] = 0x40020000;
		tokens[2] = 0x40020003;
		ushort index = (ushort)((Normal ? 1 : 0) + 2);
		ushort dimension0 = pTexCoordDimension[0];
		if (dimension0 != 0) {
			tokens[index] = (dimension0 - 1) << 16 | 0x40000007;
			index++;
		}
		ushort dimension1 = pTexCoordDimension[1];
		if (dimension1 != 0) {
			tokens[index] = (dimension1 - 1) << 16 | 0x40000008;
			index++;
		}
		ushort dimension2 = pTexCoordDimension[2];
		if (dimension2 != 0) {
			tokens[index] = (dimension2 - 1) << 16 | 0x40000009;
			index++;
		}
		ushort dimension3 = pTexCoordDimension[3];
		if (dimension3 != 0) {
			tokens[index] = (dimension3 - 1) << 16 | 0x4000000A;
			index++;
		}
		ushort dimension4 = pTexCoordDimension[4];
		if (dimension4 != 0) {
			tokens[index] = (dimension4 - 1) << 16 | 0x4000000B;
			index++;
		}
		ushort dimension5 = pTexCoordDimension[5];
		if (dimension5 != 0) {
			tokens[index] = (dimension5 - 1) << 16 | 0x4000000C;
			index++;
		}
		ushort dimension6 = pTexCoordDimension[6];
		if (dimension6 != 0) {
			tokens[index] = (dimension6 - 1) << 16 | 0x4000000D;
			index++;
		}
		ushort dimension7 = pTexCoordDimension[7];
		if (dimension7 != 0) {
			tokens[index] = (dimension7 - 1) << 16 | 0x4000000E;
			index++;
		}
		tokens[index] = -1;
		*((byte*)declaration + 128) = 0;
		*((byte*)declaration + 129) = 0;
		return declaration;
	}

	/// <summary>
	/// When nSkinWeight is non-zero, two weight tokens go in at indices 2 and 3 and the next fixed
	/// token moves to index 4. Texture-coordinate tokens then start after that token when Normal is
	/// true, or over it when Normal is false.
	/// </summary>
	internal static unsafe SVSDeclaration* BuildVSDeclaration(SVSDeclaration* declaration, bool Normal, ushort nSkinWeight, bool UseSoftwareVPForWeights, ushort* pTexCoordDimension) {
		int* tokens = (int*)declaration;
		tokens[0] = 0x20000000;
		tokens[1] = 0x40020000;
		int skinned;
		if (nSkinWeight != 0) {
			// nSkinWeight 3 gives (2 << 16) | 0x40000001 = 0x40020001.
			tokens[2] = (nSkinWeight - 1) << 16 | 0x40000001;
			tokens[3] = 0x40050002;
			skinned = 1;
		} else {
			skinned = 0;
		}
		tokens[skinned * 2 + 2] = 0x40020003;
		ushort index = (ushort) (((nSkinWeight != 0) ? 1 : 0) * 2 + (Normal ? 1 : 0) + 2);
		ushort dimension0 = pTexCoordDimension[0];
		if (dimension0 != 0) {
			tokens[index] = (dimension0 - 1) << 16 | 0x40000007;
			index++;
		}
		ushort dimension1 = pTexCoordDimension[1];
		if (dimension1 != 0) {
			tokens[index] = (dimension1 - 1) << 16 | 0x40000008;
			index++;
		}
		ushort dimension2 = pTexCoordDimension[2];
		if (dimension2 != 0) {
			tokens[index] = (dimension2 - 1) << 16 | 0x40000009;
			index++;
		}
		ushort dimension3 = pTexCoordDimension[3];
		if (dimension3 != 0) {
			tokens[index] = (dimension3 - 1) << 16 | 0x4000000A;
			index++;
		}
		ushort dimension4 = pTexCoordDimension[4];
		if (dimension4 != 0) {
			tokens[index] = (dimension4 - 1) << 16 | 0x4000000B;
			index++;
		}
		ushort dimension5 = pTexCoordDimension[5];
		if (dimension5 != 0) {
			tokens[index] = (dimension5 - 1) << 16 | 0x4000000C;
			index++;
		}
		ushort dimension6 = pTexCoordDimension[6];
		if (dimension6 != 0) {
			tokens[index] = (dimension6 - 1) << 16 | 0x4000000D;
			index++;
		}
		ushort dimension7 = pTexCoordDimension[7];
		if (dimension7 != 0) {
			tokens[index] = (dimension7 - 1) << 16 | 0x4000000E;
			index++;
		}
		tokens[index] = -1;
		// Byte 128 marks a skinned declaration. Byte 129 is set only when the declaration is
		// skinned and UseSoftwareVPForWeights is true. AreDeclarationsEqual compares both bytes.
		byte hasSkinWeights = (byte)((nSkinWeight != 0) ? 1 : 0);
		*((byte*)declaration + 128) = hasSkinWeights;
		*((sbyte*)declaration + 129) = (sbyte)((hasSkinWeights != 0 && UseSoftwareVPForWeights) ? 1 : 0);
		return declaration;
	}

	/// <summary>
	/// Splits the declaration into streams and places the texture-coordinate tokens according to
	/// TextureCoordinateStage. Stage 0 puts them after the first stream's three tokens, stage 1
	/// after the second stream's three, and any other stage opens a new stream header after the
	/// second stream. Positions are reserved from the count first, then the terminator is written,
	/// then the tokens are filled in.
	/// </summary>
	internal static unsafe SVSDeclaration* BuildVSDeclaration(SVSDeclaration* declaration, ushort* pTexCoordDimension, ushort TextureCoordinateStage) {
		int* tokens = (int*)declaration;

		// Counts the non-zero dimensions first so their space can be reserved before the second
		// stream is laid out.
		ushort dimension0 = pTexCoordDimension[0];
		ushort numTexCoords = (ushort)(dimension0 == 0 ? 0 : 1);
		ushort dimension1 = pTexCoordDimension[1];
		numTexCoords += (ushort)(dimension1 == 0 ? 0 : 1);
		ushort dimension2 = pTexCoordDimension[2];
		numTexCoords += (ushort)(dimension2 == 0 ? 0 : 1);
		ushort dimension3 = pTexCoordDimension[3];
		numTexCoords += (ushort)(dimension3 == 0 ? 0 : 1);
		ushort dimension4 = pTexCoordDimension[4];
		numTexCoords += (ushort)(dimension4 == 0 ? 0 : 1);
		ushort dimension5 = pTexCoordDimension[5];
		numTexCoords += (ushort)(dimension5 == 0 ? 0 : 1);
		ushort dimension6 = pTexCoordDimension[6];
		numTexCoords += (ushort)(dimension6 == 0 ? 0 : 1);
		ushort dimension7 = pTexCoordDimension[7];
		numTexCoords += (ushort)(dimension7 == 0 ? 0 : 1);

		tokens[0] = 0x20000000;
		tokens[1] = 0x40020000;
		tokens[2] = 0x40020003;
		ushort next = 3;
		// texCoordStart of 0 means "not yet placed"; 0 can serve as that mark because index 0
		// always holds the first stream header.
		ushort texCoordStart = 0;
		if (TextureCoordinateStage == 0) {
			texCoordStart = 3;
			next = (ushort) (numTexCoords + 3);
		}

		ushort secondStream = next;
		tokens[secondStream] = 0x20000001;
		tokens[secondStream + 1] = 0x40020001;
		tokens[secondStream + 2] = 0x40020002;
		next = (ushort) (secondStream + 3);
		if (TextureCoordinateStage == 1) {
			texCoordStart = next;
			next += numTexCoords;
		}
		// Example with two coordinate sets at stage 2: indices 0-2 hold the first stream, 3-5 the
		// second stream, 6 the new header, 7-8 the coordinates, and -1 sits at 9. At stage 0 the
		// coordinates take 3-4, the second stream 5-7, and -1 sits at 8.
		if (texCoordStart == 0) {
			tokens[next] = TextureCoordinateStage | 0x20000000;
			next = (ushort) (next + 1);
			texCoordStart = next;
			next += numTexCoords;
		}
		tokens[next] = -1;
		ushort index = texCoordStart;
		if (dimension0 != 0) {
			tokens[index] = (dimension0 - 1) << 16 | 0x40000007;
			index++;
		}
		if (dimension1 != 0) {
			tokens[index] = (dimension1 - 1) << 16 | 0x40000008;
			index++;
		}
		if (dimension2 != 0) {
			tokens[index] = (dimension2 - 1) << 16 | 0x40000009;
			index++;
		}
		if (dimension3 != 0) {
			tokens[index] = (dimension3 - 1) << 16 | 0x4000000A;
			index++;
		}
		if (dimension4 != 0) {
			tokens[index] = (dimension4 - 1) << 16 | 0x4000000B;
			index++;
		}
		if (dimension5 != 0) {
			tokens[index] = (dimension5 - 1) << 16 | 0x4000000C;
			index++;
		}
		if (dimension6 != 0) {
			tokens[index] = (dimension6 - 1) << 16 | 0x4000000D;
			index++;
		}
		if (dimension7 != 0) {
			tokens[index] = (dimension7 - 1) << 16 | 0x4000000E;
		}
		*((byte*)declaration + 128) = 0;
		*((byte*)declaration + 129) = 0;

		return declaration;
	}

	/// <summary>
	/// Compares tokens pairwise until a mismatch, until the pair just compared was the -1
	/// terminator, or until 32 tokens (128 bytes, up to the flag bytes) match. The two flag bytes
	/// must also match. Lists that agree up to a shared -1 are equal whatever follows it.
	/// </summary>
	internal static unsafe bool AreDeclarationsEqual(SVSDeclaration* declaration, SVSDeclaration* rRHS) {
		int* left = (int*)declaration;
		int* right = (int*)rRHS;
		ushort index = 0;
		bool result = true;
		while (true) {
			if (right[index] != left[index]) {
				result = false;
				break;
			}
			index++;
			if (right[index - 1] == -1 || left[index - 1] == -1 || index >= 32) {
				break;
			}
		}
		return *((byte*)declaration + 128) == *((byte*)rRHS + 128) && *((byte*)declaration + 129) == *((byte*)rRHS + 129) && result;
	}

	/// <summary>
	/// Scans entries 1 to 782 for a name equal to Identifier ignoring case (_strcmpi) whose stored
	/// declaration also compares equal. 0 is the not-found result, and entry 0 is never examined.
	/// </summary>
	internal static unsafe ushort FindVertexShaderIndex(CGlobal* global, sbyte* Identifier, SVSDeclaration* rDeclaration) {
		int* names = (int*)((byte*)global + 33804);
		// Declaration pointers sit at 38576, right after the pixel name table (36936 + 410*4).
		int* declarations = (int*)((byte*)global + 38576);
		ushort index = 1;
		do {
			sbyte* name = (sbyte*)names[index];
			if (name != null && _strcmpi(name, Identifier) == 0 && AreDeclarationsEqual((SVSDeclaration*)declarations[index], rDeclaration)) {
				return index;
			}
			index = (ushort)(index + 1);
		} while (index < 783);
		return 0;
	}

	/// <summary>
	/// Scans entries 1 to 409 by name only, ignoring case; 0 means not found.
	/// </summary>
	internal static unsafe ushort FindPixelShaderIndex(CGlobal* global, sbyte* Identifier) {
		int* names = (int*)((byte*)global + 36936);
		ushort index = 1;
		do {
			sbyte* name = (sbyte*)names[index];
			if (name != null && _strcmpi(name, Identifier) == 0) {
				return index;
			}
			index = (ushort)(index + 1);
		} while (index < 410);
		return 0;
	}

	/// <summary>
	/// Claims the first clear flag among 100 bytes at 43593 by setting it to 1, and returns its
	/// index; pair each slot with FreeSlot. If every flag is set, it returns 99 without changing
	/// any flag.
	/// </summary>
	internal static unsafe ushort AllocateSlot(CGlobal* global) {
		byte* slots = (byte*)global + 43593;
		uint index = 0;
		do {
			if (slots[index] == 0) {
				slots[index] = 1;
				return (ushort)index;
			}
			index++;
		} while (index < 100);
		return 99;
	}

	/// <summary>
	/// Clears the flag so AllocateSlot can hand the slot out again. Index must be below 100 to stay
	/// inside the flag bytes.
	/// </summary>
	internal static unsafe void FreeSlot(CGlobal* global, ushort Index) {
		*((byte*)global + 43593 + Index) = 0;
	}

	/// <summary>
	/// Deletes the constants and zeroes the caller's pointer; a zero pointer is left alone.
	/// </summary>
	internal static unsafe void DestroyVertexShaderConstants(SVertexShaderConstants** rpPointer) {
		uint pointer = (uint)(*(int*)rpPointer);
		if (pointer != 0) {
			delete((void*)pointer);
			*(int*)rpPointer = 0;
		}
	}
	internal static unsafe void DestroyVSDeclaration(SVSDeclaration** rpPointer) {
		uint pointer = (uint)(*(int*)rpPointer);
		if (pointer != 0) {
			delete((void*)pointer);
			*(int*)rpPointer = 0;
		}
	}
	/// <summary>
	/// Forwards to the ANSI MessageBoxA, so lpText and lpCaption are single-byte strings.
	/// </summary>
	internal static unsafe int MessageBox(HWND__* hWnd, SByte* lpText, SByte* lpCaption, uint uType) {
		return MessageBoxA(hWnd, lpText, lpCaption, uType);
	}
	/// <summary>
	/// Fills _Tm from _Time and returns the _localtime64_s error code, 0 on success.
	/// </summary>
	internal static unsafe int ConvertToLocalTime(tm* _Tm,long* _Time) {
		return _localtime64_s(_Tm, _Time);
	}
	/// <summary>
	/// Returns the current time from _time64, which also stores it through _Time when that is not
	/// null.
	/// </summary>
	internal static unsafe long GetCurrentTime64(long* _Time) {
		return _time64(_Time);
	}
	/// <summary>
	/// Computes in double and narrows back, the same as Abs.
	/// </summary>
	internal static float fabsf(float _X) {
		return (float) Math.Abs((double)_X);
	}
	internal static float Abs(float _X) {
		return (float) Math.Abs((double)_X);
	}
	/// <summary>
	/// The view matrix sits at 51696, and the projection matrix follows 64 bytes later at 51760.
	/// </summary>
	internal static unsafe _D3DMATRIX* GetViewMatrix(CGlobal* global) {
		return (_D3DMATRIX*)((byte*)global + 51696);
	}
	internal static unsafe _D3DMATRIX* GetProjectionMatrix(CGlobal* global) {
		return (_D3DMATRIX*)((byte*)global + 51760);
	}
	/// <summary>
	/// First releases the buffer at offset 0. Then it releases eight ushort texture ids from offset
	/// 164, through the texture manager 220 bytes into the object whose pointer is at offset 8.
	/// Last, it deletes the pointer at 180, as ReleaseMaterialBuffer does. Freed pointers are
	/// zeroed.
	/// </summary>
	internal static unsafe void ResetMaterial(CMaterial* material) {
		byte* materialData = (byte*)material;
		uint buffer = (uint)(*(int*)materialData);
		if (buffer != 0) {
			ReleaseBuffer((void*)buffer);
			*(int*)materialData = 0;
		}
		ushort* textures = (ushort*)(materialData + 164);
		uint remaining = 8;
		do {
			// All eight ids are passed on, zero ids included, and the id fields themselves are not
			// cleared.
			ReleaseTexture((CTextureManager*)(*(int*)(materialData + 8) + 220), *textures);
			textures++;
			remaining--;
		} while (remaining > 0);
		uint pointer = (uint)(*(int*)(materialData + 180));
		if (pointer != 0) {
			delete((void*)pointer);
			*(int*)(materialData + 180) = 0;
		}
	}
	/// <summary>
	/// Frees only the pointer at 180; the buffer and textures stay held.
	/// </summary>
	internal static unsafe void ReleaseMaterialBuffer(CMaterial* material) {
		byte* materialData = (byte*)material;
		uint pointer = (uint)(*(int*)(materialData + 180));
		if (pointer != 0) {
			delete((void*)pointer);
			*(int*)(materialData + 180) = 0;
		}
	}
	/// <summary>
	/// Deletes and zeroes the caller's pointer, doing nothing when it is already zero.
	/// </summary>
	internal static unsafe void DestroyEffect(CEffect** rpPointer) {
		uint pointer = (uint)(*(int*)rpPointer);
		if (pointer != 0) {
			delete((void*)pointer);
			*(int*)rpPointer = 0;
		}
	}
}
