using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

using QUALERIO.Services;

namespace QUALERIO
{
    /// <summary>
    /// Simple Form Wrapper for a PerPixel Alpha drawing.
    /// </summary>
    public class PerPixelAlphaForm : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PerPixelAlphaForm"/> class.
        /// </summary>
        public PerPixelAlphaForm()
        {
            InitializeComponent();
            // This runs after InitializeComponent. The layered bitmap is the whole visible
            // surface, so no frame is drawn.
            FormBorderStyle = FormBorderStyle.None;
        }

        #region Properties

        /// <summary>
        /// Sets the WS_EX_LAYERED flag when creating the control.
        /// This will then allow all High Order pixels to be transparent... except when the control is
        /// top level in design mode.  Doesn't know why that doesn't work in design mode... maybe a VS bug. :-?
        /// </summary>
        protected override CreateParams CreateParams
        {
            [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
            get
            {
                // The 0x00080000 below is the WS_EX_LAYERED extended style named in the summary.
                // It must be present when the window is created for UpdateLayeredWindow to apply.
                CreateParams cp = base.CreateParams;

                //We don't want to do this at design-time in the base class
                if (Site != null)
                {
                    if (!Site.DesignMode)
                    {
                        //If in paintmode we do want to see the control of course, but if not in paint mode
                        //there are issues with Alpha = 0, which looks wrong (does not update)
                        //Since it is more like the original control and is easier to debug we will keep
                        //the control visible.
                        cp.ExStyle |= 0x00080000;
                    }
                }
                else
                {
                    // No Site means the form was created at run time rather than on a designer
                    // surface.
                    cp.ExStyle |= 0x00080000;
                }

                return cp;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the bitmap image for the window.
        /// </summary>
        /// <param name="bitmap">The bitmap.</param>
        /// <exception cref="ArgumentNullException">If the bitmap is null.</exception> 
        public void SetBitmap(Bitmap bitmap)
        {
            // 255 keeps full overall opacity, so only each pixel's own alpha decides transparency.
            SetBitmap(bitmap, 255);
        }

        /// <summary>
        /// Sets the bitmap image for the window.
        /// </summary>
        /// <param name="bitmap">The 32bpp ARGB bitmap.</param>
        /// <param name="opacity">The global opacity.</param>
        /// <exception cref="ArgumentNullException">If the bitmap is null.</exception>
        public void SetBitmap(Bitmap bitmap, byte opacity)
        {
            if (bitmap == null) throw new ArgumentNullException("bitmap");

            // Both DCs are taken before the try. The finally block releases the screen DC and
            // deletes the memory DC on every path.
            IntPtr screenDc = NativeMethods.GetDC(IntPtr.Zero);
            IntPtr memDc = NativeMethods.CreateCompatibleDC(screenDc);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr hOldBitmap = IntPtr.Zero;

            try
            {
                // Transparent black is the background colour used for transparent pixels when the
                // GDI handle is created.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0)); // grab a GDI handle from this GDI+ bitmap
                hOldBitmap = NativeMethods.SelectObject(memDc, hBitmap);

                var size = new Win32.Size(bitmap.Width, bitmap.Height);
                var pointSource = new Win32.Point(0, 0);
                // The current Left and Top keep the window in place, and the size makes the window
                // take the bitmap's dimensions.
                var topPos = new Win32.Point(Left, Top);
                var blend = new Win32.BLENDFUNCTION();
                blend.BlendOp = NativeMethods.AC_SRC_OVER;
                blend.BlendFlags = 0;
                blend.SourceConstantAlpha = opacity;
                blend.AlphaFormat = NativeMethods.AC_SRC_ALPHA;

                NativeMethods.UpdateLayeredWindow(Handle, screenDc, ref topPos, ref size, memDc, ref pointSource, 0, ref blend, NativeMethods.ULW_ALPHA);
                
                var gr = Graphics.FromImage(bitmap);
                gr.Dispose();
            }
            finally
            {
                NativeMethods.ReleaseDC(IntPtr.Zero, screenDc);

                if (hBitmap != IntPtr.Zero)
                {
                    // The previous bitmap is selected back first, so hBitmap is not deleted while
                    // still selected into memDc.
                    NativeMethods.SelectObject(memDc, hOldBitmap);
                    NativeMethods.DeleteObject(hBitmap);
                }

                NativeMethods.DeleteDC(memDc);
            }
        }

        #endregion

        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // PerPixelAlphaForm
            //
            ClientSize = new Size(284, 264);
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PerPixelAlphaForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
