/*
 * Collects the settings for a new terrain and its bushes, and hands them back to the caller
 * through public fields. The constructor loads the caller's values into the controls. The Create
 * button copies the controls back into those fields, sets CreateClicked and closes the form. So a
 * caller should read the fields only when CreateClicked is true. The bush checkbox turns the bush
 * controls on or off. The three Browse buttons share one file-picking handler, and the two color
 * panels share one color-picking handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VegetationCreator
{
    public class FNew : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown BushCountNumericUpDown;
        private System.Windows.Forms.Panel EmissiveColorPanel;
        private System.Windows.Forms.Panel DiffuseColorPanel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage TerrainTabPage;
        private System.Windows.Forms.TabPage BushTabPage;
        private System.Windows.Forms.TextBox HeightMap;
        private System.Windows.Forms.Button BrowseHeightMap;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown HeightNumericUpDown;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown TileSizeNumericUpDown;
        private System.Windows.Forms.NumericUpDown TileCountYNumericUpDown;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown TileCountXNumericUpDown;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox BushSwitch;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label BushThicknessMap;
        private System.Windows.Forms.TextBox BushThicknessMapTextBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button BrowseBushTexture;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox BushTextureTextBox;
        private System.Windows.Forms.Button BrowseBushThicknessMap;
        private System.Windows.Forms.NumericUpDown BushWidthNumericUpDown;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown BushHeightNumericUpDown;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button CreateButton;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// These result fields are written only by CreateButton_Click. The constructor's parameters
        /// have the same names and hide these fields, so the constructor fills the controls and
        /// leaves the fields at their defaults.
        /// </summary>
        public string HeightMapFile;
        public float TerrainHeight;
        public float TileSize;
        public ushort TileCountX;
        public ushort TileCountY;
        public bool BushesEnabled;
        public uint nBush;
        public string BushThicknessMapFile;
        public string BushDiffuseMapFile;
        public float BushWidth;
        public float BushHeight;
        public byte DiffuseR;
        public byte DiffuseG;
        public byte DiffuseB;
        public byte EmissiveR;
        public byte EmissiveG;
        public byte EmissiveB;
        
        /// <summary>
        /// Stays false if the form is closed any way other than the Create button, for example from
        /// the title bar.
        /// </summary>
        public bool CreateClicked;

        public FNew(string HeightMapFile, float TerrainHeight, float TileSize,
            ushort TileCountX, ushort TileCountY, bool BushesEnabled, uint nBush,
            string BushThicknessMapFile, string BushDiffuseMapFile,
            float BushWidth, float BushHeight,
            byte DiffuseR, byte DiffuseG, byte DiffuseB, 
            byte EmissiveR, byte EmissiveG, byte EmissiveB)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Setting NumericUpDown.Value outside the control's Minimum or Maximum throws
            // ArgumentOutOfRangeException. For example, a TileCountX of 0 is below Minimum 1, and
            // a BushWidth above 100 exceeds the default Maximum of 100 that the width box keeps.
            HeightMap.Text = HeightMapFile;
            HeightNumericUpDown.Value = (decimal)TerrainHeight;
            TileSizeNumericUpDown.Value = (decimal)TileSize;
            TileCountXNumericUpDown.Value = (decimal)TileCountX;
            TileCountYNumericUpDown.Value = (decimal)TileCountY;
            BushSwitch.Checked = BushesEnabled;
            // The handler is called directly because assigning Checked a value it already has
            // (false) raises no CheckedChanged event. The designer leaves both color panels
            // enabled, so without this call they would stay clickable with bushes off.
            BushSwitch_CheckedChanged(BushSwitch, new System.EventArgs());
            BushCountNumericUpDown.Value = (decimal) nBush;
            BushThicknessMapTextBox.Text = BushThicknessMapFile;
            BushTextureTextBox.Text = BushDiffuseMapFile;
            BushWidthNumericUpDown.Value = (decimal)BushWidth;
            BushHeightNumericUpDown.Value= (decimal)BushHeight;

            // The three-byte overload of FromArgb gives an opaque color (alpha 255). Only R, G and
            // B are read back later.
            Color DiffuseColor = Color.FromArgb(DiffuseR, DiffuseG, DiffuseB);
            DiffuseColorPanel.BackColor = DiffuseColor;
            
            Color EmissiveColor = Color.FromArgb(EmissiveR, EmissiveG, EmissiveB);
            EmissiveColorPanel.BackColor = EmissiveColor;

            CreateClicked = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is never created in InitializeComponent, so the null check
            // is what keeps this from failing.
            if( disposing )
            {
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
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TerrainTabPage = new System.Windows.Forms.TabPage();
            this.TileCountYNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.TileCountXNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.TileSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.HeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.HeightMap = new System.Windows.Forms.TextBox();
            this.BrowseHeightMap = new System.Windows.Forms.Button();
            this.BushTabPage = new System.Windows.Forms.TabPage();
            this.EmissiveColorPanel = new System.Windows.Forms.Panel();
            this.DiffuseColorPanel = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.BushCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.BushHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.BushWidthNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.BrowseBushTexture = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.BushTextureTextBox = new System.Windows.Forms.TextBox();
            this.BrowseBushThicknessMap = new System.Windows.Forms.Button();
            this.BushThicknessMap = new System.Windows.Forms.Label();
            this.BushThicknessMapTextBox = new System.Windows.Forms.TextBox();
            this.BushSwitch = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.CreateButton = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.TerrainTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TileCountYNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TileCountXNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TileSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeightNumericUpDown)).BeginInit();
            this.BushTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BushCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BushHeightNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BushWidthNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Terrain height map file:";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.TerrainTabPage);
            this.tabControl1.Controls.Add(this.BushTabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(285, 279);
            this.tabControl1.TabIndex = 1;
            // 
            // TerrainTabPage
            // 
            this.TerrainTabPage.Controls.Add(this.TileCountYNumericUpDown);
            this.TerrainTabPage.Controls.Add(this.label9);
            this.TerrainTabPage.Controls.Add(this.label10);
            this.TerrainTabPage.Controls.Add(this.TileCountXNumericUpDown);
            this.TerrainTabPage.Controls.Add(this.label8);
            this.TerrainTabPage.Controls.Add(this.TileSizeNumericUpDown);
            this.TerrainTabPage.Controls.Add(this.label7);
            this.TerrainTabPage.Controls.Add(this.HeightNumericUpDown);
            this.TerrainTabPage.Controls.Add(this.label6);
            this.TerrainTabPage.Controls.Add(this.HeightMap);
            this.TerrainTabPage.Controls.Add(this.BrowseHeightMap);
            this.TerrainTabPage.Controls.Add(this.label1);
            this.TerrainTabPage.Location = new System.Drawing.Point(4, 22);
            this.TerrainTabPage.Name = "TerrainTabPage";
            this.TerrainTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.TerrainTabPage.Size = new System.Drawing.Size(277, 253);
            this.TerrainTabPage.TabIndex = 0;
            this.TerrainTabPage.Text = "Terrain";
            this.TerrainTabPage.UseVisualStyleBackColor = true;
            // 
            // TileCountYNumericUpDown
            // 
            this.TileCountYNumericUpDown.Location = new System.Drawing.Point(105, 170);
            this.TileCountYNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TileCountYNumericUpDown.Name = "TileCountYNumericUpDown";
            this.TileCountYNumericUpDown.Size = new System.Drawing.Size(45, 20);
            this.TileCountYNumericUpDown.TabIndex = 18;
            this.TileCountYNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(82, 172);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 13);
            this.label9.TabIndex = 17;
            this.label9.Text = "Y:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 172);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 13);
            this.label10.TabIndex = 16;
            this.label10.Text = "X:";
            // 
            // TileCountXNumericUpDown
            // 
            this.TileCountXNumericUpDown.Location = new System.Drawing.Point(31, 170);
            this.TileCountXNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.TileCountXNumericUpDown.Name = "TileCountXNumericUpDown";
            this.TileCountXNumericUpDown.Size = new System.Drawing.Size(45, 20);
            this.TileCountXNumericUpDown.TabIndex = 15;
            this.TileCountXNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 153);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(57, 13);
            this.label8.TabIndex = 14;
            this.label8.Text = "Tile count:";
            // 
            // TileSizeNumericUpDown
            // 
            this.TileSizeNumericUpDown.Location = new System.Drawing.Point(11, 118);
            this.TileSizeNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.TileSizeNumericUpDown.Name = "TileSizeNumericUpDown";
            this.TileSizeNumericUpDown.Size = new System.Drawing.Size(120, 20);
            this.TileSizeNumericUpDown.TabIndex = 13;
            this.TileSizeNumericUpDown.Value = new decimal(new int[] {
            160,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 101);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Tile size:";
            // 
            // HeightNumericUpDown
            // 
            this.HeightNumericUpDown.DecimalPlaces = 1;
            this.HeightNumericUpDown.Location = new System.Drawing.Point(11, 68);
            this.HeightNumericUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.HeightNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.HeightNumericUpDown.Name = "HeightNumericUpDown";
            this.HeightNumericUpDown.Size = new System.Drawing.Size(120, 20);
            this.HeightNumericUpDown.TabIndex = 11;
            this.HeightNumericUpDown.Value = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Terrain height:";
            // 
            // HeightMap
            // 
            this.HeightMap.Location = new System.Drawing.Point(11, 20);
            this.HeightMap.Name = "HeightMap";
            this.HeightMap.Size = new System.Drawing.Size(172, 20);
            this.HeightMap.TabIndex = 2;
            // 
            // BrowseHeightMap
            // 
            this.BrowseHeightMap.Location = new System.Drawing.Point(189, 17);
            this.BrowseHeightMap.Name = "BrowseHeightMap";
            this.BrowseHeightMap.Size = new System.Drawing.Size(75, 23);
            this.BrowseHeightMap.TabIndex = 1;
            this.BrowseHeightMap.Text = "Browse...";
            this.BrowseHeightMap.UseVisualStyleBackColor = true;
            this.BrowseHeightMap.Click += new System.EventHandler(this.BrowseHeightMap_Click);
            // 
            // BushTabPage
            // 
            this.BushTabPage.Controls.Add(this.EmissiveColorPanel);
            this.BushTabPage.Controls.Add(this.DiffuseColorPanel);
            this.BushTabPage.Controls.Add(this.label5);
            this.BushTabPage.Controls.Add(this.label4);
            this.BushTabPage.Controls.Add(this.BushCountNumericUpDown);
            this.BushTabPage.Controls.Add(this.label3);
            this.BushTabPage.Controls.Add(this.BushHeightNumericUpDown);
            this.BushTabPage.Controls.Add(this.label2);
            this.BushTabPage.Controls.Add(this.BushWidthNumericUpDown);
            this.BushTabPage.Controls.Add(this.label14);
            this.BushTabPage.Controls.Add(this.label13);
            this.BushTabPage.Controls.Add(this.BrowseBushTexture);
            this.BushTabPage.Controls.Add(this.label12);
            this.BushTabPage.Controls.Add(this.BushTextureTextBox);
            this.BushTabPage.Controls.Add(this.BrowseBushThicknessMap);
            this.BushTabPage.Controls.Add(this.BushThicknessMap);
            this.BushTabPage.Controls.Add(this.BushThicknessMapTextBox);
            this.BushTabPage.Controls.Add(this.BushSwitch);
            this.BushTabPage.Controls.Add(this.label11);
            this.BushTabPage.Location = new System.Drawing.Point(4, 22);
            this.BushTabPage.Name = "BushTabPage";
            this.BushTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.BushTabPage.Size = new System.Drawing.Size(277, 253);
            this.BushTabPage.TabIndex = 1;
            this.BushTabPage.Text = "Bushes";
            this.BushTabPage.UseVisualStyleBackColor = true;
            // 
            // EmissiveColorPanel
            // 
            this.EmissiveColorPanel.BackColor = System.Drawing.Color.Black;
            this.EmissiveColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EmissiveColorPanel.Location = new System.Drawing.Point(218, 199);
            this.EmissiveColorPanel.Name = "EmissiveColorPanel";
            this.EmissiveColorPanel.Size = new System.Drawing.Size(48, 48);
            this.EmissiveColorPanel.TabIndex = 18;
            this.EmissiveColorPanel.Click += new System.EventHandler(this.ColorClick);
            // 
            // DiffuseColorPanel
            // 
            this.DiffuseColorPanel.BackColor = System.Drawing.Color.White;
            this.DiffuseColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DiffuseColorPanel.Location = new System.Drawing.Point(81, 199);
            this.DiffuseColorPanel.Name = "DiffuseColorPanel";
            this.DiffuseColorPanel.Size = new System.Drawing.Size(48, 48);
            this.DiffuseColorPanel.TabIndex = 17;
            this.DiffuseColorPanel.Click += new System.EventHandler(this.ColorClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(135, 214);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "Emissive color:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 214);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 15;
            this.label4.Text = "Diffuse color:";
            // 
            // BushCountNumericUpDown
            // 
            this.BushCountNumericUpDown.Enabled = false;
            this.BushCountNumericUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.BushCountNumericUpDown.Location = new System.Drawing.Point(73, 33);
            this.BushCountNumericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.BushCountNumericUpDown.Name = "BushCountNumericUpDown";
            this.BushCountNumericUpDown.Size = new System.Drawing.Size(60, 20);
            this.BushCountNumericUpDown.TabIndex = 14;
            this.BushCountNumericUpDown.Value = new decimal(new int[] {
            2500,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 35);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Bush count:";
            // 
            // BushHeightNumericUpDown
            // 
            this.BushHeightNumericUpDown.DecimalPlaces = 2;
            this.BushHeightNumericUpDown.Enabled = false;
            this.BushHeightNumericUpDown.Location = new System.Drawing.Point(149, 173);
            this.BushHeightNumericUpDown.Name = "BushHeightNumericUpDown";
            this.BushHeightNumericUpDown.Size = new System.Drawing.Size(45, 20);
            this.BushHeightNumericUpDown.TabIndex = 12;
            this.BushHeightNumericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(104, 175);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Height:";
            // 
            // BushWidthNumericUpDown
            // 
            this.BushWidthNumericUpDown.DecimalPlaces = 2;
            this.BushWidthNumericUpDown.Enabled = false;
            this.BushWidthNumericUpDown.Location = new System.Drawing.Point(53, 173);
            this.BushWidthNumericUpDown.Name = "BushWidthNumericUpDown";
            this.BushWidthNumericUpDown.Size = new System.Drawing.Size(45, 20);
            this.BushWidthNumericUpDown.TabIndex = 10;
            this.BushWidthNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(9, 175);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(38, 13);
            this.label14.TabIndex = 9;
            this.label14.Text = "Width:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(3, 157);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(55, 13);
            this.label13.TabIndex = 8;
            this.label13.Text = "Bush size:";
            // 
            // BrowseBushTexture
            // 
            this.BrowseBushTexture.Enabled = false;
            this.BrowseBushTexture.Location = new System.Drawing.Point(194, 119);
            this.BrowseBushTexture.Name = "BrowseBushTexture";
            this.BrowseBushTexture.Size = new System.Drawing.Size(75, 23);
            this.BrowseBushTexture.TabIndex = 7;
            this.BrowseBushTexture.Text = "Browse...";
            this.BrowseBushTexture.UseVisualStyleBackColor = true;
            this.BrowseBushTexture.Click += new System.EventHandler(this.BrowseHeightMap_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 105);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(69, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Bush texture:";
            // 
            // BushTextureTextBox
            // 
            this.BushTextureTextBox.Enabled = false;
            this.BushTextureTextBox.Location = new System.Drawing.Point(6, 121);
            this.BushTextureTextBox.Name = "BushTextureTextBox";
            this.BushTextureTextBox.Size = new System.Drawing.Size(182, 20);
            this.BushTextureTextBox.TabIndex = 5;
            // 
            // BrowseBushThicknessMap
            // 
            this.BrowseBushThicknessMap.Enabled = false;
            this.BrowseBushThicknessMap.Location = new System.Drawing.Point(194, 71);
            this.BrowseBushThicknessMap.Name = "BrowseBushThicknessMap";
            this.BrowseBushThicknessMap.Size = new System.Drawing.Size(75, 23);
            this.BrowseBushThicknessMap.TabIndex = 4;
            this.BrowseBushThicknessMap.Text = "Browse...";
            this.BrowseBushThicknessMap.UseVisualStyleBackColor = true;
            this.BrowseBushThicknessMap.Click += new System.EventHandler(this.BrowseHeightMap_Click);
            // 
            // BushThicknessMap
            // 
            this.BushThicknessMap.AutoSize = true;
            this.BushThicknessMap.Location = new System.Drawing.Point(3, 57);
            this.BushThicknessMap.Name = "BushThicknessMap";
            this.BushThicknessMap.Size = new System.Drawing.Size(105, 13);
            this.BushThicknessMap.TabIndex = 3;
            this.BushThicknessMap.Text = "Bush thickness map:";
            // 
            // BushThicknessMapTextBox
            // 
            this.BushThicknessMapTextBox.Enabled = false;
            this.BushThicknessMapTextBox.Location = new System.Drawing.Point(6, 73);
            this.BushThicknessMapTextBox.Name = "BushThicknessMapTextBox";
            this.BushThicknessMapTextBox.Size = new System.Drawing.Size(182, 20);
            this.BushThicknessMapTextBox.TabIndex = 2;
            // 
            // BushSwitch
            // 
            this.BushSwitch.AutoSize = true;
            this.BushSwitch.Location = new System.Drawing.Point(54, 5);
            this.BushSwitch.Name = "BushSwitch";
            this.BushSwitch.Size = new System.Drawing.Size(65, 17);
            this.BushSwitch.TabIndex = 1;
            this.BushSwitch.Text = "Enabled";
            this.BushSwitch.UseVisualStyleBackColor = true;
            this.BushSwitch.CheckedChanged += new System.EventHandler(this.BushSwitch_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(3, 6);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(45, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Bushes:";
            // 
            // CreateButton
            // 
            this.CreateButton.Location = new System.Drawing.Point(198, 285);
            this.CreateButton.Name = "CreateButton";
            this.CreateButton.Size = new System.Drawing.Size(75, 23);
            this.CreateButton.TabIndex = 2;
            this.CreateButton.Text = "Create";
            this.CreateButton.UseVisualStyleBackColor = true;
            this.CreateButton.Click += new System.EventHandler(this.CreateButton_Click);
            // 
            // FNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(285, 320);
            this.Controls.Add(this.CreateButton);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FNew";
            this.ShowInTaskbar = false;
            this.Text = "Create a new terrain with vegetation";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FNew_HelpButtonClicked);
            this.tabControl1.ResumeLayout(false);
            this.TerrainTabPage.ResumeLayout(false);
            this.TerrainTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TileCountYNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TileCountXNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TileSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeightNumericUpDown)).EndInit();
            this.BushTabPage.ResumeLayout(false);
            this.BushTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BushCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BushHeightNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BushWidthNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void label7_Click(object sender, System.EventArgs e)
        
        {
        
        }

        /// <summary>
        /// Serves all three Browse buttons. The sender decides which text box gets the chosen path.
        /// </summary>
        private void BrowseHeightMap_Click(object sender, System.EventArgs e)
        {
            using(OpenFileDialog OFD = new OpenFileDialog())
            {
                OFD.RestoreDirectory = true;
                // The filter string alternates description and pattern, separated by '|'. Within
                // one entry, patterns are separated by ';'.
                OFD.Filter = "All supported file formats (*.png, *.bmp, *.tga, *.jpg, *.dds, *.ppm, *dib)|"
                    + "*.png;*.bmp;*.tga;*.jpg;*.dds;*.ppm;*dib|"
                    + "Portable network graphics (*.png)|*.png|"
                    + "Microsoft Bitmaps (*.bmp)|*.bmp|"
                    + "Truevision Targa files (*.tga)|*.tga|"
                    + "JPEG image files (*.jpg)|*.jpg|"
                    + "Direct Draw surfaces (*.dds)|*.dds|"
                    + "Portable pixmap files (*.ppm)|*.ppm|"
                    + "Device independent bitmaps (*.dib)|*.dib|"
                    + "All files|*.*";

                // On Cancel or close, every text box keeps its current path.
                if(OFD.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                if(sender == this.BrowseHeightMap)
                {
                    this.HeightMap.Text = OFD.FileName;
                }
                else if(sender == this.BrowseBushThicknessMap)
                {
                    this.BushThicknessMapTextBox.Text = OFD.FileName;
                }
                else if(sender == this.BrowseBushTexture)
                {
                    this.BushTextureTextBox.Text = OFD.FileName;
                }
            }
        }

        /// <summary>
        /// Copies every control back into the public fields, even when bushes are disabled, so the
        /// bush fields always hold the last values shown. The decimal-to-integer casts drop any
        /// fraction, but the count boxes have zero decimal places, so their values are already
        /// whole numbers.
        /// </summary>
        private void CreateButton_Click(object sender, System.EventArgs e)
        {
            this.HeightMapFile = this.HeightMap.Text;
            this.TerrainHeight = (float)this.HeightNumericUpDown.Value;
            this.TileSize = (float)this.TileSizeNumericUpDown.Value;
            this.TileCountX = (ushort)this.TileCountXNumericUpDown.Value;
            this.TileCountY = (ushort)this.TileCountYNumericUpDown.Value;
            this.BushesEnabled = this.BushSwitch.Checked;
            this.nBush = (uint)this.BushCountNumericUpDown.Value;
            this.BushThicknessMapFile = this.BushThicknessMapTextBox.Text;
            this.BushDiffuseMapFile = this.BushTextureTextBox.Text;
            this.BushWidth = (float)this.BushWidthNumericUpDown.Value;
            this.BushHeight = (float) this.BushHeightNumericUpDown.Value;
            // Colors come from the panels' BackColor, the only place a picked color is stored.
            // Alpha is not kept.
            this.DiffuseR = this.DiffuseColorPanel.BackColor.R;
            this.DiffuseG = this.DiffuseColorPanel.BackColor.G;
            this.DiffuseB = this.DiffuseColorPanel.BackColor.B;
            this.EmissiveR = this.EmissiveColorPanel.BackColor.R;
            this.EmissiveG = this.EmissiveColorPanel.BackColor.G;
            this.EmissiveB = this.EmissiveColorPanel.BackColor.B;
            // Set before Close so the flag is already true when control returns to the code that
            // showed the form.
            this.CreateClicked = true;
            this.Close();
        }

        /// <summary>
        /// Every bush-related control, including both color panels, follows the checkbox state. The
        /// checkbox itself stays enabled so bushes can be switched back on.
        /// </summary>
        private void BushSwitch_CheckedChanged(object sender, System.EventArgs e)
        {
            this.BushCountNumericUpDown.Enabled = this.BushSwitch.Checked;
            this.BushThicknessMapTextBox.Enabled = this.BushSwitch.Checked;
            this.BrowseBushThicknessMap.Enabled = this.BushSwitch.Checked;
            this.BushTextureTextBox.Enabled = this.BushSwitch.Checked;
            this.BrowseBushTexture.Enabled = this.BushSwitch.Checked;
            this.BushWidthNumericUpDown.Enabled = this.BushSwitch.Checked;
            this.BushHeightNumericUpDown.Enabled = this.BushSwitch.Checked;
            this.DiffuseColorPanel.Enabled = this.BushSwitch.Checked;
            this.EmissiveColorPanel.Enabled = this.BushSwitch.Checked;
        }

        /// <summary>
        /// Any sender other than the diffuse panel is treated as the emissive panel. Only these two
        /// panels are wired to this handler.
        /// </summary>
        private void ColorClick(object sender, System.EventArgs e)
        {
            Panel CPanel;
            if (sender == this.DiffuseColorPanel)
            {
                CPanel = this.DiffuseColorPanel;
            }
            else
            {
                CPanel = this.EmissiveColorPanel;
            }

            using(ColorDialog CD = new ColorDialog())
            {
                // The dialog opens on the panel's current color. The panel's BackColor is then set
                // from CD.Color whatever ShowDialog returns.
                CD.Color = CPanel.BackColor;
                CD.ShowDialog();
                CPanel.BackColor = CD.Color;
            }
        }

        private void FNew_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            using(FHelp HelpForm = new FHelp())
            {
                HelpForm.ShowDialog();
            }
            // Setting Cancel stops the form's default help-button behaviour, so the help form is
            // the only response to the click.
            e.Cancel = true;
        }
    }
}
