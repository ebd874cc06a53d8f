/*
 * Lets the user pick an erase method on a six-step slider and shows that method's name,
 * description, cycle count, help link and endurance image. On Load the method list is built from
 * the disk types in the current disk-erase or free-space selection, and then the stored standard
 * method is selected; a selection with solid-state disks but no hard disk disables the slider and
 * forces one method. SetMethod is the one path that moves the slider and updates labels and image,
 * and the scroll handler goes through it too. A static field keeps the last constructed instance
 * so SEMethodChooser_Reload can rebuild its list. The shutdown check box is cleared on each
 * Refresh and is kept checked only when the report settings allow it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QUALERIO.Function;
using static QUALERIO.Function.Constants;
using static QUALERIO.Function.NativeMethods;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using QUALERIO.Function.Xml;




namespace QUALERIO.Controls
{
    // ReSharper disable once InconsistentNaming
    public class SEMethodChooser : SEUserControl
    {
        // ReSharper disable once InconsistentNaming
        public static SEMethodChooser methods = new SEMethodChooser();
        /// <summary>
        /// Help link for the method on display; its Tag carries that method's help id, set by
        /// SetLabelTexte.
        /// </summary>
        private LinkLabel lnkLabel;
        private PictureBox pctBox;

        /// <summary>
        /// Help link for the SSD notice, visible together with lblSSD and pctBoxSSDHilfe only while
        /// the selection contains a solid-state disk.
        /// </summary>
        private LinkLabel lnkLabelSSDHilfe;
        private PictureBox pctBoxSSDHilfe;

        private Label lblHealline;
        private Label lblText;
        private Label lblSecurityLevel;
        private TrackBar barMethods;
        private Label lblCycle;
        private PictureBox sliderGfx;
        private PictureBox pctProgressEnDurance;
        private Label lblProgressEndurance;
        private ToolTip chkAutomaticlShutdownToolTip;
        private CheckBox chkAutomaticlShutdown;
        private PictureBox pctInfoBoxAutoShutdown;
        private Label lblSSD;
        /// <summary>
        /// Slider positions map one to one onto this list, from DoDNASOneRound at 0 to Schneier at
        /// 5, and SetImage assumes the same order.
        /// </summary>
        private readonly System.Collections.Generic.List<TMethod> MethodList = new System.Collections.Generic.List<TMethod>();
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The constructor points the static methods field at this instance, so
        /// SEMethodChooser_Reload always acts on the most recently constructed chooser. The static
        /// initializer itself constructs one.
        /// </summary>
        public SEMethodChooser()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Calls the private parameterless overload below, not Control.SetStyle directly.
            SetStyle();
            // Add any initialization after the InitializeComponent() call
            // ReSharper disable once InconsistentNaming
            methods = this;
            
            if (DesignMode) return;
            Load += SEMethodChooser_Load;
        }

        /// <summary>
        /// Turns on user painting, double buffering and transparent back colors for the whole
        /// control in a single call.
        /// </summary>
        private void SetStyle()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,
                true);
        }

        public void SEMethodChooser_Load(object sender, EventArgs e)
        {
            if (DesignMode)
                return;

            // The scroll handler indexes MethodList with the slider value, so it is attached in
            // the same Load pass that fills the list.
            barMethods.Scroll += barMethods_Scroll;

            // The method list must be filled before SetMethod, because FindMethodIndex searches
            // MethodList and falls back to index 0 when it is empty. A slider disabled for
            // solid-state disks keeps the method the list forced.
            InitMethodeList();

            // A stored method that is not in the list makes FindMethodIndex fall back to index 0,
            // so DoDNASOneRound is shown.
            if (barMethods.Enabled) SetMethod(SettingsClass.StdMethod);

            sliderGfx.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.SliderScalar);

            // The tooltip sits on the info icon, which Refresh shows only when automatic shutdown
            // is not allowed.
            chkAutomaticlShutdownToolTip.SetToolTip(pctInfoBoxAutoShutdown, Strings.DisabledBecauseAutoSaveReportsDisabled);

            pctBox.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.Info_16);
            pctBoxSSDHilfe.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.Info_16);
            pctInfoBoxAutoShutdown.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.Info_16);
        }

        /// <summary>
        /// Rebuilds the method list and the SSD notice for the current selection on the last
        /// constructed chooser. It does not re-select a method itself.
        /// </summary>
        public static void SEMethodChooser_Reload()
        {
            // Acts only on the instance in the static field, so after a newer chooser is
            // constructed, an older one on screen is not rebuilt.
            methods.InitMethodeList();
        }

        internal void InitMethodeList()
        {
            // Cleared first so that a reload never holds more than the six entries the slider
            // range allows.
            MethodList.Clear();

            // This first value is used only when neither source has items, and in that case the
            // loop below reads nothing.
            var items = DiskErase.Instance.UserSelectedFileSystemObjects;

            bool solidState = false, hardDisk = false;
            int itemCount;

            // A disk-erase selection takes precedence over a free-space selection. When neither
            // has items, itemCount stays 0 and the final branch runs, hiding the SSD notice.
            if (DiskErase.Instance.UserSelectedItemCount != 0)
            {
                // The loop reads items by index up to this count, so the count must not be larger
                // than the list taken from the same source.
                itemCount = DiskErase.Instance.UserSelectedItemCount;
                items = DiskErase.Instance.UserSelectedFileSystemObjects;
            }
            else
            {
                if (FreeSpaceWiping.Instance.UserSelectedItemCount != 0)
                {
                    itemCount = FreeSpaceWiping.Instance.UserSelectedItemCount;
                    items = FreeSpaceWiping.Instance.UserSelectedFileSystemObjects;
                }
                else
                {
                    itemCount = 0;
                }
            }

            // Only HardDisk and SolidState set a flag; other disk types set neither. Example: one
            // hard disk and one SSD set both flags and lead to the middle branch.
            for (var i = 0; i < itemCount; i++)
            { 
                if (items[i].DiskType == XmlDiskType.HardDisk)
                {
                    hardDisk = true;
                }

                if (items[i].DiskType == XmlDiskType.SolidState)
                {
                    solidState = true;
                }
            }

            // In this branch the slider and its labels are disabled, the selection is forced to
            // Ulffberg2Round and the SSD notice with its help link is shown.
            if (!hardDisk && solidState)
            {
                // All three branches add the same six entries in the same order; they differ only
                // in slider state and SSD notice.
                MethodList.Add(new TMethod(ESafeEraseMethode.DoDNASOneRound));
                MethodList.Add(new TMethod(ESafeEraseMethode.Ulffberg2Round));
                MethodList.Add(new TMethod(ESafeEraseMethode.C2Soft));
                MethodList.Add(new TMethod(ESafeEraseMethode.Gutmann));
                MethodList.Add(new TMethod(ESafeEraseMethode.DoD));
                MethodList.Add(new TMethod(ESafeEraseMethode.Schneier));
                // Maximum is Count - 1, which is 5 for six entries, so every slider value is a
                // valid MethodList index.
                barMethods.Maximum = MethodList.Count - 1;
                barMethods.Enabled = false;
                // Runs after Maximum is set, so Ulffberg2Round resolves to index 1, the slider
                // moves to 1 and image ProgressEndurance_01 is shown.
                SetMethod(ESafeEraseMethode.Ulffberg2Round);

                lblText.Enabled = false;
                lblHealline.Enabled = false;
                lblCycle.Enabled = false;

                lblSSD.Visible = true;
                lnkLabelSSDHilfe.Visible = true;
                pctBoxSSDHilfe.Visible = true;

                LogClass.WriteToLog("Hinweis für SSD wird angezeigt, Methodenauswahl disabled");
            }
            else if (hardDisk && solidState)
            {
                // Mixed selection: the user may still choose freely, but the SSD notice and its
                // help link stay visible.
                MethodList.Add(new TMethod(ESafeEraseMethode.DoDNASOneRound));
                MethodList.Add(new TMethod(ESafeEraseMethode.Ulffberg2Round));
                MethodList.Add(new TMethod(ESafeEraseMethode.C2Soft));
                MethodList.Add(new TMethod(ESafeEraseMethode.Gutmann));
                MethodList.Add(new TMethod(ESafeEraseMethode.DoD));
                MethodList.Add(new TMethod(ESafeEraseMethode.Schneier));
                barMethods.Maximum = MethodList.Count - 1;
                // Re-enabling matters on a reload, because an earlier SSD-only pass may have
                // disabled the slider and its labels.
                barMethods.Enabled = true;

                lblText.Enabled = true;
                lblHealline.Enabled = true;
                lblCycle.Enabled = true;

                lblSSD.Visible = true;
                lnkLabelSSDHilfe.Visible = true;
                pctBoxSSDHilfe.Visible = true;
                LogClass.WriteToLog("Hinweis für SSD wird angezeigt, Methodenauswahl enabled, wegen HDD");
            }
            else
            {
                // Covers hard disks alone, other disk types, and an empty selection.
                MethodList.Add(new TMethod(ESafeEraseMethode.DoDNASOneRound));
                MethodList.Add(new TMethod(ESafeEraseMethode.Ulffberg2Round));
                MethodList.Add(new TMethod(ESafeEraseMethode.C2Soft));
                MethodList.Add(new TMethod(ESafeEraseMethode.Gutmann));
                MethodList.Add(new TMethod(ESafeEraseMethode.DoD));
                MethodList.Add(new TMethod(ESafeEraseMethode.Schneier));
                barMethods.Maximum = MethodList.Count - 1;
                // This branch and the mixed one do not call SetMethod, so the slider and labels
                // keep their previous method until Load or a caller selects one.
                barMethods.Enabled = true;

                lblText.Enabled = true;
                lblHealline.Enabled = true;
                lblCycle.Enabled = true;

                lblSSD.Visible = false;
                lnkLabelSSDHilfe.Visible = false;
                pctBoxSSDHilfe.Visible = false;
            }
        }
        /// <summary>
        /// set selected Methode
        /// </summary>
        /// <param name="method">selected?</param>
        public void SetMethod(ESafeEraseMethode? method)
        {
            var index = FindMethodIndex(method);
            // FindMethodIndex returns 0 for null or unknown methods, so the index only reaches
            // Count when MethodList is empty. In that case nothing is changed.
            if (index >= MethodList.Count) return;
            // Setting Value in code raises ValueChanged, not Scroll, so this does not re-enter
            // barMethods_Scroll.
            barMethods.Value = index;
            // Labels and image are both driven by the same index, so they always describe the
            // slider position just set.
            SetLabelTexte(index);
            SetImage(index);
        }

        /// <summary>
        /// Indices 0 to 5 match the six MethodList entries. Any other index leaves the current
        /// endurance image in place.
        /// </summary>
        private void SetImage(int methodeIndex)
        {
            switch (methodeIndex)
            {
                case 0:
                    pctProgressEnDurance.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.ProgressEndurance_00);
                    break;
                case 1:
                    pctProgressEnDurance.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.ProgressEndurance_01);
                    break;
                case 2:
                    pctProgressEnDurance.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.ProgressEndurance_02);
                    break;
                case 3:
                    pctProgressEnDurance.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.ProgressEndurance_03);
                    break;
                case 4:
                    pctProgressEnDurance.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.ProgressEndurance_04);
                    break;
                case 5:
                    pctProgressEnDurance.Image = AdditionalResources.GetBitmap(Properties.ImageResourceNames.ProgressEndurance_05);
                    break;
            }
        }

        /// <summary>
        /// Returns the position of method in MethodList, or 0 when method is null or not listed.
        /// </summary>
        private int FindMethodIndex(ESafeEraseMethode? method)
        {
            if (method == null) return 0;

            var index = 0;
            foreach (var listedMethod in MethodList)
            {
                // The nullable value is compared with the lifted operator, and the first match
                // wins. Example: Gutmann is found at index 3.
                if (method == listedMethod.Method)
                {
                    return index;
                }
                index++;
            }
            return 0;
        }

        private void SetLabelTexte(int index)
        {
            // The tag holds the help id as a boxed int, which lnkLabel_LinkClicked unboxes with a
            // cast.
            lnkLabel.Tag = MethodList[index].HelpId;
            lblHealline.Text = MethodList[index].Name;
            lblText.Text = MethodList[index].Description;
            lblCycle.Text = MethodList[index].Cycles;
        }

        private void barMethods_Scroll(object sender, EventArgs e)
        {
            // Detached around SetMethod so that no Scroll raised while it writes Value is handled
            // a second time.
            barMethods.Scroll -= barMethods_Scroll;
            // The slider value can be used as an index because Maximum is Count - 1. Example:
            // value 4 gives DoD, which SetMethod finds at 4 and writes back unchanged.
            SetMethod(MethodList[barMethods.Value].Method);
            barMethods.Scroll += barMethods_Scroll;
        }

        private void chkAutomaticlShutdown_CheckedChanged(object sender, EventArgs e)
        {
            // Shutdown may only stay checked when automatic report saving is on or explicitly not
            // required. Writing false re-enters this handler once, and that second pass changes
            // nothing.
            if (SettingsClassGUI.AutomaticSaveReports || SettingsClassGUI.EnableAutomaticShutdownOptionWithoutAutomaticSaveReportOption) return;
            chkAutomaticlShutdown.Checked = false;
        }
        /// <summary>
        /// get or set selected Methode
        /// </summary>
        /// <returns>the selectetd method</returns>
        public ESafeEraseMethode SelectedMethod
        {
            // MethodList is empty in design mode. At runtime Load must already have filled it, or
            // the index lookup fails.
            get => DesignMode ? ESafeEraseMethode.DoDNASOneRound : MethodList[barMethods.Value].Method;
            // A method not in the list selects index 0 through FindMethodIndex.
            set => SetMethod(value);
        }

        /// <summary>
        /// Reports only the current box state, which Refresh resets to false.
        /// </summary>
        public bool AutomaticlShutdownAfterExecution => chkAutomaticlShutdown.Checked;

        private void lnkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The tag stays null until a method has been shown, so a click before then does
            // nothing.
            if (lnkLabel.Tag == null)
                return;
            SeHelp.ShowHelp((int)lnkLabel.Tag);
        }

        private void lnkLabelSSDHilfe_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // A fixed help id for the SSD notice, independent of the selected method.
            SeHelp.ShowHelp(103);
        }

        public override void Refresh()
        {
            // Every refresh clears the shutdown opt-in, so the user has to re-check it afterwards.
            // When shutdown is not allowed, the check box is grayed and the info icon carries the
            // explanatory tooltip.
            chkAutomaticlShutdown.Checked = false;
            if (SettingsClassGUI.AutomaticSaveReports || SettingsClassGUI.EnableAutomaticShutdownOptionWithoutAutomaticSaveReportOption)
            {
                chkAutomaticlShutdown.ForeColor = SystemColors.ControlText;
                pctInfoBoxAutoShutdown.Visible = false;
            }
            else
            {
                chkAutomaticlShutdown.ForeColor = Color.Gray;
                pctInfoBoxAutoShutdown.Visible = true;
            }
            // The base call repaints the control after the check box color and icon visibility
            // have changed.
            base.Refresh();
        }

        private void pctBox_Click(object sender, EventArgs e)
        {
            // The link event args are unused by the handler, so null is passed.
            lnkLabel_LinkClicked(sender, null);
        }

        private void pctBoxSSDHilfe_Click(object sender, EventArgs e)
        {
            // Clicking the icon opens the same help as the SSD link.
            lnkLabelSSDHilfe_LinkClicked(sender, null);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components owns only the tooltip, which was created with it; the child controls
                // are disposed by the base class.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SEMethodChooser));
            this.lnkLabel = new System.Windows.Forms.LinkLabel();
            this.pctBox = new System.Windows.Forms.PictureBox();
            this.lnkLabelSSDHilfe = new System.Windows.Forms.LinkLabel();
            this.pctBoxSSDHilfe = new System.Windows.Forms.PictureBox();
            this.lblHealline = new System.Windows.Forms.Label();
            this.lblText = new System.Windows.Forms.Label();
            this.lblSecurityLevel = new System.Windows.Forms.Label();
            this.barMethods = new System.Windows.Forms.TrackBar();
            this.lblCycle = new System.Windows.Forms.Label();
            this.sliderGfx = new System.Windows.Forms.PictureBox();
            this.pctProgressEnDurance = new System.Windows.Forms.PictureBox();
            this.lblProgressEndurance = new System.Windows.Forms.Label();
            this.chkAutomaticlShutdown = new System.Windows.Forms.CheckBox();
            this.pctInfoBoxAutoShutdown = new System.Windows.Forms.PictureBox();
            this.chkAutomaticlShutdownToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.lblSSD = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pctBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barMethods)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sliderGfx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProgressEnDurance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctInfoBoxAutoShutdown)).BeginInit();
            this.SuspendLayout();
            // 
            // lnkLabel
            // 
            this.lnkLabel.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lnkLabel, "lnkLabel");
            this.lnkLabel.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lnkLabel.Name = "lnkLabel";
            this.lnkLabel.TabStop = true;
            this.lnkLabel.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lnkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLabel_LinkClicked);
            // 
            // pctBox
            // 
            resources.ApplyResources(this.pctBox, "pctBox");
            this.pctBox.Name = "pctBox";
            this.pctBox.TabStop = false;
            this.pctBox.Click += new System.EventHandler(this.pctBox_Click);
            // 
            // lblHealline
            // 
            resources.ApplyResources(this.lblHealline, "lblHealline");
            this.lblHealline.Name = "lblHealline";
            this.lblHealline.UseMnemonic = false;
            // 
            // lblText
            // 
            resources.ApplyResources(this.lblText, "lblText");
            this.lblText.Name = "lblText";
            this.lblText.UseMnemonic = false;
            // 
            // lblSecurityLevel
            // 
            resources.ApplyResources(this.lblSecurityLevel, "lblSecurityLevel");
            this.lblSecurityLevel.Name = "lblSecurityLevel";
            // 
            // barMethods
            // 
            this.barMethods.BackColor = System.Drawing.SystemColors.Window;
            this.barMethods.Cursor = System.Windows.Forms.Cursors.Default;
            this.barMethods.LargeChange = 1;
            resources.ApplyResources(this.barMethods, "barMethods");
            this.barMethods.Maximum = 5;
            this.barMethods.Name = "barMethods";
            this.barMethods.TickStyle = System.Windows.Forms.TickStyle.Both;
            // 
            // lblCycle
            // 
            resources.ApplyResources(this.lblCycle, "lblCycle");
            this.lblCycle.Name = "lblCycle";
            this.lblCycle.UseMnemonic = false;
            // 
            // sliderGfx
            // 
            resources.ApplyResources(this.sliderGfx, "sliderGfx");
            this.sliderGfx.Name = "sliderGfx";
            this.sliderGfx.TabStop = false;
            // 
            // pctProgressEnDurance
            // 
            resources.ApplyResources(this.pctProgressEnDurance, "pctProgressEnDurance");
            this.pctProgressEnDurance.Name = "pctProgressEnDurance";
            this.pctProgressEnDurance.TabStop = false;
            // 
            // lblProgressEndurance
            // 
            resources.ApplyResources(this.lblProgressEndurance, "lblProgressEndurance");
            this.lblProgressEndurance.Name = "lblProgressEndurance";
            // 
            // chkAutomaticlShutdown
            // 
            resources.ApplyResources(this.chkAutomaticlShutdown, "chkAutomaticlShutdown");
            this.chkAutomaticlShutdown.Name = "chkAutomaticlShutdown";
            this.chkAutomaticlShutdown.UseVisualStyleBackColor = true;
            this.chkAutomaticlShutdown.CheckedChanged += new System.EventHandler(this.chkAutomaticlShutdown_CheckedChanged);
            // 
            // pctInfoBoxAutoShutdown
            // 
            resources.ApplyResources(this.pctInfoBoxAutoShutdown, "pctInfoBoxAutoShutdown");
            this.pctInfoBoxAutoShutdown.Name = "pctInfoBoxAutoShutdown";
            this.pctInfoBoxAutoShutdown.TabStop = false;
            // 
            // chkAutomaticlShutdownToolTip
            // 
            this.chkAutomaticlShutdownToolTip.AutomaticDelay = 0;
            this.chkAutomaticlShutdownToolTip.AutoPopDelay = 0;
            this.chkAutomaticlShutdownToolTip.InitialDelay = 0;
            this.chkAutomaticlShutdownToolTip.ReshowDelay = 0;
            this.chkAutomaticlShutdownToolTip.UseAnimation = false;
            this.chkAutomaticlShutdownToolTip.UseFading = false;
            // 
            // lnkLabelSSDHilfe
            // 
            this.lnkLabelSSDHilfe.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lnkLabelSSDHilfe, "lnkLabelSSDHilfe");
            this.lnkLabelSSDHilfe.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lnkLabelSSDHilfe.Name = "lnkLabelSSDHilfe";
            this.lnkLabelSSDHilfe.TabStop = true;
            this.lnkLabelSSDHilfe.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lnkLabelSSDHilfe.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLabelSSDHilfe_LinkClicked);
            this.lnkLabelSSDHilfe.Location = new System.Drawing.Point(210, 353);
            this.lnkLabelSSDHilfe.Size = new System.Drawing.Size(129, 13);
            this.lblSSD.Font = new Font(this.lblSSD.Font, FontStyle.Regular);
            // 
            // pctBoxSSDHilfe
            // 
            resources.ApplyResources(this.pctBoxSSDHilfe, "pctBoxSSDHilfe");
            this.pctBoxSSDHilfe.Name = "pctBoxSSDHilfe";
            this.pctBoxSSDHilfe.TabStop = false;
            this.pctBoxSSDHilfe.Click += new System.EventHandler(this.pctBoxSSDHilfe_Click);
            this.pctBoxSSDHilfe.Location = new System.Drawing.Point(190, 353);
            this.pctBoxSSDHilfe.Size = new System.Drawing.Size(16, 16);
            // 
            // lblSSD
            //
            resources.ApplyResources(this.lblSSD, "lblSSD");
            this.lblSSD.Size = new System.Drawing.Size(300, 55);
            this.lblSSD.Location = new System.Drawing.Point(24, 310);
            this.lblSSD.Text = Strings.lblSSDText;
            this.lblSSD.ForeColor = Color.Red;
            this.lblSSD.Font = new Font(this.lblSSD.Font, FontStyle.Bold);
            this.lblSSD.Visible = false;
            // 
            // SEMethodChooser
            // 
            this.Controls.Add(this.lnkLabelSSDHilfe);
            this.Controls.Add(this.pctBoxSSDHilfe);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.pctInfoBoxAutoShutdown);
            this.Controls.Add(this.chkAutomaticlShutdown);
            this.Controls.Add(this.lblProgressEndurance);
            this.Controls.Add(this.pctProgressEnDurance);
            this.Controls.Add(this.lblCycle);
            this.Controls.Add(this.barMethods);
            this.Controls.Add(this.lblSecurityLevel);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.lblHealline);
            this.Controls.Add(this.pctBox);
            this.Controls.Add(this.lnkLabel);
            this.Controls.Add(this.sliderGfx);
            this.Controls.Add(this.lblSSD);
            this.Name = "SEMethodChooser";
            
            ((System.ComponentModel.ISupportInitialize)(this.pctBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctBoxSSDHilfe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barMethods)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sliderGfx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProgressEnDurance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctInfoBoxAutoShutdown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }

}
