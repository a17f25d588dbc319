// Stand-in for the user32.dll calls the program makes that Mono lacks (DestroyWindow, GetCursorPos,
// MessageBoxA), done with Windows Forms on the window behind the handle.
using System;
using System.Drawing;
using System.Windows.Forms;

internal static unsafe partial class Module1
{
    public static int DestroyWindow(HWND__* p0)
    {
        Control window = Control.FromHandle((IntPtr)p0);
        if (window == null)
        {
            return 0;
        }
        window.Dispose();
        return 1;
    }

    public static int GetCursorPos(tagPOINT* p0)
    {
        Point position = Control.MousePosition;
        p0->x = position.X;
        p0->y = position.Y;
        return 1;
    }

    /// <summary>
    /// Ignores the style flags in p3, always showing just an OK button and returning 1, whereas
    /// Win32 MessageBoxA picks buttons and icon from them and returns the clicked one.
    /// </summary>
    public static int MessageBoxA(HWND__* p0, sbyte* p1, sbyte* p2, uint p3)
    {
        using (Form box = new Form())
        {
            Label text = new Label();
            Button ok = new Button();
            text.AutoSize = true;
            text.Location = new Point(12, 12);
            text.MaximumSize = new Size(480, 0);
            text.Name = "MessageText";
            text.Text = FromNativeString(p1);
            ok.DialogResult = DialogResult.OK;
            ok.Location = new Point(12, text.PreferredHeight + 24);
            ok.Name = "OkButton";
            ok.Text = "OK";
            box.AcceptButton = ok;
            box.AutoSize = true;
            box.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            box.Controls.Add(text);
            box.Controls.Add(ok);
            box.FormBorderStyle = FormBorderStyle.FixedDialog;
            box.MaximizeBox = false;
            box.MinimizeBox = false;
            box.Padding = new Padding(0, 0, 12, 12);
            box.ShowInTaskbar = false;
            box.StartPosition = FormStartPosition.CenterParent;
            box.Text = p2 == null ? "Error" : FromNativeString(p2);
            Control owner = Control.FromHandle((IntPtr)p0);
            box.ShowDialog(owner == null ? null : owner.FindForm());
        }
        return 1;
    }
}
