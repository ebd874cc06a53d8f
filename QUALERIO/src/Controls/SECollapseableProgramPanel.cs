/*
 * Shows one program as a header with a collapse button and a column of checkboxes, one per task,
 * each with the task's Guid in its Tag. The task lists, caption and select-all link are worked out
 * on each call by scanning Controls for checkboxes, so the boxes hold all of the selection state.
 * Collapsing only shrinks Height to the header, so hidden boxes stay in Controls and still count.
 * RefreshControl copies the marked-for-execution set into the boxes, and each box change raises
 * CheckedChanged and updates the link caption.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QUALERIO.Function.Task;

namespace QUALERIO.Controls
{
    public class SECollapseableProgramPanel : SEUserControl
    {
        /// <summary>
        /// Base name for the caption; kept apart because lblProgramName.Text is overwritten with
        /// ItemCaption on every change.
        /// </summary>
        private readonly string _originalProgramName;
        /// <summary>
        /// When false, ItemCaption returns the not-supported text whatever the checkboxes hold.
        /// </summary>
        private readonly bool _programMajorIsSupported;
        private SELabelWithDivider lblProgramName;
        private IContainer components = null;

        /// <summary>
        /// Tally built fresh on each read of CheckBoxesStateCount; it is never stored.
        /// </summary>
        private class CheckboxesState
        {
            internal int SelectedCheckboxesCount;
            internal int UnSelectedCheckboxesCount;
        }

        #region constructor/destructor

        /// <summary>
        /// Builds only the header and wires its events; no checkboxes are added.
        /// </summary>
        public SECollapseableProgramPanel()
        {
            InitializeComponent();
            lblProgramName.RightButtonStateChanged += lblProgramName_CollapseChanged;
            lblProgramName.LinkButtonClicked += lblProgramName_SelectAllClicked;
        }

        public SECollapseableProgramPanel(string headerCaption, Image headerPicture, bool programMajorVersionIsSupported,
                                          IEnumerable<BaseTask> actions)
        {
            InitializeComponent();
            lblProgramName.RightButtonStateChanged += lblProgramName_CollapseChanged;
            lblProgramName.LinkButtonClicked += lblProgramName_SelectAllClicked;
            lblProgramName.LabelImage = headerPicture;
            _originalProgramName = headerCaption;
            _programMajorIsSupported = programMajorVersionIsSupported;
            // Runs before any checkbox exists, so with a supported program the selected count is 0
            // and the plain name is shown.
            lblProgramName.Text = ItemCaption;

            // Boxes stack below the header: with a 19-pixel header and boxes 17 high with a top
            // margin of 3, they land at 19, 39 and 59.
            int top = lblProgramName.Top + lblProgramName.Height;
            foreach (BaseTask action in actions)
            {
                var cb = new CheckBox
                {
                    Name = action.Name,
                    Text = action.Name,
                    AutoSize = true,
                    Left = 24,
                    Width = ClientSize.Width,
                    Top = top,
                    Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top,
                    Tag = action.Id,
                    UseVisualStyleBackColor = true
                };

                Controls.Add(cb);
                top += cb.Height + cb.Margin.Top;

                cb.CheckedChanged += checkBox_CheckedChanged;
            }

            // The panel starts expanded, tall enough for every box.
            Height = top;
        }

        #endregion

        #region methods

        #region public

        /// <summary>
        /// Unchecked boxes, hidden or not, mapped back to their tasks in Controls order.
        /// </summary>
        public Collection<BaseTask> NotSelectedActions
        {
            get
            {
                var list = new Collection<BaseTask>();
                foreach (Control c in Controls)
                {
                    var cb = c as CheckBox;
                    if (cb != null)
                    {
                        if (!cb.Checked)
                        {
                            list.Add(BaseTask.AllTasks[(Guid) cb.Tag]);
                        }
                    }
                }

                return list;
            }
        }

        /// <summary>
        /// Checked boxes mapped back to their tasks; a collapsed panel still reports them.
        /// </summary>
        public Collection<BaseTask> SelectedActions
        {
            get
            {
                var list = new Collection<BaseTask>();
                foreach (Control c in Controls)
                {
                    var cb = c as CheckBox;
                    if (cb != null)
                    {
                        if (cb.Checked) list.Add(BaseTask.AllTasks[(Guid) cb.Tag]);
                    }
                }

                return list;
            }
        }

        public bool ShowSelectAllButton
        {
            get { return lblProgramName.ShowLinkButton; }
            set
            {
                lblProgramName.ShowLinkButton = value;
                Invalidate();
            }
        }

        public event EventHandler<EventArgs> CheckedChanged;

        /// <summary>
        /// Checkboxes are not removed or hidden, only clipped by the smaller Height.
        /// </summary>
        public void Collapse()
        {
            Height = lblProgramName.Height;

            lblProgramName.Text = ItemCaption;

            lblProgramName.RightButtonActivated = SELabelWithDivider.RightButtonState.RightButtonDeactivated;
        }

        public void Expand()
        {
            // Rebuilds the height from the header plus each box's height and top margin, then adds
            // the header's bottom margin and 3 pixels.
            Height = lblProgramName.Height;
            foreach (Control ctr in Controls)
            {
                if (ctr is CheckBox)
                    Height += (ctr.Height + ctr.Margin.Top);
            }
            Height += lblProgramName.Margin.Bottom + 3;
            lblProgramName.Text = ItemCaption;

            lblProgramName.RightButtonActivated = SELabelWithDivider.RightButtonState.RightButtonActivated;
        }

        public override void RefreshControl()
        {
            foreach (Control c in Controls)
            {
                var cb = c as CheckBox;
                if (cb != null)
                {
                    // Every box is cleared first, so it ends checked only if its task is in
                    // MarkedForExecution; each actual change raises this panel's CheckedChanged.
                    cb.Checked = false;

                    if (QUALERIO.Function.TasksToExecute.MarkedForExecution.Contains(BaseTask.AllTasks[(Guid) cb.Tag]))
                    {
                        cb.Checked = true;
                    }
                    lblProgramName.Text = ItemCaption;
                    SetSelectAllLinkButtonCaption();
                }
            }
        }

        public event EventHandler<CollapseChangedEventArgs> PanelCollapseChanged;

        #endregion

        #region private

        /// <summary>
        /// Fires once per box that changes, so select-all can raise CheckedChanged several times in
        /// a row.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null) CheckedChanged(this, new EventArgs());

            SetSelectAllLinkButtonCaption();
        }

        private void lblProgramName_CollapseChanged(object sender, SELabelWithDivider.RightButtonStateChangedEventArgs e)
        {
            // Deactivated means collapsed; any other state expands.
            if (e.NewButtonState == SELabelWithDivider.RightButtonState.RightButtonDeactivated) Collapse();
            else
            {
                Expand();
            }

            if(PanelCollapseChanged != null)
                PanelCollapseChanged(this, new CollapseChangedEventArgs(e.NewButtonState == SELabelWithDivider.RightButtonState.RightButtonDeactivated));
        }

        private void SetSelectAllLinkButtonCaption()
        {
            lblProgramName.Text = ItemCaption;

            // The link offers select-all while any box is unchecked and deselect-all once all are
            // checked, also when there are no boxes.
            lblProgramName.LinkButtonText = (CheckBoxesStateCount.UnSelectedCheckboxesCount > 0)
                                                ? Strings.SelectAllLink
                                                : Strings.DeSelectAllLink;
        }

        private void lblProgramName_SelectAllClicked(object sender, EventArgs e)
        {
            // One unchecked box is enough to check them all; only when all are checked does a
            // click clear them.
            if (CheckBoxesStateCount.UnSelectedCheckboxesCount > 0)
            {
                foreach (Control ctr in Controls)
                {
                    var cb = ctr as CheckBox;
                    if (cb != null)
                        cb.Checked = true;
                }
            }
            else
            {
                foreach (Control ctr in Controls)
                {
                    var cb = ctr as CheckBox;
                    if (cb != null)
                        cb.Checked = false;
                }
            }

            lblProgramName.Text = ItemCaption;
            SetSelectAllLinkButtonCaption();
        }

        private int CheckBoxesCount
        {
            get
            {
                int count = 0;
                foreach (Control c in Controls)
                {
                    if (c is CheckBox)
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Scans Controls on every read; ItemCaption reads it twice.
        /// </summary>
        private CheckboxesState CheckBoxesStateCount
        {
            get
            {
                var cbState = new CheckboxesState();
                foreach (Control c in Controls)
                {
                    var cb = c as CheckBox;
                    if (cb == null) continue;

                    if (cb.Checked) cbState.SelectedCheckboxesCount++;
                    else cbState.UnSelectedCheckboxesCount++;
                }
                return cbState;
            }
        }

        /// <summary>
        /// With 2 of 5 boxes checked on a supported program, Strings.SelectedPrograms is formatted
        /// with the name, 2 and 5; with none checked the bare name is returned.
        /// </summary>
        private string ItemCaption
        {
            get
            {
                if (_programMajorIsSupported)
                {
                    if (CheckBoxesStateCount.SelectedCheckboxesCount == 0) return _originalProgramName;

                    else
                        return String.Format(Strings.SelectedPrograms, _originalProgramName,
                                             CheckBoxesStateCount.SelectedCheckboxesCount, CheckBoxesCount);
                }

                return string.Format(QUALERIO.Function.Strings.ProgramIsNotSupported, _originalProgramName);

            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Releases the components container, then lets the base class dispose the child controls.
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
        /// The header is docked to the top, with its link button hidden and its collapse button
        /// shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProgramName = new SELabelWithDivider();
            this.SuspendLayout();
            // 
            // lblProgramName
            // 
            this.lblProgramName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProgramName.LineColor = System.Drawing.SystemColors.ControlDark;
            this.lblProgramName.LineShadowColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblProgramName.Location = new System.Drawing.Point(0, 0);
            this.lblProgramName.Name = "lblProgramName";
            this.lblProgramName.ShowLinkButton = false;
            this.lblProgramName.ShowRightImageButton = true;
            this.lblProgramName.Size = new System.Drawing.Size(437, 19);
            this.lblProgramName.TabIndex = 0;
            this.lblProgramName.Text = "lblProgramName";
            // 
            // SECollapseableProgramPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblProgramName);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "SECollapseableProgramPanel";
            this.Size = new System.Drawing.Size(437, 19);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sent with PanelCollapseChanged to report the state the panel has just switched to.
        /// </summary>
        public class CollapseChangedEventArgs : EventArgs
        {
            private readonly bool _isCollapsed;

            public CollapseChangedEventArgs(bool isCollapsed)
            {
                _isCollapsed = isCollapsed;
            }

            public bool IsCollapsed
            {
                get { return _isCollapsed; }
            }
        }
    }
}
