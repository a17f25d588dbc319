/*
 * Hosts a native vegetation creator that draws into the View picture box, and drives it from
 * Windows Forms events. On load the native object is created from the box's window handle, and a
 * 40 ms timer then renders one frame per tick, about 25 frames a second. Mouse presses and
 * releases over the box are passed on as left, right or middle button states. File > New opens
 * FNew with the last terrain settings; if Create is clicked, the settings are kept, turned into
 * native strings and colours, and a terrain with vegetation is built. On close the timer stops
 * before the native object is torn down and deleted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VegetationCreator
{
    /// <summary>
    /// Declared unsafe because it keeps a raw native pointer and takes the addresses of local
    /// colour structs.
    /// </summary>
    public unsafe class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MenuStrip MainMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem FileMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem NewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HelpMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem HelpTopicsMenuItem;
        internal System.Windows.Forms.PictureBox View;
        private System.Windows.Forms.Timer FrameTimer;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set in Form1_Load, and set back to null once the form has closed; every Module1 call in
        /// this class goes through it.
        /// </summary>
        internal CVegetationCreator* pVegetationCreator;

        // The values of the last terrain, handed to FNew; the first time FNew's designer defaults.
        internal string HeightMapFile = "";
        internal float TerrainHeight = 256;
        internal float TileSize = 160;
        internal ushort TileCountX = 5;
        internal ushort TileCountY = 5;
        internal bool BushesEnabled = false;
        internal uint nBush = 2500;
        internal string BushThicknessMapFile = "";
        internal string BushDiffuseMapFile = "";
        internal float BushWidth = 3;
        internal float BushHeight = 5;
        /// <summary>
        /// The byte channels are packed into 32-bit colours with alpha fixed at 255 only when a
        /// terrain is built.
        /// </summary>
        internal byte DiffuseR = 255;
        internal byte DiffuseG = 255;
        internal byte DiffuseB = 255;
        internal byte EmissiveR = 0;
        internal byte EmissiveG = 0;
        internal byte EmissiveB = 0;

        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components owns FrameTimer, which was created with this container, so disposing
                // it also disposes the timer.
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainMenuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.NewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpTopicsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.View = new System.Windows.Forms.PictureBox();
            this.FrameTimer = new System.Windows.Forms.Timer(this.components);
            this.MainMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.View)).BeginInit();
            this.SuspendLayout();
            // 
            // MainMenuStrip1
            // 
            this.MainMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileMenuItem,
            this.HelpMenuItem});
            this.MainMenuStrip1.Location = new System.Drawing.Point(0, 0);
            this.MainMenuStrip1.Name = "MainMenuStrip1";
            this.MainMenuStrip1.Size = new System.Drawing.Size(640, 24);
            this.MainMenuStrip1.TabIndex = 0;
            // 
            // FileMenuItem
            // 
            this.FileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NewMenuItem});
            this.FileMenuItem.Name = "FileMenuItem";
            this.FileMenuItem.Size = new System.Drawing.Size(37, 20);
            this.FileMenuItem.Text = "&File";
            // 
            // NewMenuItem
            // 
            this.NewMenuItem.Name = "NewMenuItem";
            this.NewMenuItem.Size = new System.Drawing.Size(152, 22);
            this.NewMenuItem.Text = "&New...";
            this.NewMenuItem.Click += new System.EventHandler(this.NewMenuItem_Click);
            // 
            // HelpMenuItem
            // 
            this.HelpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HelpTopicsMenuItem});
            this.HelpMenuItem.Name = "HelpMenuItem";
            this.HelpMenuItem.Size = new System.Drawing.Size(44, 20);
            this.HelpMenuItem.Text = "&Help";
            // 
            // HelpTopicsMenuItem
            // 
            this.HelpTopicsMenuItem.Name = "HelpTopicsMenuItem";
            this.HelpTopicsMenuItem.Size = new System.Drawing.Size(152, 22);
            this.HelpTopicsMenuItem.Text = "&Help...";
            this.HelpTopicsMenuItem.Click += new System.EventHandler(this.HelpTopicsMenuItem_Click);
            // 
            // View
            // 
            this.View.Dock = System.Windows.Forms.DockStyle.Fill;
            this.View.Location = new System.Drawing.Point(0, 24);
            this.View.Name = "View";
            this.View.Size = new System.Drawing.Size(640, 456);
            this.View.TabIndex = 1;
            this.View.TabStop = false;
            this.View.MouseDown += new System.Windows.Forms.MouseEventHandler(this.View_MouseDown);
            this.View.MouseUp += new System.Windows.Forms.MouseEventHandler(this.View_MouseUp);
            // 
            // FrameTimer
            // 
            this.FrameTimer.Interval = 40;
            this.FrameTimer.Tick += new System.EventHandler(this.FrameTimer_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.View);
            this.Controls.Add(this.MainMenuStrip1);
            this.MainMenuStrip = this.MainMenuStrip1;
            this.Name = "Form1";
            this.Text = "Vegetation Creator";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.MainMenuStrip1.ResumeLayout(false);
            this.MainMenuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.View)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void Form1_Load(object sender, System.EventArgs e)
        {
            // The native side receives the View box's handle, so it renders into that box rather
            // than into the whole form.
            this.pVegetationCreator = Module1.CreateVegetationCreator((HWND__*)this.View.Handle);
            // The timer starts only after the pointer is set, so no tick renders through a null
            // pointer.
            this.FrameTimer.Start();
        }

        private void FrameTimer_Tick(object sender, System.EventArgs e)
        {
            Module1.RenderVegetationCreator(this.pVegetationCreator);
        }

        private void View_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The button state is forwarded on press and release alike, so the native side can
            // track held buttons.
            SetMouseButtonState(true, e.Button);
        }

        private void View_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            SetMouseButtonState(false, e.Button);
        }

        /// <summary>
        /// Any button other than left, right or middle (for example the extra side buttons) matches
        /// no branch and is not forwarded.
        /// </summary>
        private void SetMouseButtonState(bool Pressed, MouseButtons Button)
        {
            if (Button == MouseButtons.Left)
            {
                Module1.SetMouseButtonState(this.pVegetationCreator, Pressed, U3D_MOUSE_BUTTON.U3D_LEFT_BUTTON);
            }
            else if (Button == MouseButtons.Right)
            {
                Module1.SetMouseButtonState(this.pVegetationCreator, Pressed, U3D_MOUSE_BUTTON.U3D_RIGHT_BUTTON);
            }
            else if (Button == MouseButtons.Middle)
            {
                Module1.SetMouseButtonState(this.pVegetationCreator, Pressed, U3D_MOUSE_BUTTON.U3D_MIDDLE_BUTTON);
            }
        }

        private void Form1_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            // The timer is stopped first, so no tick can render through the pointer while it is
            // being torn down.
            this.FrameTimer.Stop();
            // The vegetation is released and the window reset while the object still exists;
            // delete comes last, and nulling the field afterwards leaves no dangling pointer in
            // the form.
            Module1.ReleaseVegetation(this.pVegetationCreator);
            Module1.ResetVegetationWindow(this.pVegetationCreator);
            Module1.delete(this.pVegetationCreator);
            this.pVegetationCreator = null;
        }

        private void HelpTopicsMenuItem_Click(object sender, System.EventArgs e)
        {
            // The using block disposes the help dialog as soon as it closes.
            using(FHelp FHelpBoy = new FHelp())
            {
                FHelpBoy.ShowDialog();
            }
        }

        private void NewMenuItem_Click(object sender, System.EventArgs e)
        {
            using(FNew FNewBoy = new FNew(HeightMapFile, TerrainHeight, TileSize,
                TileCountX, TileCountY, BushesEnabled, nBush,
                BushThicknessMapFile, BushDiffuseMapFile,
                BushWidth, BushHeight,
                DiffuseR, DiffuseG, DiffuseB,
                EmissiveR, EmissiveG, EmissiveB))
            {
                FNewBoy.ShowDialog(this);
                // If FNew closes without Create, the stored settings stay as they were and no
                // terrain is built.
                if (!FNewBoy.CreateClicked)
                {
                    return;
                }
                // The settings are copied back so the next New dialog starts from them.
                this.HeightMapFile = FNewBoy.HeightMapFile;
                this.TerrainHeight = FNewBoy.TerrainHeight;
                this.TileSize = FNewBoy.TileSize;
                this.TileCountX = FNewBoy.TileCountX;
                this.TileCountY = FNewBoy.TileCountY;
                this.BushesEnabled = FNewBoy.BushesEnabled;
                this.nBush = FNewBoy.nBush;
                this.BushThicknessMapFile = FNewBoy.BushThicknessMapFile;
                this.BushDiffuseMapFile = FNewBoy.BushDiffuseMapFile;
                this.BushWidth = FNewBoy.BushWidth;
                this.BushHeight = FNewBoy.BushHeight;
                this.DiffuseR = FNewBoy.DiffuseR;
                this.DiffuseG = FNewBoy.DiffuseG;
                this.DiffuseB = FNewBoy.DiffuseB;
                this.EmissiveR = FNewBoy.EmissiveR;
                this.EmissiveG = FNewBoy.EmissiveG;
                this.EmissiveB = FNewBoy.EmissiveB;
            }

            // These native strings exist only for the CreateTerrainWithVegetation call and are
            // freed right after it.
            sbyte* HeightMap = Module1.ToNativeString(this.HeightMapFile);
            sbyte* BushThicknessMap = Module1.ToNativeString(this.BushThicknessMapFile);
            sbyte* BushTexture = Module1.ToNativeString(this.BushDiffuseMapFile);
            SColor32Bit Diffuse, Emissive;
            // With the defaults, diffuse (255,255,255) gives opaque white and emissive (0,0,0)
            // gives black, both with alpha 255.
            Module1.SetColor32Bit(&Diffuse, this.DiffuseR, this.DiffuseG, this.DiffuseB, 255);
            Module1.SetColor32Bit(&Emissive, this.EmissiveR, this.EmissiveG, this.EmissiveB, 255);
            Module1.CreateTerrainWithVegetation(this.pVegetationCreator, HeightMap, this.TerrainHeight, this.TileSize,
                this.TileCountX, this.TileCountY, this.BushesEnabled, this.nBush, BushThicknessMap, BushTexture,
                this.BushWidth, this.BushHeight, Diffuse, Emissive);
            Module1.ReleaseStringArray(&HeightMap);
            Module1.ReleaseStringArray(&BushThicknessMap);
            Module1.ReleaseStringArray(&BushTexture);
        }
    }
}
