/*
 * A Windows Forms control that lists the tasks marked for execution with their targets, lets the
 * user pick an erase method, and then swaps itself for a progress control that runs the tasks or
 * only simulates them. RefreshControl restores the selection view and rebuilds the read-only
 * summary. The execute button and the simulate menu item both go through StartProcessing, which
 * for a real run first passes a chain of confirmation dialogs, then hides the selection controls,
 * adds a new ExecuteActionProgress and subscribes to its events. The close handler reverses this
 * when the user asked to close or automatic close is set. State is shared through the static
 * TasksToExecute collection and the settings classes.
 */
using System;
using System.Windows.Forms;
using QUALERIO.Function;
using QUALERIO.Function.Helper;
using QUALERIO.Function.Task;
using QUALERIO.NavigationAction;
using QUALERIO.Services;
using System.Linq;
using QUALERIO.Function.Xml;
using System.Collections.Generic;

namespace QUALERIO.Controls
{
  public class ExecuteAction : SEUserControl
  {
    #region Fields

    /// <summary>
    /// Progress control created anew by each StartProcessing and removed from Controls by the close
    /// handler; the field keeps its reference after removal.
    /// </summary>
    private ExecuteActionProgress _myControl;
    private Panel panelSelectMethod;
    private SEMethodChooser methodeChooser;
    private Label lblSelectMethodDescription;
    private RichTextBox txtSelectedActions;
    private SEHeaderAndDescription seHeaderAndDescriptionUserControl;
    private Panel textboxPanel;
    private SESplitButton btnExecute;
    private ContextMenuStrip SplitButtonDropDown;
    private ToolStripMenuItem simulierenToolStripMenuItem;
    private Button cmdBack;
    private ToolStripMenuItem cmdSaveLoadList;
    private System.ComponentModel.IContainer components = null;

    #endregion

    #region public method

    public ExecuteAction()
    {
      InitializeComponent();
      // With delete lists disabled, the save/load item is taken out of the dropdown;
      // RefreshControl still sets its Visible flag.
      if (!SettingsClass.EnableDeleteLists)
      {
        this.SplitButtonDropDown.Items.Remove(cmdSaveLoadList);
      }
    }

    public override bool StopAction(bool closeAfterStop)
    {
      return _myControl.StopAction(closeAfterStop);
    }

    public override void RefreshControl()
    {
      LogClass.WriteToLog("RefreshControl start");
      // Drops the progress control left from an earlier run so it no longer covers the selection
      // view.
      if (base.Controls.Contains(_myControl))
        base.Controls.Remove(_myControl);
      this.methodeChooser.Refresh();
      this.methodeChooser.SetMethod(SettingsClass.StdMethod);
      // With only solid-state disks selected, the chooser forces its method again.
      this.methodeChooser.InitMethodeList();
      this.panelSelectMethod.Visible = true;
      this.textboxPanel.Visible = true;
      this.methodeChooser.Visible = true;
      this.btnExecute.Visible = true;
      this.cmdBack.Visible = true;
      this.cmdSaveLoadList.Visible = true;
      // Execution needs at least one task; with an empty collection the button stays disabled.
      this.btnExecute.Enabled = TasksToExecute.Count > 0;
      this.txtSelectedActions.Text = string.Empty;
      this.ShowObjectsToDelete();
      simulierenToolStripMenuItem.Enabled = EnableAnalyzeButton();
      // The label follows the marked tasks: secure move when SecureMoveTask is among them,
      // otherwise delete.
      this.btnExecute.Text = (TasksToExecute.MarkedForExecution.Contains(SecureMoveTask.Instance)
        ? Strings.SecureMoveWithArrow
        : Strings.DeleteNowWithArrow);
      // In silent mode these two override the true values set above, hiding navigation and list
      // saving.
      cmdBack.Visible = !Constants.CommandLineArgs.StartInSilentMode;
      cmdSaveLoadList.Visible = !Constants.CommandLineArgs.StartInSilentMode;
      LogClass.WriteToLog("RefreshControl end");
    }

