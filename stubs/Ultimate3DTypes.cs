// Stand-in for the Ultimate 3D engine's headers: its classes, records and enums as the
// project's code sees them. Opaque where the code only passes pointers; sized from the
// offsets the code reads where a caller holds one by value or allocates it.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CMatrix4x4 { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct C3DVector { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct C2DVector { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CQuaternion { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CPlane { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SColor128Bit { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SShaderConstant { }
[StructLayout(LayoutKind.Sequential)] internal struct SColor32Bit { public byte b, g, r, a; }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct SRotationKey { }
[StructLayout(LayoutKind.Sequential, Size = 132)] internal struct SVSDeclaration { }
[StructLayout(LayoutKind.Sequential, Size = 42)] internal struct SRenderProperties { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct SDrawTextureParameters { }
[StructLayout(LayoutKind.Sequential, Size = 184)] internal struct CMaterial { }
[StructLayout(LayoutKind.Sequential, Size = 208)] internal struct CBone { }
[StructLayout(LayoutKind.Sequential, Size = 248)] internal struct CTile { }
[StructLayout(LayoutKind.Sequential, Size = 268)] internal struct CPrimitive { }
[StructLayout(LayoutKind.Sequential, Size = 4528)] internal struct CCamera { }
[StructLayout(LayoutKind.Sequential, Size = 12817)] internal struct CTextureManager { }
[StructLayout(LayoutKind.Sequential, Size = 51824)] internal struct CGlobal { }
[StructLayout(LayoutKind.Sequential, Size = 60460)] internal struct CUltimate3D { }
[StructLayout(LayoutKind.Sequential, Size = 504)] internal struct CTerrain { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CTexture { }

/// <summary>
/// These declare no fields, so each is one byte in C# and its sizeof is not the engine's size; they
/// serve only as pointer targets.
/// </summary>
internal struct AN8_CHUNK { }
internal struct C3DSLoader { }
internal struct CAN8Loader { }
internal struct CBackground { }
internal struct CEffect { }
internal struct CLightSource { }
internal struct CLog { }
internal struct CMesh { }
internal struct CModel { }
internal struct CModelManager { }
internal struct CObject { }
internal struct CParticle { }
internal struct CParticleModifier { }
internal struct CParticleSystem { }
internal struct CPortal { }
internal struct CPostScreenShader { }
internal struct CPrimitiveGroup { }
internal struct CPrimitiveManager { }
internal struct CSceneNode { }
internal struct CShaderConstantEnumeration { }
internal struct CShadowReceiver { }
internal struct CU3DFile { }
internal struct CUFXFile { }
internal struct S3DSBone { }
internal struct S3DSMaterial { }
internal struct S3DSMatrix3x4 { }
internal struct S3DSObject { }
internal struct S3DSRotationKey { }
internal struct S3DSScalingKey { }
internal struct S3DSTranslationKey { }
internal struct SAN8Bone { }
internal struct SAN8BoneAnimation { }
internal struct SAN8Face { }
internal struct SAN8Figure { }
internal struct SAN8FigureElement { }
internal struct SAN8Material { }
internal struct SAN8Mesh { }
internal struct SAN8MeshWeight { }
internal struct SAN8NamedObject { }
internal struct SAN8Object { }
internal struct SAN8ObjectElement { }
internal struct SAN8PointIndices { }
internal struct SAN8Position { }
internal struct SAN8RotationKey { }
internal struct SAN8Scene { }
internal struct SAN8Sequence { }
internal struct SAN8SkinWeight { }
internal struct SAN8TexCoord { }
internal struct SAN8Texture { }
internal struct SAN8Transformation { }
internal struct SCompressedNormal { }
internal struct SDirectionalLight { }
internal struct SEdge { }
internal struct SFace { }
internal struct SGravityEmitter { }
internal struct SMD2Frame { }
internal struct SMD2Triangle { }
internal struct SMD3Frame { }
internal struct SMD3ParsedSurface { }
internal struct SMD3Surface { }
internal struct SMD3Tag { }
internal struct SMD3TexCoord { }
internal struct SMD3Triangle { }
internal struct SMD3Vertex { }
internal struct SMS3DBone { }
internal struct SMS3DGroup { }
internal struct SMS3DMaterial { }
internal struct SMS3DRotationKey { }
internal struct SMS3DSkinWeight { }
internal struct SMS3DTranslationKey { }
internal struct SMS3DTriangle { }
internal struct SMS3DVertex { }
internal struct SParticleVertex { }
internal struct SPointLight { }
internal struct SPrimitiveVertex { }
internal struct SScalingKey { }
internal struct SShadowEdge { }
internal struct SSkinningWeight { }
internal struct SSpotLight { }
internal struct SSpriteVertex { }
internal struct STileRelation { }
internal struct STranslationKey { }
internal struct SU3DBone { }
internal struct SU3DHeader { }
internal struct SU3DMaterial { }
internal struct SU3DMesh { }
internal struct SU3DTexture { }
internal struct SUFXTechnique { }
internal struct SUsedTextures { }
internal struct SVertexShaderConstants { }
internal struct SVertexTexCoord { }
internal struct SXAnimation { }
internal struct SXAnimationKey { }
internal struct SXFace { }
internal struct SXFrame { }
internal struct SXMaterial { }
internal struct SXMesh { }
internal struct SXSkinWeight { }
internal struct SXTexCoord { }
internal struct SXVector { }

internal enum U3D_COLOR_CHANNEL { U3D_RED = 1, U3D_GREEN = 2, U3D_BLUE = 4, U3D_ALPHA = 8, U3D_RGB_MEAN = 16 }
internal enum U3D_MOUSE_BUTTON { U3D_LEFT_BUTTON, U3D_RIGHT_BUTTON, U3D_MIDDLE_BUTTON }
internal enum U3D_MESSAGE_PRIORITY { }
