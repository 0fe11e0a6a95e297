using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Telvilor.SiteKeeper;
using Telvilor.SiteKeeper.Localization;

namespace Telvilor.SiteKeeper.Dialogs
{
    partial class AboutDialog
    {
        #region Components

        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Label lblVisit;
        private System.Windows.Forms.LinkLabel lnkPage;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.RichTextBox rchTelvilorIntro;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.lblCopyright = new System.Windows.Forms.Label();
            this.lblVisit = new System.Windows.Forms.Label();
            this.lnkPage = new System.Windows.Forms.LinkLabel();
            this.btnOK = new System.Windows.Forms.Button();
            this.rchTelvilorIntro = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblCopyright.Location = new System.Drawing.Point(3, 109);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(232, 13);
            this.lblCopyright.TabIndex = 0;
            this.lblCopyright.Text = "Copyright © Telvilor Electronics LTD. 1981-2009 ";
            // 
            // lblVisit
            // 
            this.lblVisit.AutoSize = true;
            this.lblVisit.Location = new System.Drawing.Point(9, 70);
            this.lblVisit.Name = "lblVisit";
            this.lblVisit.Size = new System.Drawing.Size(98, 13);
            this.lblVisit.TabIndex = 2;
            this.lblVisit.Text = "Telvilor Home page";
            // 
            // lnkPage
            // 
            this.lnkPage.AutoSize = true;
            this.lnkPage.Location = new System.Drawing.Point(141, 70);
            this.lnkPage.Name = "lnkPage";
            this.lnkPage.Size = new System.Drawing.Size(171, 13);
            this.lnkPage.TabIndex = 3;
            this.lnkPage.TabStop = true;
            this.lnkPage.Text = "http://www.homepage.example";
            this.lnkPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPage_LinkClicked);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(237, 103);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rchTelvilorIntro
            // 
            this.rchTelvilorIntro.BackColor = System.Drawing.SystemColors.Control;
            this.rchTelvilorIntro.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rchTelvilorIntro.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.rchTelvilorIntro.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.rchTelvilorIntro.Location = new System.Drawing.Point(12, 12);
            this.rchTelvilorIntro.Name = "rchTelvilorIntro";
            this.rchTelvilorIntro.ReadOnly = true;
            this.rchTelvilorIntro.Size = new System.Drawing.Size(300, 42);
            this.rchTelvilorIntro.TabIndex = 1;
            this.rchTelvilorIntro.Text = "    SiteKeeper is aimed to logically group K-Nets (Rooms). Having grouped list of Ro" +
                "oms, SiteKeeper helps monitoring them from one place.";
            // 
            // AboutDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 130);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lnkPage);
            this.Controls.Add(this.lblVisit);
            this.Controls.Add(this.rchTelvilorIntro);
            this.Controls.Add(this.lblCopyright);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(333, 162);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(333, 162);
            this.Name = "AboutDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SiteKeeper - About";
            this.Load += new System.EventHandler(this.AboutDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
