// Stand-in for D3DX's texture loader (D3DXCreateTextureFromFileExA): reads an image file into
// SColor32Bit pixels allocated with AllocateBuffer. The decoding is handed on to StbImageSharp
// (png, bmp and dib, tga, jpg), to Pfim (dds) and, as StbImageSharp reads no ppm, to ImageSharp (ppm).
using System;
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using StbImageSharp;

internal static unsafe partial class Module1
{
    internal static SColor32Bit* ReadImageFile(sbyte* File, ushort* pWidth, ushort* pHeight)
    {
        byte[] bgra;
        int width, height;
        try
        {
            byte[] file = System.IO.File.ReadAllBytes(FromNativeString(File));
            if (file.Length >= 4 && file[0] == 'D' && file[1] == 'D' && file[2] == 'S' && file[3] == ' ')
            {
                using (Pfim.IImage image = Pfim.Pfim.FromStream(new MemoryStream(file)))
                {
                    width = image.Width;
                    height = image.Height;
                    bgra = ToBgra(image);
                }
            }
            else if (file.Length >= 2 && file[0] == 'P' && file[1] >= '1' && file[1] <= '6')
            {
                using (Image<Bgra32> image = SixLabors.ImageSharp.Image.Load<Bgra32>(file))
                {
                    width = image.Width;
                    height = image.Height;
                    bgra = new byte[width * height * 4];
                    image.CopyPixelDataTo(bgra);
                }
            }
            else
            {
                ImageResult image = ImageResult.FromMemory(file, ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                bgra = image.Data;
                for (int i = 0; i < bgra.Length; i += 4)
                {
                    byte red = bgra[i];
                    bgra[i] = bgra[i + 2];
                    bgra[i + 2] = red;
                }
            }
        }
        catch (Exception)
        {
            return null;
        }
        if (bgra == null || width <= 0 || height <= 0 || width > ushort.MaxValue || height > ushort.MaxValue)
        {
            return null;
        }
        SColor32Bit* pixels = (SColor32Bit*)AllocateBuffer((uint)(width * height * 4));
        System.Runtime.InteropServices.Marshal.Copy(bgra, 0, (IntPtr)pixels, width * height * 4);
        *pWidth = (ushort)width;
        *pHeight = (ushort)height;
        return pixels;
    }

    static byte[] ToBgra(Pfim.IImage image)
    {
        // A DDS in any other Pfim format, such as R5g6b5 or R5g5b5, gets no conversion here, so
        // the image comes back as null, whereas D3DX also loads these 16-bit DDS formats.
        int bytesPerPixel = image.Format == Pfim.ImageFormat.Rgba32 ? 4 : image.Format == Pfim.ImageFormat.Rgb24 ? 3 : image.Format == Pfim.ImageFormat.Rgb8 ? 1 : 0;
        if (bytesPerPixel == 0)
        {
            return null;
        }
        byte[] bgra = new byte[image.Width * image.Height * 4];
        for (int y = 0; y < image.Height; y++)
        {
            for (int x = 0; x < image.Width; x++)
            {
                int source = y * image.Stride + x * bytesPerPixel, target = (y * image.Width + x) * 4;
                bgra[target] = image.Data[source];
                bgra[target + 1] = image.Data[source + (bytesPerPixel > 1 ? 1 : 0)];
                bgra[target + 2] = image.Data[source + (bytesPerPixel > 1 ? 2 : 0)];
                bgra[target + 3] = bytesPerPixel == 4 ? image.Data[source + 3] : (byte)255;
            }
        }
        return bgra;
    }
}
