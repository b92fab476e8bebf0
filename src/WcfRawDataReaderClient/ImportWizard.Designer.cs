using System;
using System.Drawing;
using System.Windows.Forms;
using WcfRawDataReaderClient.Properties;

namespace WcfRawDataReaderClient {
    internal partial class ImportWizard {
        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.headerPanel = new System.Windows.Forms.Panel();
            this.wizardGraphicPictureBox = new System.Windows.Forms.PictureBox();
            this.pageSubtitleLabel = new System.Windows.Forms.Label();
            this.pageTitleLabel = new System.Windows.Forms.Label();
            this.headerBottomEdgePanel = new System.Windows.Forms.Panel();
            this.pageTopEdgePanel = new System.Windows.Forms.Panel();
            this.buttonBarPanel = new System.Windows.Forms.Panel();
            this.backButton = new System.Windows.Forms.Button();
            this.buttonSpacerPanel2 = new System.Windows.Forms.Panel();
            this.nextButton = new System.Windows.Forms.Button();
            this.buttonSpacerPanel1 = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.buttonBarTopEdgePanel = new System.Windows.Forms.Panel();
            this.pageBottomEdgePanel = new System.Windows.Forms.Panel();
            this.pagePanel = new System.Windows.Forms.Panel();
            this.headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wizardGraphicPictureBox)).BeginInit();
            this.buttonBarPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerPanel
            // 
            this.headerPanel.BackColor = System.Drawing.Color.FromArgb( ( (int)( ( (byte)( 206 ) ) ) ), ( (int)( ( (byte)( 235 ) ) ) ), ( (int)( ( (byte)( 234 ) ) ) ) );
            this.headerPanel.Controls.Add( this.wizardGraphicPictureBox );
            this.headerPanel.Controls.Add( this.pageSubtitleLabel );
            this.headerPanel.Controls.Add( this.pageTitleLabel );
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point( 0, 0 );
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size( 518, 58 );
            this.headerPanel.TabIndex = 0;
            // 
            // wizardGraphicPictureBox
            // 
            this.wizardGraphicPictureBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.wizardGraphicPictureBox.Image = global::WcfRawDataReaderClient.Properties.Resources.wizard_bar;
            this.wizardGraphicPictureBox.Location = new System.Drawing.Point( 418, 0 );
            this.wizardGraphicPictureBox.Name = "wizardGraphicPictureBox";
            this.wizardGraphicPictureBox.Size = new System.Drawing.Size( 100, 58 );
            this.wizardGraphicPictureBox.TabIndex = 2;
            this.wizardGraphicPictureBox.TabStop = false;
            // 
            // pageSubtitleLabel
            // 
            this.pageSubtitleLabel.Location = new System.Drawing.Point( 28, 25 );
            this.pageSubtitleLabel.Name = "pageSubtitleLabel";
            this.pageSubtitleLabel.Size = new System.Drawing.Size( 362, 26 );
            this.pageSubtitleLabel.TabIndex = 1;
            this.pageSubtitleLabel.Text = "The data for each run is stored in a separate .RAW folder, usually all within the" +
                " same parent folder.";
            // 
            // pageTitleLabel
            // 
            this.pageTitleLabel.AutoSize = true;
            this.pageTitleLabel.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.pageTitleLabel.Location = new System.Drawing.Point( 16, 8 );
            this.pageTitleLabel.Name = "pageTitleLabel";
            this.pageTitleLabel.Size = new System.Drawing.Size( 120, 13 );
            this.pageTitleLabel.TabIndex = 0;
            this.pageTitleLabel.Text = "Select your samples";
            // 
            // headerBottomEdgePanel
            // 
            this.headerBottomEdgePanel.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.headerBottomEdgePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerBottomEdgePanel.Location = new System.Drawing.Point( 0, 58 );
            this.headerBottomEdgePanel.Name = "headerBottomEdgePanel";
            this.headerBottomEdgePanel.Size = new System.Drawing.Size( 518, 1 );
            this.headerBottomEdgePanel.TabIndex = 1;
            // 
            // pageTopEdgePanel
            // 
            this.pageTopEdgePanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.pageTopEdgePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pageTopEdgePanel.Location = new System.Drawing.Point( 0, 59 );
            this.pageTopEdgePanel.Name = "pageTopEdgePanel";
            this.pageTopEdgePanel.Size = new System.Drawing.Size( 518, 1 );
            this.pageTopEdgePanel.TabIndex = 2;
            // 
            // buttonBarPanel
            // 
            this.buttonBarPanel.Controls.Add( this.backButton );
            this.buttonBarPanel.Controls.Add( this.buttonSpacerPanel2 );
            this.buttonBarPanel.Controls.Add( this.nextButton );
            this.buttonBarPanel.Controls.Add( this.buttonSpacerPanel1 );
            this.buttonBarPanel.Controls.Add( this.cancelButton );
            this.buttonBarPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonBarPanel.Location = new System.Drawing.Point( 0, 336 );
            this.buttonBarPanel.Name = "buttonBarPanel";
            this.buttonBarPanel.Padding = new System.Windows.Forms.Padding( 11 );
            this.buttonBarPanel.Size = new System.Drawing.Size( 518, 45 );
            this.buttonBarPanel.TabIndex = 3;
            // 
            // backButton
            // 
            this.backButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.backButton.Location = new System.Drawing.Point( 258, 11 );
            this.backButton.Name = "backButton";
            this.backButton.Size = new System.Drawing.Size( 75, 23 );
            this.backButton.TabIndex = 0;
            this.backButton.Text = "< &Back";
            this.backButton.UseVisualStyleBackColor = true;
            this.backButton.Click += new System.EventHandler( this.backButton_Click );
            // 
            // buttonSpacerPanel2
            // 
            this.buttonSpacerPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonSpacerPanel2.Location = new System.Drawing.Point( 333, 11 );
            this.buttonSpacerPanel2.Name = "buttonSpacerPanel2";
            this.buttonSpacerPanel2.Size = new System.Drawing.Size( 6, 23 );
            this.buttonSpacerPanel2.TabIndex = 1;
            // 
            // nextButton
            // 
            this.nextButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.nextButton.Location = new System.Drawing.Point( 339, 11 );
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size( 75, 23 );
            this.nextButton.TabIndex = 2;
            this.nextButton.Text = "&Next >";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler( this.nextButton_Click );
            // 
            // buttonSpacerPanel1
            // 
            this.buttonSpacerPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonSpacerPanel1.Location = new System.Drawing.Point( 414, 11 );
            this.buttonSpacerPanel1.Name = "buttonSpacerPanel1";
            this.buttonSpacerPanel1.Size = new System.Drawing.Size( 18, 23 );
            this.buttonSpacerPanel1.TabIndex = 3;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.cancelButton.Location = new System.Drawing.Point( 432, 11 );
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size( 75, 23 );
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // buttonBarTopEdgePanel
            // 
            this.buttonBarTopEdgePanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.buttonBarTopEdgePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonBarTopEdgePanel.Location = new System.Drawing.Point( 0, 335 );
            this.buttonBarTopEdgePanel.Name = "buttonBarTopEdgePanel";
            this.buttonBarTopEdgePanel.Size = new System.Drawing.Size( 518, 1 );
            this.buttonBarTopEdgePanel.TabIndex = 4;
            // 
            // pageBottomEdgePanel
            // 
            this.pageBottomEdgePanel.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.pageBottomEdgePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pageBottomEdgePanel.Location = new System.Drawing.Point( 0, 334 );
            this.pageBottomEdgePanel.Name = "pageBottomEdgePanel";
            this.pageBottomEdgePanel.Size = new System.Drawing.Size( 518, 1 );
            this.pageBottomEdgePanel.TabIndex = 2;
            // 
            // pagePanel
            // 
            this.pagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pagePanel.Location = new System.Drawing.Point( 0, 60 );
            this.pagePanel.Name = "pagePanel";
            this.pagePanel.Padding = new System.Windows.Forms.Padding( 26, 11, 26, 11 );
            this.pagePanel.Size = new System.Drawing.Size( 518, 274 );
            this.pagePanel.TabIndex = 1;
            // 
            // ImportWizard
            // 
            this.AcceptButton = this.nextButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size( 518, 381 );
            this.ControlBox = false;
            this.Controls.Add( this.pagePanel );
            this.Controls.Add( this.pageBottomEdgePanel );
            this.Controls.Add( this.buttonBarTopEdgePanel );
            this.Controls.Add( this.buttonBarPanel );
            this.Controls.Add( this.pageTopEdgePanel );
            this.Controls.Add( this.headerBottomEdgePanel );
            this.Controls.Add( this.headerPanel );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Import Waters .RAW Data";
            this.Load += new System.EventHandler( this.ImportWizard_Load );
            this.headerPanel.ResumeLayout( false );
            this.headerPanel.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.wizardGraphicPictureBox ) ).EndInit();
            this.buttonBarPanel.ResumeLayout( false );
            this.ResumeLayout( false );
        }

        #region Implementation

        private Panel headerPanel;
        private Label pageTitleLabel;
        private PictureBox wizardGraphicPictureBox;
        private System.ComponentModel.IContainer components;
        private Label pageSubtitleLabel;
        private Panel headerBottomEdgePanel;
        private Panel pageTopEdgePanel;
        private Panel buttonBarPanel;
        private Button backButton;
        private Panel buttonSpacerPanel2;
        private Button nextButton;
        private Panel buttonSpacerPanel1;
        private Button cancelButton;
        private Panel buttonBarTopEdgePanel;
        private Panel pageBottomEdgePanel;
        private Panel pagePanel;

        #endregion

    }
}
