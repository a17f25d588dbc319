// Stand-in for Ultimate 3D's renderer (plain; no Direct3D here): draws a frame into a bitmap shown
// as the view's background image: the clear colour, each terrain as grid lines shaded by height
// and the billboards as their texture standing on their positions, nearer over farther, all
// projected through the camera's view and projection matrices.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

internal static unsafe partial class Module1
{
    internal static void RenderUltimate3D(CUltimate3D* engine, C3DVector* pBillboard, uint nBillboard, CMaterial* pBillboardMaterial, float BillboardWidth, float BillboardHeight)
    {
        byte* global = (byte*)*(int*)((byte*)engine + 4);
        CCamera* camera = (CCamera*)*(int*)((byte*)engine + 8);
        Control view = Control.FromHandle((IntPtr)(*(int*)(global + 4)));
        if (view == null || view.IsDisposed)
        {
            return;
        }
        int width = Math.Max(1, view.ClientSize.Width), height = Math.Max(1, view.ClientSize.Height);
        *(int*)((byte*)camera + 4500) = width;
        *(int*)((byte*)camera + 4504) = height;
        Bitmap frame = view.BackgroundImage as Bitmap;
        if (frame == null || frame.Width != width || frame.Height != height)
        {
            Image previous = view.BackgroundImage;
            frame = new Bitmap(width, height);
            view.BackgroundImage = frame;
            previous?.Dispose();
        }
        SColor32Bit clear = *(SColor32Bit*)global;
        using (Graphics graphics = Graphics.FromImage(frame))
        {
            graphics.Clear(Color.FromArgb(clear.r, clear.g, clear.b));
            for (uint i = 0; i < 100; i++)
            {
                CTerrain* terrain = GetTerrainByIndex(engine, i);
                if (terrain != null)
                {
                    DrawTerrain(graphics, camera, terrain, width, height);
                }
            }
            if (nBillboard != 0)
            {
                DrawBillboards(graphics, camera, pBillboard, nBillboard, pBillboardMaterial, BillboardWidth, BillboardHeight, width, height);
            }
        }
        view.Invalidate();
    }

    static bool ProjectPoint(CCamera* camera, float x, float y, float z, int width, int height, out PointF point, out float depth)
    {
        C3DVector world, view;
        TransformVector(&view, SetVectorComponents(&world, x, y, z), GetViewMatrix(camera));
        float* eye = (float*)&view;
        float* p = (float*)GetProjectionMatrix(camera);
        float clipX = eye[0] * p[0] + eye[1] * p[4] + eye[2] * p[8] + p[12];
        float clipY = eye[0] * p[1] + eye[1] * p[5] + eye[2] * p[9] + p[13];
        float clipZ = eye[0] * p[2] + eye[1] * p[6] + eye[2] * p[10] + p[14];
        depth = eye[0] * p[3] + eye[1] * p[7] + eye[2] * p[11] + p[15];
        point = new PointF((clipX / depth + 1f) * 0.5f * width, (1f - clipY / depth) * 0.5f * height);
        return depth > 1e-6f && clipZ >= 0f;
    }

    static void DrawTerrain(Graphics graphics, CCamera* camera, CTerrain* terrain, int width, int height)
    {
        byte* data = (byte*)terrain;
        // Terrain is sampled on at most 100 by 100 grid points here, however many points the
        // heightmap holds, so a large terrain loses detail that a full terrain mesh would show.
        int columns = Math.Min(*(ushort*)(data + 60) + 1, 100), rows = Math.Min(*(ushort*)(data + 62) + 1, 100);
        float extentX = *(float*)(data + 8), extentZ = *(float*)(data + 12), scale = *(float*)(data + 96);
        PointF[] points = new PointF[columns * rows];
        bool[] visible = new bool[columns * rows];
        float[] shade = new float[columns * rows];
        for (int row = 0; row < rows; row++)
        {
            for (int column = 0; column < columns; column++)
            {
                int i = row * columns + column;
                float x = extentX * column / (columns - 1), z = extentZ * row / (rows - 1);
                float y = GetTerrainHeight(terrain, x, z);
                shade[i] = scale > 0f ? y / scale : 0f;
                visible[i] = ProjectPoint(camera, x, y, z, width, height, out points[i], out _);
            }
        }
        Pen[] pens = new Pen[16];
        for (int i = 0; i < pens.Length; i++)
        {
            float t = i / 15f;
            pens[i] = new Pen(Color.FromArgb((int)(40 + 170 * t), (int)(90 + 110 * t), (int)(30 + 130 * t)));
        }
        // Terrain comes out as unlit coloured lines between neighbouring samples, not filled
        // textured triangles. A segment is dropped whenever either end fails the projection test,
        // with no clipping at the screen edge or near plane.
        for (int i = 0; i < points.Length; i++)
        {
            if (!visible[i])
            {
                continue;
            }
            if (i % columns + 1 < columns && visible[i + 1])
            {
                graphics.DrawLine(pens[(int)(Math.Min(1f, Math.Max(0f, (shade[i] + shade[i + 1]) * 0.5f)) * 15f)], points[i], points[i + 1]);
            }
            if (i + columns < points.Length && visible[i + columns])
            {
                graphics.DrawLine(pens[(int)(Math.Min(1f, Math.Max(0f, (shade[i] + shade[i + columns]) * 0.5f)) * 15f)], points[i], points[i + columns]);
            }
        }
        foreach (Pen pen in pens)
        {
            pen.Dispose();
        }
    }

