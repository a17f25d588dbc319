/*
 * Drives Form1 end to end through its New dialog. Each test writes 64 by 64 grey images into its
 * own temporary folder, then clicks the New menu item while OnDialog timers fill and submit FNew
 * and catch any message box. Results are read straight from the creator's memory at fixed offsets:
 * terrain 0, the bush count at 60464, bush positions behind 60460 and the camera angles at 60488
 * and 60492. xUnit makes a new instance per test, so the constructor and Dispose give each test a
 * fresh form and folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VegetationCreator;
using Xunit;

public unsafe class NewTerrainTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "VegetationCreatorTests" + Guid.NewGuid().ToString("N"));
    readonly Form1 form = new Form1();
    /// <summary>
    /// Text of the message box caught during the last CreateThroughNew, or null when none appeared;
    /// each call resets it first.
    /// </summary>
    string message;

    public NewTerrainTests()
    {
        Directory.CreateDirectory(folder);
        form.Show();
        StartTests.Pump(100);
    }

    public void Dispose()
    {
        form.Close();
        Directory.Delete(folder, true);
    }

    [Fact]
    public void NewMakesTheTerrainFromTheHeightMapWithBushesWhereTheThicknessMapIsWhite()
    {
        // Integer brightness x*255/63: column 0 gives 0, 32 gives 129 and 63 gives 255, so the
        // height rises evenly along x.
        string ramp = WriteImage("ramp.png", (x, y) => x * 255 / 63);
        string half = WriteImage("half.png", (x, y) => x < 32 ? 255 : 0);
        string bush = WriteImage("bush.bmp", (x, y) => 128);

        CreateThroughNew(ramp, true, half, bush);

        CTerrain* terrain = Terrain();
        for (float x = 0f; x <= 40f; x += 5f)
        {
            // Fill asks for 4 tiles of 10 across and height 100, so the terrain spans 40 in x and
            // the height should be x/40*100 within one unit, e.g. 50 at x = 20.
            Assert.InRange(Module1.GetTerrainHeight(terrain, x, 7f), x / 40f * 100f - 1f, x / 40f * 100f + 1f);
        }
        Assert.Equal(500u, BushCount());
        // Three floats per bush, x, y, z; x may pass the white half's edge at 20 by one 40/63
        // step, the spacing of 64 columns over 40 units.
        float* bushes = (float*)*(int*)((byte*)form.pVegetationCreator + 60460);
        for (int i = 0; i < 500; i++)
        {
            float x = bushes[i * 3], y = bushes[i * 3 + 1], z = bushes[i * 3 + 2];
            Assert.InRange(x, 0f, 20f + 40f / 63f);
            Assert.InRange(z, 0f, 20f);
            Assert.InRange(y, x / 40f * 100f - 1f, x / 40f * 100f + 1f);
        }
        Assert.Null(message);
    }

    [Fact]
    public void NewShowsTheLastValuesAndClosedWithoutCreateChangesNothing()
    {
        string ramp = WriteImage("ramp.png", (x, y) => x * 255 / 63);
        CreateThroughNew(ramp, false, "", "");
        CTerrain* terrain = Terrain();
        string shown = null;

        using (OnDialog(dialog => dialog is FNew && Close(dialog, Find(dialog, "HeightMap").Text, out shown)))
        {
            form.NewMenuItem.PerformClick();
        }

        Assert.Equal(ramp, shown);
        // Pointers cannot be generic type arguments, so identity is checked with == instead of
        // Assert.Equal.
        Assert.True(Terrain() == terrain);
        Assert.Null(message);
    }

    [Fact]
    public void AnUnreadableFileIsReportedAndItsPartIsNotMade()
    {
        string ramp = WriteImage("ramp.png", (x, y) => x * 255 / 63);
        string white = WriteImage("white.png", (x, y) => 255);
        string notAnImage = Path.Combine(folder, "notes.png");
        File.WriteAllText(notAnImage, "not an image");

        CreateThroughNew("", true, white, white);
        Assert.Contains("height map file \"\"", message);
        Assert.True(Terrain() == null);
        Assert.Equal(0u, BushCount());

        CreateThroughNew(ramp, true, white, notAnImage);
        Assert.Contains("bush texture file \"" + notAnImage + "\"", message);
        Assert.True(Terrain() != null);
        Assert.Equal(0u, BushCount());
    }

    [Fact]
    public void ABlackThicknessMapEndsWithNoBushes()
    {
        string ramp = WriteImage("ramp.png", (x, y) => x * 255 / 63);
        string black = WriteImage("black.png", (x, y) => 0);

        CreateThroughNew(ramp, true, black, ramp);

        Assert.True(Terrain() != null);
        Assert.Equal(0u, BushCount());
        Assert.Null(message);
    }

    [Fact]
    public void ALeftDragTurnsTheCameraAroundTheTerrain()
    {
        string ramp = WriteImage("ramp.png", (x, y) => x * 255 / 63);
        CreateThroughNew(ramp, false, "", "");
        byte* creator = (byte*)form.pVegetationCreator;
        float yaw = *(float*)(creator + 60488), pitch = *(float*)(creator + 60492);

        // Dragging from (300,200) to (350,220) moves 50 right and 20 down, which should add 0.5 to
        // yaw and 0.2 to pitch; the move after release must add nothing.
        Cursor.Position = new Point(300, 200);
        StartTests.Pump(100);
        Module1.SetMouseButtonState(form.pVegetationCreator, true, U3D_MOUSE_BUTTON.U3D_LEFT_BUTTON);
        Cursor.Position = new Point(350, 220);
        StartTests.Pump(200);
        Module1.SetMouseButtonState(form.pVegetationCreator, false, U3D_MOUSE_BUTTON.U3D_LEFT_BUTTON);
        Cursor.Position = new Point(100, 100);
        StartTests.Pump(200);

        Assert.Equal(yaw + 0.5f, *(float*)(creator + 60488), 4);
        Assert.Equal(pitch + 0.2f, *(float*)(creator + 60492), 4);
        CCamera* camera = (CCamera*)*(int*)(creator + 8);
        C3DVector centre;
        // The view matrix should put the orbit centre at 60476 on the camera's axis, at the
        // distance stored at 60496.
        Module1.TransformVector(&centre, (C3DVector*)(creator + 60476), Module1.GetViewMatrix(camera));
        Assert.Equal(0f, ((float*)&centre)[0], 2);
        Assert.Equal(0f, ((float*)&centre)[1], 2);
        Assert.Equal(*(float*)(creator + 60496), ((float*)&centre)[2], 2);
    }

    void CreateThroughNew(string heightMap, bool bushes, string thicknessMap, string texture)
    {
        message = null;
        // Two timers run during the modal click: the first fills and submits FNew, and the second
        // takes any form holding the MessageText label and keeps its text; both are disposed once
        // the click returns.
        using (OnDialog(dialog => dialog is FNew && Fill(dialog, heightMap, bushes, thicknessMap, texture)))
        using (OnDialog(dialog => dialog.Controls.Find("MessageText", true).Length > 0 && Close(dialog, dialog.Controls.Find("MessageText", true)[0].Text, out message)))
        {
            form.NewMenuItem.PerformClick();
        }
        StartTests.Pump(100);
    }

    static bool Fill(Form dialog, string heightMap, bool bushes, string thicknessMap, string texture)
    {
        Find(dialog, "HeightMap").Text = heightMap;
        ((NumericUpDown)Find(dialog, "HeightNumericUpDown")).Value = 100;
        ((NumericUpDown)Find(dialog, "TileSizeNumericUpDown")).Value = 10;
        ((NumericUpDown)Find(dialog, "TileCountXNumericUpDown")).Value = 4;
        ((NumericUpDown)Find(dialog, "TileCountYNumericUpDown")).Value = 2;
        ((CheckBox)Find(dialog, "BushSwitch")).Checked = bushes;
        ((NumericUpDown)Find(dialog, "BushCountNumericUpDown")).Value = 500;
        Find(dialog, "BushThicknessMapTextBox").Text = thicknessMap;
        Find(dialog, "BushTextureTextBox").Text = texture;
        ((Button)Find(dialog, "CreateButton")).PerformClick();
        return true;
    }

    internal static bool Close(Form dialog, string text, out string shown)
    {
        shown = text;
        dialog.Close();
        return true;
    }

    /// <summary>
    /// Throws when no control has that name, failing the test at once.
    /// </summary>
    static Control Find(Form dialog, string name) => dialog.Controls.Find(name, true)[0];

    /// <summary>
    /// A Windows Forms timer ticks on the UI thread, inside a modal dialog's message loop too, so
    /// it can act on a dialog that a blocking click opened. Open forms are copied first because the
    /// handler may close one; the timer stops at the first visible form the handler accepts,
    /// otherwise the caller's using disposes it.
    /// </summary>
    internal static Timer OnDialog(Func<Form, bool> handle)
    {
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (open.Visible && handle(open))
                {
                    timer.Dispose();
                    return;
                }
            }
        };
        timer.Start();
        return timer;
    }

    CTerrain* Terrain() => Module1.GetTerrainByIndex((CUltimate3D*)form.pVegetationCreator, 0);

    uint BushCount() => *(uint*)((byte*)form.pVegetationCreator + 60464);

    /// <summary>
    /// Writes a 64 by 64 grey image, PNG unless the name ends in .bmp; brightness must stay within
    /// 0 to 255 or Color.FromArgb throws.
    /// </summary>
    string WriteImage(string name, Func<int, int, int> brightness)
    {
        string path = Path.Combine(folder, name);
        using (Bitmap image = new Bitmap(64, 64))
        {
            for (int y = 0; y < 64; y++)
            {
                for (int x = 0; x < 64; x++)
                {
                    int value = brightness(x, y);
                    image.SetPixel(x, y, Color.FromArgb(value, value, value));
                }
            }
            image.Save(path, name.EndsWith(".bmp") ? ImageFormat.Bmp : ImageFormat.Png);
        }
        return path;
    }
}
