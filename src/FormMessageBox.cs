/*
 * Builds a borderless Windows Forms dialog that takes the place of the standard message box. The
 * constructor picks an icon bitmap and one of eight size presets, then creates every control in
 * code: a title label and a clickable "X" label forming the top row, the scaled icon, the message
 * label and zero, one or two buttons. Button clicks record a DialogResult in Result and close the
 * form. Show creates the dialog, runs it modally and returns Result, which stays DialogResult.None
 * when the dialog is closed through the X label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Install_BillardSetup.Properties;

namespace Install_BillardSetup
{
    /// <summary>
    /// Our own MassageBox (form) call:       Install_BillardSetup.FormMessageBox
    /// </summary>
    /// Call FormMessageBox.Show(int S, string message, string title ,string buttons="OK", MessageBoxIcon ICON) 
    /// 
    /// S - 1-7 is own MessageBox size (any other value -> smallest size)
    /// message - message to user
    /// title - message headline 
    /// 
    /// buttons = "OK" - OK button only
    /// buttons = "OKCANCEL" - OK + Cancel buttons
    /// buttons = "YESNO" - OK + cancel buttons, but text is "YES" and "NO"
    /// note: there is no icon for delete ("trashcan") in the DLL
    ///
    /// MessageBoxIcon from the standard DLL
    /// None - no icon
    /// Asterisk "Information"
    /// Hand - "Error"
    /// Exclamation - "Warning"
    /// Question - "Question"
    /// 
    /// Return from Show -- Result = OK, Cancel, Yes, No
    /// 
    public class FormMessageBox : Form
    {
        // Properties //------------------------------------------------------------------------------------//
        
        private Label TitelLabel;
        private PictureBox MessageIcon;
        private Label KrydsTitelLabel;
        private Label MessageLabel;
        private Button OkButton;
        private Button CancelButton;

        int W;                          // Form width
        int H;                          // Form height
        /// <summary>
        /// PosW is both the width of the title label and the x position of the X label, so PosW +
        /// PosWK = W and the two labels fill the top row exactly.
        /// </summary>
        int PosW;                       // Label position x
        int PosWK;                      // Label width
        int PosH;                       // Label position y
        /// <summary>
        /// Font size in points for the title, message and buttons; the X label uses TextS + 3.
        /// </summary>
        int TextS;
        Image IconImage;
        
        int SC;                        // Icon width and Height
        int LWSC;                       // Label Message width
        /// <summary>
        /// Height of the message label, paired with LWSC as its width.
        /// </summary>
        int LHSC;
        private System.ComponentModel.IContainer components;
        public DialogResult Result { get; private set; }
        /// <summary>
        /// Both button texts stay empty when the buttons string matches none of the known values.
        /// </summary>
        string titel = "";
        string OK_Text = "";
        string CANCEL_Text = "";


        // Constructor //-----------------------------------------------------------//
        /// <summary>
        /// Create New Message box
        /// </summary>
        /// <param name="S">size 1-7</param>
        /// <param name="message">message Text</param>
        /// <param name="title"> Message box titel</param>
        /// <param name="buttons">OK,OKCANCEL,YESNO</param>
        /// <param name="ICON">Icon Use Standard messge icon type from DLL</param>
        public FormMessageBox(int S, string message, string title, string buttons, MessageBoxIcon ICON)
        {
            // set ICON image
            IconImage = new System.Drawing.Bitmap(Resources.Information);
            // Any other value, None included, keeps the Information image assigned just above.
            if (ICON == MessageBoxIcon.Asterisk) { IconImage = new System.Drawing.Bitmap(Resources.Information); }
            if (ICON == MessageBoxIcon.Hand) { IconImage = new System.Drawing.Bitmap(Resources.Error); }
            if (ICON == MessageBoxIcon.Exclamation) { IconImage = new System.Drawing.Bitmap(Resources.Warning); }
            if (ICON == MessageBoxIcon.Question) { IconImage = new System.Drawing.Bitmap(Resources.Question); }
            // Size
            switch (S)
            {
                // Example for preset 2: a 600×250 form, a title label 565 wide, the X label at x
                // 565 and 35 wide, a 35-pixel top row, 14-point text, a 75×75 icon and a 400×100
                // message label.
                case 1: W = 500; H = 200; PosWK = 30; PosW = W - PosWK; PosH = 30; TextS = 11; SC = 50; LWSC = 350; LHSC = 75; break;
                case 2: W = 600; H = 250; PosWK = 35; PosW = W - PosWK; PosH = 35; TextS = 14; SC = 75; LWSC = 400; LHSC = 100; break;
                case 3: W = 700; H = 300; PosWK = 40; PosW = W - PosWK; PosH = 40; TextS = 16; SC = 100; LWSC = 475; LHSC = 125; break;
                case 4: W = 800; H = 350; PosWK = 45; PosW = W - PosWK; PosH = 45; TextS = 19; SC = 125; LWSC = 550; LHSC = 150; break;
                case 5: W = 900; H = 400; PosWK = 50; PosW = W - PosWK; PosH = 50; TextS = 22; SC = 150; LWSC = 600; LHSC = 175; break;
                case 6: W = 1000; H = 450; PosWK = 55; PosW = W - PosWK; PosH = 55; TextS = 26; SC = 175; LWSC = 650; LHSC = 200; break;
                case 7: W = 1100; H = 500; PosWK = 60; PosW = W - PosWK; PosH = 60; TextS = 28; SC = 200; LWSC = 700; LHSC = 225; break;
                // Any S outside 1 to 7, including 0 and negative values, falls here and gets the
                // smallest 400×150 layout.
                default: W = 400; H = 150; PosWK = 25; PosW = W - PosWK; PosH = 25; TextS = 9; SC = 25; LWSC = 300; LHSC = 50; break;
            }
            Size s = new Size(SC, SC);
            IconImage = resizeImage(IconImage, SC, SC, 96, 96);   // Resize Icon
            titel = title;  // Message Box Title
            this.Text = title;  // Window title (above border)
            this.Size = new System.Drawing.Size(W, H);   // size is based on user size (1-7)
            // Only the later assignment takes effect, so the form has no system caption; the title
            // and X labels stand in for it.
            this.FormBorderStyle = FormBorderStyle.FixedDialog; // Form can NOT be resized
            this.FormBorderStyle = FormBorderStyle.None; // No border around High, Width
            this.StartPosition = FormStartPosition.CenterScreen; // (Form allways open in center
            this.MaximizeBox = false; // No maximize
            this.MinimizeBox = false; // No minimaze        
            // Matching ignores case, so "okcancel" behaves like "OKCANCEL"; a null buttons string
            // throws here.
            switch (buttons.ToUpper())
            {
                case "OK": OK_Text = "OK"; break;
                case "OKCANCEL": OK_Text = "OK"; CANCEL_Text = "CANCEL"; break;
                case "YESNO": OK_Text = "YES"; CANCEL_Text = "NO"; break;
            }

            // Message Box Title LABEL
            TitelLabel = new Label()
            {
                Text = titel,
                Font = new Font("Segoe UI", TextS),
                BackColor = System.Drawing.SystemColors.Desktop,
                AutoSize = false,
                Size = new System.Drawing.Size(PosW, PosH),
                Location = new Point(0, 0),
                TextAlign = ContentAlignment.MiddleLeft
            };
            // Clicking this label closes the form without setting Result, so Show then returns
            // DialogResult.None.
            KrydsTitelLabel = new Label()
            {
                Text = "X",
                Font = new Font("Segoe UI", TextS + 3),
                BackColor = System.Drawing.Color.White,
                ForeColor = System.Drawing.Color.Black,
                AutoSize = false,
                Size = new System.Drawing.Size(PosWK, PosH),
                Location = new Point(PosW, 0),
                TextAlign = ContentAlignment.MiddleCenter
            };
            KrydsTitelLabel.MouseHover += (sender, e) => { KrydsTitelLabel.BackColor = System.Drawing.Color.Red; KrydsTitelLabel.ForeColor = System.Drawing.Color.White; };
            KrydsTitelLabel.MouseLeave += (sender, e) => { KrydsTitelLabel.BackColor = System.Drawing.Color.White; KrydsTitelLabel.ForeColor = System.Drawing.Color.Black; };
            KrydsTitelLabel.Click += (sender, e) => { Close(); }; // exit window

            // Message Box MASSEGE Icon 
            MessageIcon = new PictureBox() { Location = new Point(ClientSize.Width / 12, ClientSize.Height / 2 - IconImage.Height / 3), Size = s, Image = IconImage };

            //Message Box LABEL Message Text 
            MessageLabel = new Label()
            {
                Text = message,
                Font = new Font("Segoe UI", TextS),
                BackColor = System.Drawing.SystemColors.Control,
                Size = new Size(LWSC, LHSC),
                Location = new Point(ClientSize.Width / 2 - ClientSize.Width / 6, ClientSize.Height / 2 - ClientSize.Height / 8)
            };
            MessageLabel.TextAlign = ContentAlignment.TopLeft;

            // Message Box OK button
            OkButton = new Button()
            {
                Text = OK_Text,
                Font = new Font("Segoe UI", TextS),
                AutoSize = true,
                Location = new Point(ClientSize.Width / 8, ClientSize.Height - ClientSize.Height / 8)
            };
            // Result follows the button text: "OK" gives OK and "YES" gives Yes; the click closes
            // the form in both cases.
            OkButton.Click += (sender, e) =>
            {
                if (OK_Text == "OK") { Result = DialogResult.OK; }
                if (OK_Text == "YES") { Result = DialogResult.Yes; }
                Close();
            };
            OkButton.MouseHover += (sender, e) => { OkButton.BackColor = System.Drawing.Color.LightGray; };
            OkButton.MouseLeave += (sender, e) => { OkButton.BackColor = System.Drawing.Color.White; };
            // Keyboard focus gets the same highlight as the mouse, so tabbing between buttons
            // shows which one is active.
            OkButton.Enter += (sender, e) => { OkButton.BackColor = System.Drawing.Color.LightGray; };
            OkButton.Leave += (sender, e) => { OkButton.BackColor = System.Drawing.Color.White; };
            

            // Message Box CANCEL button
            CancelButton = new Button()
            {
                Text = CANCEL_Text,
                Font = new Font("Segoe UI", TextS),
                AutoSize = true,
                Location = new Point(ClientSize.Width - ClientSize.Width / 8 - 50, ClientSize.Height - ClientSize.Height / 8)
            };
            // "CANCEL" gives Cancel and "NO" gives No; the same handler closes the form for both
            // texts.
            CancelButton.Click += (sender, e) => {
                if (CANCEL_Text == "CANCEL") { Result = DialogResult.Cancel; }
                if (CANCEL_Text == "NO") { Result = DialogResult.No; }
                Close();
            };
            CancelButton.MouseHover += (sender, e) => { CancelButton.BackColor = System.Drawing.Color.LightGray; };
            CancelButton.MouseLeave += (sender, e) => { CancelButton.BackColor = System.Drawing.Color.White; };
            CancelButton.Enter += (sender, e) => { CancelButton.BackColor = System.Drawing.Color.LightGray; };
            CancelButton.Leave += (sender, e) => { CancelButton.BackColor = System.Drawing.Color.White; };
           
            this.Controls.Add(TitelLabel);
            // Title text is black only when the Desktop system colour is exactly white, and white
            // otherwise.
            if (System.Drawing.SystemColors.Desktop.ToArgb() == Color.White.ToArgb()) { TitelLabel.ForeColor = System.Drawing.Color.Black; }
            else
            { TitelLabel.ForeColor = System.Drawing.Color.White; }
            this.Controls.Add(MessageIcon);
            this.Controls.Add(KrydsTitelLabel);
            this.Controls.Add(MessageLabel);

            // The same buttons string decides which buttons are added; an unknown value adds none,
            // leaving only the X label to close the dialog.
            switch (buttons.ToUpper()) // show buttons
            {
                case "OK":
                    {
                        this.Controls.Add(OkButton);
                        break;
                    }
                case "OKCANCEL":
                    {
                        this.Controls.Add(OkButton);
                        this.Controls.Add(CancelButton);
                        break;
                    }
                case "YESNO":
                    {
                        this.Controls.Add(OkButton);
                        this.Controls.Add(CancelButton);
                        break;
                    }
            }
        }
        /// <summary>
        /// Draws the whole source into a new width×height bitmap without keeping its aspect ratio.
        /// The TileFlipXY wrap mode stops high-quality interpolation from blending the transparent
        /// area outside the source into the edge pixels.
        /// </summary>
        private Bitmap resizeImage(Image image, int width, int height, float HorizontalResolution, float VerticalResolution)
        {
            var destRect = new Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            destImage.SetResolution(HorizontalResolution, VerticalResolution);

            using (var graphics = Graphics.FromImage(destImage))
            {
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new ImageAttributes())
                {
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }
            return destImage;
        }
        /// <summary>
        /// ShowDialog
        /// </summary>
        /// 
        /// <param name="S">size => 1 - 7</param>
        /// <param name="message">Message to User</param>
        /// <param name="title">Titel on MessageBox</param>
        /// <param name="buttons">OK,OKCANCEL,YESNO</param>
        /// <param name="ICON">Standard DLL icon</param>
        /// <returns></returns>
        /// 
        /// MassegeBox show and rerurn Result 
        public static DialogResult Show(int S, string message, string title = "Besked", string buttons = "OK", MessageBoxIcon ICON = MessageBoxIcon.None)
        {
            // The return value of ShowDialog is ignored; the answer comes from Result, read before
            // the using block disposes the form.
            using (var dialog = new FormMessageBox(S, message, title, buttons, ICON))
            {
                dialog.ShowDialog();
                return dialog.Result;
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not from the
            // finalizer path where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(395, 257);
            this.Name = "FormMassegeBox";
            this.Text = "FormMassegeBox";
            this.ResumeLayout(false);
        }
    }
}
