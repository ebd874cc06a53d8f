/*
 * Shows a borderless splash window whose image depends on the installed product edition, draws a
 * status line onto it, and hides it after a timer or a click. ShowSplash creates the single static
 * instance, shows it and starts a static timer whose Elapsed handler runs CloseSplash. Because
 * that handler can run on a pool thread, CloseSplash and ChangeStatusText first re-invoke
 * themselves on the UI thread. Setting StatusText redraws a freshly loaded bitmap with the text
 * and pushes it to the window through SetBitmap. The Load handler logs some installation registry
 * values and sets the first bitmap.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Timers;
using System.Windows.Forms;

using QUALERIO.Function;
using QUALERIO.Properties;

using Microsoft.Win32;

namespace QUALERIO.Controls
{
    public class SplashForm : PerPixelAlphaForm
    {
        #region Events

        /// <summary>
        /// Raised after the splash is hidden, with a null sender, so handlers cannot tell which
        /// instance closed.
        /// </summary>
        public static event EventHandler<EventArgs> SplashFormClosed;

        #endregion

        #region Fields

        /// <summary>
        /// Static and shared by every instance; each constructor subscribes its own
        /// tmrClose_Elapsed to it.
        /// </summary>
        private static readonly System.Timers.Timer tmrCloseSplash = new System.Timers.Timer();

        #endregion

        #region Instance Variables

        /// <summary>
        /// Set only by ShowSplash and null before the first call; StatusText and CloseSplash both
        /// act on this instance, not on the one whose handler is running.
        /// </summary>
        private static SplashForm _instance;
        private string _statusInfo;

        #endregion

        private IContainer components = null;

        public SplashForm()
        {
            InitializeComponent();
            // The client size always comes from the professional bitmap, whichever edition's image
            // is drawn later.
            ClientSize = AdditionalResources.GetBitmap(ImageResourceNames.QUALERIO_Pro_Splash).Size;
            ClientSize = new Size(ClientSize.Width, ClientSize.Height);
            Size = ClientSize;
            Size = new Size(Size.Width, Size.Height);

            Enabled = true;
            tmrCloseSplash.Elapsed += tmrClose_Elapsed;
            Click += SplashForm_Click;
        }

        #region Methods

        /// <summary>
        /// With true the timer fires after 2000 ms; with false the interval is 1 ms, so the splash
        /// is hidden almost as soon as it is shown.
        /// </summary>
        public static void ShowSplash(bool twoSecMinimumDisplayDuration)
        {
            _instance = new SplashForm();
            _instance.Show();
            LogClass.WriteToLog("start Timer");

            tmrCloseSplash.Interval = twoSecMinimumDisplayDuration ? 2000 : 1;
            tmrCloseSplash.Start();
        }

        private void tmrClose_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer auto-resets by default, so stopping it first keeps Elapsed from firing
            // again and hiding the splash repeatedly.
            tmrCloseSplash.Stop();
            LogClass.WriteToLog("Stop Timer");
            
            CloseSplash();
        }
 
        /// <summary>
        /// When called off the UI thread it Invokes itself and returns; the nested call does the
        /// hiding, and any exception from hiding is dropped.
        /// </summary>
        private void CloseSplash()
        {
            try
            {
                // this allows the splash screen to be closed from a thread other than the one
                // on which it was created
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(CloseSplash));
                    return;
                }

                LogClass.WriteToLog("Hide");

                // Hides rather than closes, so the form stays alive and StatusText still finds a
                // non-null instance.
                _instance.Hide();
             }
            catch
            {
            }
            finally
            {
                // Raised once, by the call that ran on the UI thread, not by the one that invoked it.
                // ReSharper disable once PossibleNullReferenceException
                if (SplashFormClosed != null && !InvokeRequired) SplashFormClosed(null, new EventArgs());
            }
        }

        private void SplashForm_Click(object sender, EventArgs e)
        {
            CloseSplash();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reading before ShowSplash throws, but writing before ShowSplash is silently ignored, so
        /// early status updates are lost rather than failing.
        /// </summary>
        public static string StatusText
        {
            get
            {
                if (_instance == null)
                {
                    throw new InvalidOperationException("Splash Form not on screen");
                }
                return _instance.StatusInfo;
            }
            set
            {
                if (_instance == null)
                {
                    return;
                }
                _instance.StatusInfo = value;
            }
        }

        /// <summary>
        /// Every assignment redraws at once, even when the text is unchanged.
        /// </summary>
        private string StatusInfo
        {
            get { return _statusInfo; }
            set
            {
                _statusInfo = value;
                ChangeStatusText();
            }
        }

        #endregion

        #region Splashscreen-draw
        
        /// <summary>
        /// A fresh bitmap is loaded on each call so the new text is never drawn over the previous
        /// one.
        /// </summary>
        private void ChangeStatusText()
        {
            // this allows StatusInfo to be accessed from a thread other than the one
            // on which it was created
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(ChangeStatusText));
                    return;
                }
                Bitmap b;

                if (NativeMethods.GetInstalledProductEdition() == 1u)    //PROFESSIONAL
                    b = AdditionalResources.GetBitmap(ImageResourceNames.QUALERIO_Pro_Splash);
                else if (NativeMethods.GetInstalledProductEdition() == 3u)    //WORKSTATION
                    b = AdditionalResources.GetBitmap(ImageResourceNames.QUALERIO_Wks_Splash);
                else    //SERVER
                    b = AdditionalResources.GetBitmap(ImageResourceNames.QUALERIO_Srv_Splash);
                                        
                // The bitmap is disposed once SetBitmap has returned; the window is not left
                // holding it.
                using (b)
                using (var gr = Graphics.FromImage(b))
                using (var font = new Font("Tahoma", 10))
                using (var brush = new SolidBrush(Color.Black))
                {
                    SizeF s = gr.MeasureString(_statusInfo, font);
                    // A resource string that is not an integer throws here, which the catch below
                    // logs, leaving the previous image on screen.
                    int transparentBorderUp = Convert.ToInt32(AdditionalResources.GetString(Resources.TransparentBorderOfSplashUp));
                    // Right-aligns the text: with a 500 px wide bitmap, 120 px of text and a
                    // border value of 20, the text starts at x = 360; the top is always y = 50.
                    float textLeft = b.Width - s.Width - transparentBorderUp;

                    gr.DrawString(_statusInfo, font, brush, textLeft, 50);

                    SetBitmap(b);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so a failed redraw never reaches the
                // caller that set StatusText.
                LogClass.LogException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Unlike ChangeStatusText, exceptions here are logged and then rethrown, so a failure
        /// during Load propagates out of Show.
        /// </summary>
        private void EmcSplashForm_Load(object sender, EventArgs e)
        {
            try
            {
                LogClass.WriteToLog("Start EmcSplashForm_Load");
                
                LogClass.WriteToLog((string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Fabrikam\Fabrikam SafeErase\{627F6893-0A43-4018-9CD7-B912EEAAF8F0}", "InstalledProductEdition", string.Empty));
                LogClass.WriteToLog((string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Fabrikam\Fabrikam SafeErase\{627F6893-0A43-4018-9CD7-B912EEAAF8F0}", "InstalledProductLanguage", string.Empty));
                LogClass.WriteToLog((string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Fabrikam\Fabrikam SafeErase\{627F6893-0A43-4018-9CD7-B912EEAAF8F0}", "InstallLocation", string.Empty));
                
                if (NativeMethods.GetInstalledProductEdition() == 1u)    //PROFESSIONAL
                    SetBitmap(AdditionalResources.GetBitmap(ImageResourceNames.QUALERIO_Pro_Splash));
                else if (NativeMethods.GetInstalledProductEdition() == 3u)    //WORKSTATION
                    SetBitmap(AdditionalResources.GetBitmap(ImageResourceNames.QUALERIO_Wks_Splash));
                else    //SERVER
                    SetBitmap(AdditionalResources.GetBitmap(ImageResourceNames.QUALERIO_Srv_Splash));

                LogClass.WriteToLog("End EmcSplashForm_Load");
            }
            catch (Exception ex)
            {
                LogClass.LogException(ex);
                throw;
            }
        }
        
        /// <summary>
        /// Disposes the designer component container, then lets the base form release its handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the form's resources and wires the Load handler that sets the first bitmap.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof (SplashForm));
            SuspendLayout();
            // 
            // SplashForm
            // 
            resources.ApplyResources(this, "$this");
            Name = "SplashForm";
            ShowIcon = false;
            Load += EmcSplashForm_Load;
            ResumeLayout(false);
        }
    }
}
