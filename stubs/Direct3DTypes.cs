// Stand-in for the Direct3D 8 and D3DX 8 headers (d3d8.h, d3dx8.h, dxfile.h): the records the
// project's code uses, with their public sizes where one is held by value, and opaque interfaces.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _D3DVECTOR { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct _D3DMATRIX { }
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct D3DXMATRIX { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _D3DCOLORVALUE { }
[StructLayout(LayoutKind.Sequential, Size = 68)] internal struct _D3DMATERIAL8 { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct D3DXVECTOR2 { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct D3DXVECTOR3 { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct D3DXQUATERNION { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct D3DXPLANE { }
internal struct _D3DXIMAGE_INFO { }
internal struct ID3DXBuffer { }
internal struct IDirect3D8 { }
internal struct IDirect3DBaseTexture8 { }
internal struct IDirect3DDevice8 { }
internal struct IDirect3DSurface8 { }
internal struct IDirect3DTexture8 { }
internal struct IDirectXFile { }

internal enum _D3DRENDERSTATETYPE { }
internal enum _D3DTEXTUREOP { }
internal enum _D3DTEXTURESTAGESTATETYPE { }
internal enum _D3DLIGHTTYPE { }
internal enum _D3DFORMAT { }
internal enum _D3DPOOL { }
internal enum _D3DXIMAGE_FILEFORMAT { }