    /// <summary>
    /// Simulation is offered only with at least one task, no TotalEraseTask or SecureMoveTask, and
    /// no DiskEraseTask targeting an object that can only be destroyed offline. For example, a
    /// single DiskEraseTask whose target has IsOnlyDestructableOffline set yields false.
    /// </summary>
    private static bool EnableAnalyzeButton()
    {
      if (TasksToExecute.Count == 0)
        return false;
      if (TasksToExecute.MarkedForExecution.Contains(TotalEraseTask.Instance))
        return false;
      if (TasksToExecute.MarkedForExecution.Contains(SecureMoveTask.Instance))
        return false;

      foreach (BaseTask action in TasksToExecute.MarkedForExecution)
      {
        foreach (XmlFileSystemObject target in action.PredefinedAndUserTargetObjects)
        {
          if (target.IsOnlyDestructableOffline && action is DiskEraseTask)
            return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Returns the answer for the first Disk target of the first DiskEraseTask that has one, so
    /// only one dialog appears even with several disks; Yes when no such target exists.
    /// </summary>
    private static DialogResult ShowEraseDiskWarning()
    {
      foreach (BaseTask action in TasksToExecute.MarkedForExecution)
      {
        if (!(action is DiskEraseTask))
          continue;
        foreach (XmlFileSystemObject target in action.PredefinedAndUserTargetObjects)
        {
          if (target.ObjectType == XmlFileSystemObjectType.Disk)
          {
            return MessageBox.Show(
              string.Format(Strings.WarningDriveWillBeDeleted, target.ObjectName.Trim()),
              Strings.WarningDriveWillBeDeletedCaption,
              MessageBoxButtons.YesNo,
              MessageBoxIcon.Warning);
          }
        }
      }
      return DialogResult.Yes;
    }

    /// <summary>
    /// Asks once per task whose programs are running whether to continue. processesToWarn collects
    /// names already confirmed; a later task whose name list contains any of them is skipped
    /// without checking its other names, and so is a task with a null list once something has been
    /// confirmed.
    /// </summary>
    private static bool ShowRunningProcessWarning()
    {
      List<string> processesToWarn = new List<string>();

      foreach (BaseTask action in TasksToExecute.MarkedForExecution)
      {
        bool skipTask = false;
        foreach (string processName in processesToWarn)
        {
          if (action.ProcessNames != null && !action.ProcessNames.Contains(processName))
            continue;

          skipTask = true;
          break;
        }
        if (skipTask)
          continue;

        if (!Helper.ProcessesFound(action.ProcessNames))
        {
          continue;
        }
        DialogResult dr =
          MessageBox.Show(
            string.Format(QUALERIO.Strings.ProcessIsRunningWarning, action.ProgramName),
            string.Format(QUALERIO.Strings.ProcessIsRunningWarningCaption, action.ProgramName),
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button2
          );
        // The default button is No, so anything but an explicit Yes cancels the whole run.
        if (dr != DialogResult.Yes)
        {
          return false;
        }

        processesToWarn.AddRange(action.ProcessNames);
      }

      return true;
    }

    /// <summary>
    /// Only the first TotalEraseTask is handled: a warning, then a captcha dialog whose OK result
    /// decides; returns true when no such task is marked.
    /// </summary>
    private static bool ShowTotalEraseWarning()
    {
      foreach (BaseTask action in TasksToExecute.MarkedForExecution)
      {
        if (!(action is TotalEraseTask))
          continue;
        DialogResult dr;
        dr = MessageBox.Show(
          string.Format(Strings.TotalEraseWarning, Constants.ProductName),
          Strings.TotalEraseWarningCaption,
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Warning);
        if (dr != DialogResult.Yes)
        {
          return false;
        }
        using (TotalEraseCaptcha captcha = new TotalEraseCaptcha())
        {
          return captcha.ShowDialog() == DialogResult.OK;
        }
      }

      return true;
    }

    /// <summary>
    /// Purely informational: every path returns true, so this never blocks the run.
    /// </summary>
    private static bool ShowVistaFreeSpaceWipeWarning()
    {
      if (Environment.OSVersion.Version.Major < 6)
        return true; // XP

      // The message appears when any free-space wiping task lacks a user-selected fixed disk or
      // has other than exactly one user-selected object.
      if (!TasksToExecute.MarkedForExecution.OfType<FreeSpaceWipingTask>()
        .Any(action => !action.ContainsUserSelectedObjectOfType(XmlFileSystemObjectType.Disk, XmlDiskType.Fixed) ||
                       action.UserSelectedFileSystemObjects.Count != 1))
        return true;
      
      MessageBox.Show(
        Strings.FreeSpaceWipingWarningVista,
        Strings.FreeSpaceWipingWarningVistaCaption,
          MessageBoxButtons.OK,
        MessageBoxIcon.Warning);
      return true;
    }

    /// <summary>
    /// The &amp;&amp; chain short-circuits, so once one dialog is declined the later ones are not
    /// shown; the order decides which warning the user sees first.
    /// </summary>
    private static bool ShowWarnings()
    {
      return ShowEraseDiskWarning() == DialogResult.Yes &&
        ShowTotalEraseWarning() &&
        ShowVistaFreeSpaceWipeWarning() &&
        ShowRunningProcessWarning();
    }

    /// <summary>
    /// Rebuilds the summary text: one header line, then per task its program name, task name and,
    /// when ShowWhatToDelete is set, its targets.
    /// </summary>
    private void ShowObjectsToDelete()
    {
      this.txtSelectedActions.Text = Strings.ListToDeletedObjects + Environment.NewLine;
      this.txtSelectedActions.Text += Environment.NewLine;

      foreach (var action in TasksToExecute.MarkedForExecution)
      {
        // EngineTask is set to each task in turn and is left holding the last one after the loop.
        ExecuteTasks.Instance.EngineTask = action;
        if (!string.IsNullOrEmpty(action.ProgramName))
        {
          this.txtSelectedActions.Text += action.ProgramName + @": ";
        }
        this.txtSelectedActions.Text += action.Name + Environment.NewLine;

        if (action is TotalEraseTask)
        {
          if (TotalEraseTask.Instance.AlsoDeleteExternalDrives)
          {
            this.txtSelectedActions.Text += Strings.DeleteExternalDrives + Environment.NewLine;
          }
        }

        if (!action.ShowWhatToDelete)
        {
          continue;
        }
        string textToAppend = String.Empty;

        foreach (XmlFileSystemObject userChoode in action.PredefinedAndUserTargetObjects)
        {
          if (userChoode.ObjectType == XmlFileSystemObjectType.Disk ||
            userChoode.ObjectType == XmlFileSystemObjectType.FreeSpace)
          {
            // Disks and free-space targets get name, readable size and file system on one
            // tab-separated line; other objects get only their tab-indented path.
            textToAppend += string.Format(@"{0}	{1}: {2}	{3}: {4}",
              userChoode.ObjectName,
              Strings.DriveSize,
              Helper.GetReadableFileSize(userChoode.Size),
              Strings.FileSystem,
              userChoode.FileSystem
              );
            textToAppend += Environment.NewLine;
          }
          else
          {
            textToAppend += @"	" + userChoode.ObjectPath + Environment.NewLine;
          }
        }
        if (!String.IsNullOrEmpty(action.TargetForFileMove))
        {
          textToAppend += string.Format(@"	{0} {1}", Strings.TargetForFileMove, action.TargetForFileMove) + Environment.NewLine;
        }
        this.txtSelectedActions.Text += textToAppend;

      }
    }

    #endregion

    /// <summary>
    /// Common entry for simulation and real execution; design mode does nothing so the designer
    /// never starts tasks.
    /// </summary>
    private void StartProcessing(bool onlyAnalyze)
    {
      if (DesignMode)
        return;
      // Simulation skips the warnings; a real run stops when any warning is declined.
      if (!onlyAnalyze && !ShowWarnings())
        return;

      _myControl = new ExecuteActionProgress();
      if (SettingsClassGUI.AutomaticClose) 
      {
        LogClass.WriteToLog("add myControl_ExecutionFinished");
        // The finish event is wired only with automatic close; otherwise closing relies on
        // CloseRequest alone.
        _myControl.ExecutionFinished += myControl_ExecutionFinished;
      }
      // CloseRequest is a static event, subscribed on every start and removed again in the close
      // handler.
      ExecuteActionProgress.CloseRequest += new EventHandler<EventArgs>(myControl_CloseRequested);
      if (!Constants.CommandLineArgs.StartInSilentMode) 
      {
        // The current list is saved as the last user list except in silent mode.
        ActionDeleteLists.SaveLastUserDeleteList();
      }
      _myControl.Dock = DockStyle.Fill;
#pragma warning disable 612
      IntPtr outIntPtr = IntPtr.Zero;
#pragma warning restore 612
      // Redraw is suspended while the selection controls are hidden and the progress control
      // added, and resumed afterwards, so the swap is painted at once.
      Services.NativeMethods.SetRedraw(false, this, ref outIntPtr);
      this.panelSelectMethod.Visible = false;
      this.textboxPanel.Visible = false;
      this.methodeChooser.Visible = false;
      this.btnExecute.Visible = false;
      this.cmdBack.Visible = false;
      this.cmdSaveLoadList.Visible = false;
      base.Controls.Add(_myControl);
      Services.NativeMethods.SetRedraw(true, this, ref outIntPtr);

      _myControl.Focus();
      // OnStarted runs before Start hands over the tasks, chosen method, automatic-collection
      // flag, simulate flag and shutdown choice.
      ExecuteTasks.Instance.OnStarted();
      _myControl.Start(
        TasksToExecute.MarkedForExecution,
        this.methodeChooser.SelectedMethod,
        TasksToExecute.IsAutomaticCreatedCollection,
        onlyAnalyze,
        this.methodeChooser.AutomaticlShutdownAfterExecution);
    }

    private void cmdAnalyze_Click(object sender, EventArgs e)
    {
      StartProcessing(true);
    }
    
    /// <summary>
    /// In silent mode with automatic close the finish is passed to the host; otherwise it is
    /// treated as a close request.
    /// </summary>
    private void myControl_ExecutionFinished(object sender, EventArgs e)
    {
      if (Constants.CommandLineArgs.StartInSilentMode && SettingsClassGUI.AutomaticClose) 
      {
        InvokeExecutionFinished(new EventArgs());
      }
      else
        myControl_CloseRequested(null, EventArgs.Empty);
    }

    /// <summary>
    /// History is cleared on every request, but the control is only torn down when the user asked
    /// to close or automatic close is set; the teardown unsubscribes both handlers, refreshes this
    /// view and returns to the start menu.
    /// </summary>
    private void myControl_CloseRequested(object sender, EventArgs e)
    {
      LogClass.WriteToLog("myControl_CloseRequested start");
      NavigationHistory.ClearHistory();
      if (_myControl.UserRequestedCloseControl || SettingsClassGUI.AutomaticClose)
      {
        LogClass.WriteToLog("_myControl.UserRequestedCloseControl || SettingsClassGUI.AutomaticClose");
        _myControl.ExecutionFinished -= myControl_ExecutionFinished;
        ExecuteActionProgress.CloseRequest -= myControl_CloseRequested;
        base.Controls.Remove(_myControl);
        LogClass.WriteToLog("RefreshControl()");
        RefreshControl();
        LogClass.WriteToLog("Controller.ActionOnChanged(ShowStartMenu.Instance)");
        Controller.ActionOnChanged(ShowStartMenu.Instance);
      }
      LogClass.WriteToLog("myControl_CloseRequested end");
    }

    /// <summary>
    /// Suppressing keys together with KeyPress below keeps the summary box from being edited.
    /// </summary>
    private void txtSelectedActions_KeyDown(object sender, KeyEventArgs e)
    {
      e.SuppressKeyPress = true;
    }

    private void txtSelectedActions_KeyPress(object sender, KeyPressEventArgs e)
    {
      e.Handled = true;
    }

    private void cmdSaveLoadList_Click(object sender, EventArgs e)
    {
      ActionDeleteLists.SaveUserDeleteList();
    }

    private void cmdBack_Click(object sender, EventArgs e)
    {
      Controller.ActionOnChanged(HistoryBack.Instance);
      // With delete lists disabled, the control navigated back to is marked dirty.
      if (!SettingsClass.EnableDeleteLists)
        NavigationHistory.CurrentAction.NavigationControl.IsDirty = true;
    }

    private void btnExecute_Click(object sender, EventArgs e)
    {
      // The analysis state is reset to NotAnalyzed unless the last analysis ended with OnCancel or
      // StateBreak.
      if (SettingsClass.LastAnalysisState != EProcessingState.OnCancel &&
          SettingsClass.LastAnalysisState != EProcessingState.StateBreak)
      {
        SettingsClass.LastAnalysisState = EProcessingState.NotAnalyzed;
      }
      StartProcessing(false);
    }

    /// <summary>
    /// Forces the quick method and then follows the same path as the execute button, warnings
    /// included.
    /// </summary>
    public void SetMethodAndStartProgress()
    {
      this.methodeChooser.SetMethod(Constants.QuickMethod);
      btnExecute_Click(null, new EventArgs());
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// The chooser starts on Gutmann here; RefreshControl later replaces it with the standard
    /// method from the settings.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExecuteAction));
      this.panelSelectMethod = new Panel();
      this.seHeaderAndDescriptionUserControl = new SEHeaderAndDescription();
      this.lblSelectMethodDescription = new Label();
      this.methodeChooser = new SEMethodChooser();
      this.txtSelectedActions = new RichTextBox();
      this.textboxPanel = new Panel();
      this.btnExecute = new SESplitButton();
      this.SplitButtonDropDown = new ContextMenuStrip(this.components);
      this.cmdSaveLoadList = new ToolStripMenuItem();
      this.simulierenToolStripMenuItem = new ToolStripMenuItem();
      this.cmdBack = new Button();
      this.panelSelectMethod.SuspendLayout();
      this.textboxPanel.SuspendLayout();
      this.SplitButtonDropDown.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelSelectMethod
      // 
      resources.ApplyResources(this.panelSelectMethod, "panelSelectMethod");
      this.panelSelectMethod.Controls.Add(this.seHeaderAndDescriptionUserControl);
      this.panelSelectMethod.Controls.Add(this.lblSelectMethodDescription);
      this.panelSelectMethod.Name = "panelSelectMethod";
      // 
      // seHeaderAndDescriptionUserControl
      // 
      resources.ApplyResources(this.seHeaderAndDescriptionUserControl, "seHeaderAndDescriptionUserControl");
      this.seHeaderAndDescriptionUserControl.IsDirty = false;
      this.seHeaderAndDescriptionUserControl.Name = "seHeaderAndDescriptionUserControl";
      // 
      // lblSelectMethodDescription
      // 
      resources.ApplyResources(this.lblSelectMethodDescription, "lblSelectMethodDescription");
      this.lblSelectMethodDescription.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblSelectMethodDescription.Name = "lblSelectMethodDescription";
      // 
      // methodeChooser
      // 
      resources.ApplyResources(this.methodeChooser, "methodeChooser");
      this.methodeChooser.BackColor = System.Drawing.Color.Transparent;
      this.methodeChooser.BorderStyle = BorderStyle.FixedSingle;
      this.methodeChooser.IsDirty = false;
      this.methodeChooser.Name = "methodeChooser";
      this.methodeChooser.SelectedMethod = Function.NativeMethods.ESafeEraseMethode.Gutmann;
      // 
      // txtSelectedActions
      // 
      resources.ApplyResources(this.txtSelectedActions, "txtSelectedActions");
      this.txtSelectedActions.BackColor = System.Drawing.SystemColors.Window;
      this.txtSelectedActions.BorderStyle = BorderStyle.None;
      this.txtSelectedActions.CausesValidation = false;
      this.txtSelectedActions.Name = "txtSelectedActions";
      this.txtSelectedActions.KeyDown += new KeyEventHandler(this.txtSelectedActions_KeyDown);
      this.txtSelectedActions.KeyPress += new KeyPressEventHandler(this.txtSelectedActions_KeyPress);
      // 
      // textboxPanel
      // 
      resources.ApplyResources(this.textboxPanel, "textboxPanel");
      this.textboxPanel.BorderStyle = BorderStyle.FixedSingle;
      this.textboxPanel.Controls.Add(this.txtSelectedActions);
      this.textboxPanel.Name = "textboxPanel";
      // 
      // btnExecute
      // 
      resources.ApplyResources(this.btnExecute, "btnExecute");
      this.btnExecute.ContextMenuStrip = this.SplitButtonDropDown;
      this.btnExecute.Name = "btnExecute";
      this.btnExecute.SplitMenuStrip = this.SplitButtonDropDown;
      this.btnExecute.UseVisualStyleBackColor = true;
      this.btnExecute.Click += new EventHandler(this.btnExecute_Click);
      // 
      // SplitButtonDropDown
      // 
      resources.ApplyResources(this.SplitButtonDropDown, "SplitButtonDropDown");
      this.SplitButtonDropDown.Items.AddRange(new ToolStripItem[] {
        this.cmdSaveLoadList,
        this.simulierenToolStripMenuItem});
      this.SplitButtonDropDown.Name = "SplitButtonDropDown";
      // 
      // cmdSaveLoadList
      // 
      this.cmdSaveLoadList.Name = "cmdSaveLoadList";
      resources.ApplyResources(this.cmdSaveLoadList, "cmdSaveLoadList");
      this.cmdSaveLoadList.Click += new EventHandler(this.cmdSaveLoadList_Click);
      // 
      // simulierenToolStripMenuItem
      // 
      this.simulierenToolStripMenuItem.Name = "simulierenToolStripMenuItem";
      resources.ApplyResources(this.simulierenToolStripMenuItem, "simulierenToolStripMenuItem");
      this.simulierenToolStripMenuItem.Click += new EventHandler(this.cmdAnalyze_Click);
      // 
      // cmdBack
      // 
      resources.ApplyResources(this.cmdBack, "cmdBack");
      this.cmdBack.BackColor = System.Drawing.SystemColors.ButtonFace;
      this.cmdBack.Name = "cmdBack";
      this.cmdBack.UseVisualStyleBackColor = false;
      this.cmdBack.Click += new EventHandler(this.cmdBack_Click);
      // 
      // ExecuteAction
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.textboxPanel);
      this.Controls.Add(this.methodeChooser);
      this.Controls.Add(this.cmdBack);
      this.Controls.Add(this.panelSelectMethod);
      this.Controls.Add(this.btnExecute);
      this.DoubleBuffered = true;
      this.HelpTopicId = 6;
      this.Name = "ExecuteAction";
      this.panelSelectMethod.ResumeLayout(false);
      this.panelSelectMethod.PerformLayout();
      this.textboxPanel.ResumeLayout(false);
      this.SplitButtonDropDown.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