    static void DrawBillboards(Graphics graphics, CCamera* camera, C3DVector* pBillboard, uint nBillboard, CMaterial* material, float BillboardWidth, float BillboardHeight, int width, int height)
    {
        CTexture* texture = GetTexture((CTextureManager*)(*(int*)((byte*)material + 8) + 220), *(ushort*)((byte*)material + 82));
        if (texture == null)
        {
            return;
        }
        float* p = (float*)GetProjectionMatrix(camera);
        PointF[] points = new PointF[nBillboard];
        float[] depths = new float[nBillboard];
        int[] order = new int[nBillboard];
        int count = 0;
        for (int i = 0; i < nBillboard; i++)
        {
            float* position = (float*)(pBillboard + i);
            if (ProjectPoint(camera, position[0], position[1], position[2], width, height, out points[i], out depths[i]))
            {
                order[count++] = i;
            }
        }
        // Only billboards are ordered, farthest first. Terrain is always painted beneath them,
        // since there is no depth buffer to hide a billboard behind a hill.
        Array.Sort(order, 0, count, Comparer<int>.Create((a, b) => depths[b].CompareTo(depths[a])));
        graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
        using (Bitmap tinted = TintTexture(texture, (float*)GetD3DMaterial(material), (float*)((byte*)GetD3DMaterial(material) + 48)))
        {
            for (int i = 0; i < count; i++)
            {
                int bush = order[i];
                float bushWidth = BillboardWidth * p[0] / depths[bush] * 0.5f * width;
                float bushHeight = BillboardHeight * p[5] / depths[bush] * 0.5f * height;
                graphics.DrawImage(tinted, new RectangleF(points[bush].X - bushWidth * 0.5f, points[bush].Y - bushHeight, Math.Max(1f, bushWidth), Math.Max(1f, bushHeight)));
            }
        }
    }

    static Bitmap TintTexture(CTexture* texture, float* diffuse, float* emissive)
    {
        byte* pixels = (byte*)*(int*)texture;
        int textureWidth = *(ushort*)((byte*)texture + 4), textureHeight = *(ushort*)((byte*)texture + 6);
        // The texture is shrunk to at most 64 texels a side, by nearest sampling, before it is
        // drawn.
        int width = Math.Min(textureWidth, 64), height = Math.Min(textureHeight, 64);
        Bitmap tinted = new Bitmap(width, height, PixelFormat.Format32bppArgb);
        BitmapData bits = tinted.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        for (int y = 0; y < height; y++)
        {
            byte* target = (byte*)bits.Scan0 + y * bits.Stride;
            for (int x = 0; x < width; x++)
            {
                byte* source = pixels + ((y * textureHeight / height) * textureWidth + x * textureWidth / width) * 4;
                for (int channel = 0; channel < 3; channel++)
                {
                    // Colour comes only from the material's diffuse plus emissive, clamped at 1.
                    // Light sources and ambient light play no part.
                    float tint = Math.Min(1f, diffuse[2 - channel] + emissive[2 - channel]);
                    target[x * 4 + channel] = (byte)(source[channel] * tint);
                }
                target[x * 4 + 3] = source[3];
            }
        }
        tinted.UnlockBits(bits);
        return tinted;
    }
}
