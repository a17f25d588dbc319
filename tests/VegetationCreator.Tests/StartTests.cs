/*
 * Shows the main form and pumps messages so it can set up and paint, then reads the native creator
 * block at fixed byte offsets to check the view handle and a zero byte, checks the frame's centre
 * pixel, and confirms that closing disposes the view and nulls the pointer.
 */
using System.Drawing;
using System.Windows.Forms;
using VegetationCreator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class StartTests
{
    [Fact]
    public void MainWindowMakesTheVegetationCreatorOnItsViewDrawsAFrameAndReleasesItOnClose()
    {
        Form1 form = new Form1();
        form.Show();
        // Without pumping, loading and the first paint may not have happened yet.
        Pump(300);
        byte* creator = (byte*)form.pVegetationCreator;
        Assert.Equal(form.View.Handle.ToInt32(), *(int*)(creator + 65268));
        Assert.Equal(0, *(sbyte*)(creator + 65272));
        Bitmap frame = (Bitmap)form.View.BackgroundImage;
        Assert.Equal(Color.FromArgb(100, 149, 237), frame.GetPixel(frame.Width / 2, frame.Height / 2));
        // Kept before Close so that disposal can be checked afterwards.
        PictureBox view = form.View;
        form.Close();
        Assert.True(view.IsDisposed);
        Assert.True(form.pVegetationCreator == null);
    }

    /// <summary>
    /// Calls DoEvents, then sleeps 5 ms, until the time is up, so 300 ms gives at most about 60
    /// passes.
    /// </summary>
    internal static void Pump(int milliseconds)
    {
        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(5);
        }
    }
}
