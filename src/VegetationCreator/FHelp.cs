/*
 * Displays a help page. A web browser control, docked inside a sunken panel that fills the form
 * with 7-pixel padding, loads Help.htm from the application's startup folder. The constructor
 * builds this layout through InitializeComponent, and Dispose releases the components container
 * before the base form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VegetationCreator
{
    /// <summary>
    /// Класс формы для отображения справки.
    /// </summary>
    public class FHelp : System.Windows.Forms.Form
    {
        /// <summary>
        /// Компонент для отображения web страницы.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser1;

        /// <summary>
        /// Панель.
        /// </summary>
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Необходимая переменная конструктора.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public FHelp()
        {
            // Требуется для поддержки конструктора форм Windows
            InitializeComponent();
        }

        /// <summary>
        /// Создание и настройка элементов формы.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser1 = new WebBrowser();
            this.panel1 = new Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = DockStyle.Fill;
            this.webBrowser1.Location = new Point(0, 0);
            this.webBrowser1.MinimumSize = new Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new Size(630, 399);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Url = new System.Uri(Application.StartupPath + "\\Help.htm", UriKind.Absolute);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(7, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(634, 403);
            this.panel1.TabIndex = 1;
            // 
            // FHelp
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(648, 417);
            this.Controls.Add(this.panel1);
            base.Name = "FHelp";
            this.Padding = new Padding(7);
            base.Text = "FHelp";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When not called from Dispose(), only the base form is cleaned up and the components
            // container is left untouched.
            if (!disposing)
            {
                base.Dispose(false);
                return;
            }
            try
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            finally
            {
                // Runs even if disposing the components throws, so the form itself is always
                // released.
                base.Dispose(true);
            }
        }
    }
}
