/*
 * Builds the main navigation strip: a panel of link buttons (home, reports, options, delete lists,
 * help, exit) and a context menu of delete-list commands. The constructor lays out the buttons.
 * InitMenu must then be called to wire item events, the static navigation and delete-list events,
 * and all images. A clicked button has its selected action forwarded to
 * Controller.ActionOnChanged, the other items are unselected, and the exit, help and delete-lists
 * buttons also get their own handling. While an ExecuteTasks, DeleteReports or AnalyserScan action
 * runs, every panel button but exit is disabled. The menu's dynamic delete-list entries are
 * rebuilt from recent files and the documents folder.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QUALERIO.Function;
using QUALERIO.NavigationAction;
using QUALERIO.Properties;
using QUALERIO.Services;

namespace QUALERIO.Controls
{
    /// <summary>
    /// A UserControl whose buttons all sit inside panelButtons, so every lookup below scans both
    /// Controls and panelButtons.Controls.
    /// </summary>
    public class SEMainMenu : UserControl
    {
        /// <summary>
        /// These delegates let the static navigation event handlers re-enter themselves on the UI
        /// thread through Control.Invoke.
        /// </summary>
        private delegate void ActionStartedCallback(object sender, EventArgs e);
        private delegate void ActionStoppedCallback(object sender, EventArgs e);

        /// <summary>
        /// Holds five fixed items plus dynamic list entries; fixed items keep a null Tag, while
        /// dynamic ones store a file path in Tag, which is how the two kinds are told apart.
        /// </summary>
        private ContextMenuStrip contextMenuDeleteLists;
        private ToolStripMenuItem UserDeleteListToolStripMenuItem;
        private SEMainMenuLinkItem cmdHome;
        private SEMainMenuLinkItem cmdReports;
        private SEMainMenuLinkItem cmdOptions;
        private SEMainMenuLinkItem cmdHelp;
        private ToolStripMenuItem InternetFilesToolStripMenuItem;
        private ToolStripMenuItem WindowsFilesToolStripMenuItem;
        private ToolStripMenuItem DeleteWindowsAndInternetFilesToolStripMenuItem;
        private SEMainMenuLinkItem cmdDeleteLists;
        private ToolStripMenuItem SaveDeleteList;
        private ToolStripMenuItem LoadDeleteList;
        private ToolStripMenuItem ResetDeleteList;
        private ToolStripMenuItem manageDeleteListsToolStripMenuItem;
        private SEMainMenuLinkItem cmdExit;
        private Panel panelButtons;
        /// <summary>
        /// Owns the context menu, since the menu is created with this container; released in
        /// Dispose.
        /// </summary>
        private IContainer components = null;

        public SEMainMenu()
        {
            InitializeComponent();

            if (DesignMode)
            {
                return;
            }

            if (SettingsClass.EnableDeleteLists)
            {
                return;
            }

            // When delete lists are disabled, the hidden button's slot is reused: options moves to
            // where reports was and reports moves to the delete-lists spot. Options must read
            // cmdReports.Location before that value is overwritten on the next line.
            cmdDeleteLists.Hide();
            cmdOptions.Location = cmdReports.Location;
            cmdReports.Location = cmdDeleteLists.Location;
        }

        /// <summary>
        /// Call once after construction; each call subscribes every handler again, so a second call
        /// makes each event run its handlers twice. Load is hooked here rather than in the
        /// constructor, so the Load-time list reload only happens if this runs before the control
        /// loads.
        /// </summary>
        public void InitMenu()
        {
            Load += SEMainMenuUserControl_Load;

            // Non-menu controls such as the panel itself are skipped by the as-cast; the panel's
            // children are wired in the second loop.
            foreach (Control control in Controls)
            {
                var myControl = control as SEMainMenuItem;
                if (myControl == null)
                    continue;

                myControl.MenuItemSelected += myControl_ButtonSelected;
                myControl.Clicked += myControl_Clicked;
            }

            foreach (Control control in panelButtons.Controls)
            {
                var myControl = control as SEMainMenuItem;
                if (myControl == null)
                    continue;

                myControl.MenuItemSelected += myControl_ButtonSelected;
                myControl.Clicked += myControl_Clicked;
            }

            // These are static events on other classes, so this control receives them from
            // wherever those actions are raised, possibly off the UI thread.
            NavigationBase.NavigationActionStarted += Action_ActionStarted;
            NavigationBase.NavigationActionStopped += Action_ActionStopped;
            ActionDeleteLists.DeleteListSaved += ReloadUserDeleteLists;
            ActionDeleteLists.DeleteListLoaded += ReloadUserDeleteLists;
            // Keeps the Save and Reset items in step with the task count whenever the task list
            // changes.
            TasksToExecute.Changed += EnableDeleteListMenuItems;

            // Set image for menu buttons
            cmdOptions.ActionToDo = ShowOptions.Instance;
            cmdOptions.LinkButtonImage = AdditionalResources.GetBitmap(ImageResourceNames.Options_32_with_Glow);

            cmdHome.ActionToDo = ShowStartMenu.Instance;
            cmdHome.LinkButtonImage = AdditionalResources.GetBitmap(ImageResourceNames.Home_32_with_glow);

            cmdReports.ActionToDo = ShowReportMenu.Instance;
            cmdReports.LinkButtonImage = AdditionalResources.GetBitmap(ImageResourceNames.Reports_32_with_Glow);

            cmdDeleteLists.LinkButtonImage = AdditionalResources.GetBitmap(ImageResourceNames.Profil_32_with_Glow);

            cmdHelp.LinkButtonImage = AdditionalResources.GetBitmap(ImageResourceNames.Help_32);

            cmdExit.LinkButtonImage = AdditionalResources.GetBitmap(ImageResourceNames.Exit_32_with_Glow);
            UserDeleteListToolStripMenuItem.Image = AdditionalResources.GetBitmap(ImageResourceNames.DeleteListLastRestore_16);
            InternetFilesToolStripMenuItem.Image = AdditionalResources.GetBitmap(ImageResourceNames.InternetFilesDelete_16);
            WindowsFilesToolStripMenuItem.Image = AdditionalResources.GetBitmap(ImageResourceNames.WinTempDelete_16);
            DeleteWindowsAndInternetFilesToolStripMenuItem.Image = AdditionalResources.GetBitmap(ImageResourceNames.HDDelete_16);
            ResetDeleteList.Image = AdditionalResources.GetBitmap(ImageResourceNames.DeleteListRestet_16);
            SaveDeleteList.Image = AdditionalResources.GetBitmap(ImageResourceNames.SaveDeleteLists_16);
            LoadDeleteList.Image = AdditionalResources.GetBitmap(ImageResourceNames.DeleteListLoad_16);
            manageDeleteListsToolStripMenuItem.Image = AdditionalResources.GetBitmap(ImageResourceNames.DeleteListsManage_16);

            // Sets the initial enabled state, since no Changed event may have fired yet.
            EnableDeleteListMenuItems(null, EventArgs.Empty);
        }

        /// <summary>
        /// Only SEMainMenuLinkItem children of the panel are touched. The exit button is recognised
        /// by its Name string, so renaming it in InitializeComponent would stop it from being
        /// skipped.
        /// </summary>
        private void SetControlEnabledStatus(bool newStatus, bool ignoreCloseButton)
        {
            foreach (Control control in panelButtons.Controls)
            {
                if (ignoreCloseButton && control.Name == "cmdExit")
                    continue;

                var myControl = control as SEMainMenuLinkItem;
                if (myControl != null)
                    myControl.Enabled = newStatus;
            }
        }

        /// <summary>
        /// The user-list item is enabled only while its file exists on disk; Save and Reset need at
        /// least one task, so with zero tasks both are greyed out.
        /// </summary>
        private void EnableDeleteListMenuItems(object sender, EventArgs e)
        {
            UserDeleteListToolStripMenuItem.Enabled = File.Exists(Constants.PathToUserDeleteListFile);
            ResetDeleteList.Enabled = TasksToExecute.Count > 0;
            SaveDeleteList.Enabled = TasksToExecute.Count > 0;
        }

        /// <summary>
        /// Invoke blocks the raising thread until the UI thread has run this method again with the
        /// same arguments. Only the three listed action types lock the menu; other navigation
        /// actions leave the buttons enabled.
        /// </summary>
        private void Action_ActionStarted(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                var d = new ActionStartedCallback(Action_ActionStarted);
                object[] param = {
                    sender,
                    e
                };
                Invoke(d, param);
            }
            else
            {
                if (sender is ExecuteTasks || sender is DeleteReports || sender is AnalyserScan)
                {
                    SetControlEnabledStatus(false, true);
                }
            }
        }

        /// <summary>
        /// Mirrors Action_ActionStarted, re-enabling the buttons and rechecking whether the user
        /// delete-list file exists. Save and Reset are not refreshed here; they follow
        /// TasksToExecute.Changed.
        /// </summary>
        private void Action_ActionStopped(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                var d = new ActionStoppedCallback(Action_ActionStopped);
                object[] param = {
                    sender,
                    e
                };
                Invoke(d, param);
            }
            else
            {
                if (sender is ExecuteTasks || sender is DeleteReports || sender is AnalyserScan)
                {
                    SetControlEnabledStatus(true, true);
                    UserDeleteListToolStripMenuItem.Enabled = File.Exists(Constants.PathToUserDeleteListFile);
                }
            }
        }

        /// <summary>
        /// Same pattern as the other preset items: wait cursor, load the chosen list type, switch
        /// the view to the start menu, restore the cursor.
        /// </summary>
        private void DeleteWindowsAndInternetFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Empty);
            Controller.ActionOnChanged(ShowStartMenu.Instance);
            Cursor.Current = Cursors.Default;
        }

        private void InternetFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Internet);
            Controller.ActionOnChanged(ShowStartMenu.Instance);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Makes selection exclusive: every menu item except the sender is unselected, in both the
        /// control and its panel.
        /// </summary>
        private void myControl_ButtonSelected(object sender, EventArgs e)
        {
            foreach (Control control in Controls)
            {
                var myControl = control as SEMainMenuItem;
                if (myControl == null)
                    continue;

                if (myControl != sender)
                    myControl.UnSelect();
            }

            foreach (Control control in panelButtons.Controls)
            {
                var myControl = control as SEMainMenuItem;
                if (myControl == null)
                    continue;

                if (myControl != sender)
                    myControl.UnSelect();
            }
        }

        private void myControl_Clicked(object sender, SEMainMenuItem.MainMenuItemClickedEventArgs e)
        {
            ActivateControl(sender, e);
        }

        /// <summary>
        /// For a direct child that matches, the action is forwarded even when it is null. For panel
        /// buttons, Application.Exit does not end this method, so the later checks still run and a
        /// non-null action on the exit button would also be forwarded.
        /// </summary>
        private void ActivateControl(object sender, SEMainMenuItem.MainMenuItemClickedEventArgs e)
        {
            foreach (Control control in Controls)
            {
                var myControl = control as SEMainMenuItem;
                if (myControl == null)
                    continue;

                if (myControl == sender)
                {
                    Controller.ActionOnChanged(e.SelectedAction);
                }
            }

            foreach (Control control in panelButtons.Controls)
            {
                var myControl = control as SEMainMenuItem;
                if (myControl == null)
                    continue;

                if (myControl != sender)
                    continue;

                if (myControl == cmdExit)
                    Application.Exit();

                if (myControl == cmdHelp)
                {
                    // Help goes through the main form's handler when hosted in MainForm; otherwise
                    // SeHelp.ShowHelp is called with 0.
                    var parent = ParentForm as MainForm;
                    if (parent != null)
                        parent.MainForm_HelpRequested(null, EventArgs.Empty);
                    else
                        SeHelp.ShowHelp(0);
                }

                if (myControl == cmdDeleteLists)
                {
                    cmdDeleteLists.Invalidate();
                    // The menu opens at the current mouse position, dropping down and to the
                    // right.
                    contextMenuDeleteLists.Show(MousePosition, ToolStripDropDownDirection.BelowRight);
                }

                if (e.SelectedAction != null)
                {
                    Controller.ActionOnChanged(e.SelectedAction);
                }
            }
        }

        /// <summary>
        /// Skipped in the designer so no file system or settings access happens there.
        /// </summary>
        private void SEMainMenuUserControl_Load(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }

            ReloadUserDeleteLists(null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs on Load and whenever a delete list is saved or loaded, replacing every dynamic
        /// entry with the current set of files.
        /// </summary>
        private void ReloadUserDeleteLists(object sender, EventArgs e)
        {
            var deleteLists = SettingsClass.RecentDeleteListsFiles;
            var path = Constants.PathToSafeErasesMyDocumentsFolder;

            // With neither a documents folder nor recent files, the method returns before clearing,
            // so dynamic items added earlier stay in the menu.
            if (!Directory.Exists(path) && deleteLists.Count == 0)
                return;

            //==================================================
            // Empty Userdelete List menu
            var listToRemove = new List<ToolStripMenuItem>();
            // Items to drop are collected first and removed in a second loop, because removing
            // from the collection while enumerating it with foreach throws.
            foreach (var item in contextMenuDeleteLists.Items)
            {
                var toolStripMenuItem = (ToolStripMenuItem)item;
                if (toolStripMenuItem.Tag == null)
                    continue;

                listToRemove.Add(toolStripMenuItem);
            }

            foreach (var toolStripMenuItem in listToRemove)
            {
                contextMenuDeleteLists.Items.Remove(toolStripMenuItem);
            }

            //==================================================
            // Load dynamic menu
            if (Directory.Exists(path))
                deleteLists.AddRange(Directory.GetFiles(path, $"*{Constants.DeleteListExtention()}", SearchOption.AllDirectories));

            foreach (var userDeleteListFile in deleteLists)
            {
                // LastIndexOf returns -1 when there is no separator, so the name then starts at
                // index 0. For "C:\L\Work" followed by the extension, the start index is 5 and the
                // name is "Work".
                var indexLastbackslash = userDeleteListFile.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                var selectedListName = userDeleteListFile.Substring(indexLastbackslash, userDeleteListFile.Length - indexLastbackslash - Constants.DeleteListExtention().Length);

                // The full path in Tag both marks the item as dynamic for the next reload and
                // gives customDeleteList_Click the file to load.
                var toolStripItem = new ToolStripMenuItem
                {
                    Text = selectedListName,
                    Image = AdditionalResources.GetBitmap(ImageResourceNames.DeleteListCustom_16),
                    Tag = userDeleteListFile
                };

                // A file that is both recent and in the documents folder is listed once.
                if (contextMenuDeleteLists.Items.Cast<ToolStripItem>().Any(item => userDeleteListFile.Equals(item.Tag)))
                    continue;

                toolStripItem.Click += customDeleteList_Click;
                // The last entry is the manage submenu, so custom lists land after the preset
                // items and above it; after each insert Count - 1 still points at that submenu.
                contextMenuDeleteLists.Items.Insert(contextMenuDeleteLists.Items.Count - 1, toolStripItem); // insert before the last entry
            }
        }

        /// <summary>
        /// Uses the argument-free overload; this item's enabled state tracks
        /// Constants.PathToUserDeleteListFile.
        /// </summary>
        private void UserDeleteListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ActionDeleteLists.LoadActionFromDeleteList();
            Controller.ActionOnChanged(ShowStartMenu.Instance);
            Cursor.Current = Cursors.Default;
        }

        private void WindowsFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Windows);
            Controller.ActionOnChanged(ShowStartMenu.Instance);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Clears the list and returns to the start menu; the resulting task-count change is what
        /// greys out Save and Reset again.
        /// </summary>
        private void ResetDeleteList_Click(object sender, EventArgs e)
        {
            ActionDeleteLists.ClearDeleteList();
            Controller.ActionOnChanged(ShowStartMenu.Instance);
        }

        private void SaveDeleteList_Click(object sender, EventArgs e)
        {
            ActionDeleteLists.SaveUserDeleteList();
        }

        /// <summary>
        /// The start menu is shown only when the load returns true; on false the current view
        /// stays.
        /// </summary>
        private void LoadDeleteList_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Select))
                Controller.ActionOnChanged(ShowStartMenu.Instance);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Static because it needs no instance state; the list to load is the path stored in the
        /// clicked item's Tag.
        /// </summary>
        private static void customDeleteList_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ActionDeleteLists.LoadActionFromDeleteList(ActionDeleteListsType.Select, ((ToolStripMenuItem)sender).Tag.ToString());
            Controller.ActionOnChanged(ShowStartMenu.Instance);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Disposes the container and with it the context menu before the base control is released.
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
        /// Item order sets the menu layout: the manage submenu is added last, which
        /// ReloadUserDeleteLists relies on when it inserts before the final entry. The exit
        /// button's Name set here is what SetControlEnabledStatus matches on.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(SEMainMenu));
            contextMenuDeleteLists = new ContextMenuStrip(components);
            UserDeleteListToolStripMenuItem = new ToolStripMenuItem();
            InternetFilesToolStripMenuItem = new ToolStripMenuItem();
            WindowsFilesToolStripMenuItem = new ToolStripMenuItem();
            DeleteWindowsAndInternetFilesToolStripMenuItem = new ToolStripMenuItem();
            manageDeleteListsToolStripMenuItem = new ToolStripMenuItem();
            LoadDeleteList = new ToolStripMenuItem();
            SaveDeleteList = new ToolStripMenuItem();
            ResetDeleteList = new ToolStripMenuItem();
            panelButtons = new Panel();
            cmdExit = new SEMainMenuLinkItem();
            cmdDeleteLists = new SEMainMenuLinkItem();
            cmdHelp = new SEMainMenuLinkItem();
            cmdHome = new SEMainMenuLinkItem();
            cmdReports = new SEMainMenuLinkItem();
            cmdOptions = new SEMainMenuLinkItem();
            contextMenuDeleteLists.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            // contextMenuDeleteLists
            contextMenuDeleteLists.Items.AddRange(new ToolStripItem[] {
                UserDeleteListToolStripMenuItem,
                InternetFilesToolStripMenuItem,
                WindowsFilesToolStripMenuItem,
                DeleteWindowsAndInternetFilesToolStripMenuItem,
                manageDeleteListsToolStripMenuItem
            });
            contextMenuDeleteLists.Name = "contextMenuScan";
            resources.ApplyResources(contextMenuDeleteLists, "contextMenuDeleteLists");

            // UserDeleteListToolStripMenuItem
            UserDeleteListToolStripMenuItem.Name = "UserDeleteListToolStripMenuItem";
            resources.ApplyResources(UserDeleteListToolStripMenuItem, "UserDeleteListToolStripMenuItem");
            UserDeleteListToolStripMenuItem.Click += UserDeleteListToolStripMenuItem_Click;

            // InternetFilesToolStripMenuItem
            InternetFilesToolStripMenuItem.Name = "InternetFilesToolStripMenuItem";
            resources.ApplyResources(InternetFilesToolStripMenuItem, "InternetFilesToolStripMenuItem");
            InternetFilesToolStripMenuItem.Click += InternetFilesToolStripMenuItem_Click;

            // WindowsFilesToolStripMenuItem
            WindowsFilesToolStripMenuItem.Name = "WindowsFilesToolStripMenuItem";
            resources.ApplyResources(WindowsFilesToolStripMenuItem, "WindowsFilesToolStripMenuItem");
            WindowsFilesToolStripMenuItem.Click += WindowsFilesToolStripMenuItem_Click;

            // DeleteWindowsAndInternetFilesToolStripMenuItem
            DeleteWindowsAndInternetFilesToolStripMenuItem.Name = "DeleteWindowsAndInternetFilesToolStripMenuItem";
            resources.ApplyResources(DeleteWindowsAndInternetFilesToolStripMenuItem, "DeleteWindowsAndInternetFilesToolStripMenuItem");
            DeleteWindowsAndInternetFilesToolStripMenuItem.Click += DeleteWindowsAndInternetFilesToolStripMenuItem_Click;

            // manageDeleteListsToolStripMenuItem
            manageDeleteListsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                LoadDeleteList,
                SaveDeleteList,
                ResetDeleteList
            });
            manageDeleteListsToolStripMenuItem.Name = "manageDeleteListsToolStripMenuItem";
            resources.ApplyResources(manageDeleteListsToolStripMenuItem, "manageDeleteListsToolStripMenuItem");

            // LoadDeleteList
            LoadDeleteList.Name = "LoadDeleteList";
            resources.ApplyResources(LoadDeleteList, "LoadDeleteList");
            LoadDeleteList.Click += LoadDeleteList_Click;

            // SaveDeleteList
            SaveDeleteList.Name = "SaveDeleteList";
            resources.ApplyResources(SaveDeleteList, "SaveDeleteList");
            SaveDeleteList.Click += SaveDeleteList_Click;

            // ResetDeleteList
            ResetDeleteList.Name = "ResetDeleteList";
            resources.ApplyResources(ResetDeleteList, "ResetDeleteList");
            ResetDeleteList.Click += ResetDeleteList_Click;

            // panelButtons
            panelButtons.BackColor = Color.FromArgb(228, 228, 228);
            panelButtons.Controls.Add(cmdExit);
            panelButtons.Controls.Add(cmdDeleteLists);
            panelButtons.Controls.Add(cmdHelp);
            panelButtons.Controls.Add(cmdHome);
            panelButtons.Controls.Add(cmdReports);
            panelButtons.Controls.Add(cmdOptions);
            resources.ApplyResources(panelButtons, "panelButtons");
            panelButtons.ForeColor = SystemColors.ControlLightLight;
            panelButtons.Name = "panelButtons";

            // cmdExit
            resources.ApplyResources(cmdExit, "cmdExit");
            cmdExit.BackColor = Color.Transparent;
            cmdExit.Cursor = Cursors.Default;
            cmdExit.ForeColor = SystemColors.HighlightText;
            cmdExit.Name = "cmdExit";
            cmdExit.SpaceBetweenIconAndText = 8;

            // cmdDeleteLists
            resources.ApplyResources(cmdDeleteLists, "cmdDeleteLists");
            cmdDeleteLists.BackColor = Color.Transparent;
            cmdDeleteLists.Cursor = Cursors.Default;
            cmdDeleteLists.ForeColor = SystemColors.HighlightText;
            cmdDeleteLists.Name = "cmdDeleteLists";
            cmdDeleteLists.SpaceBetweenIconAndText = 8;

            // cmdHelp
            resources.ApplyResources(cmdHelp, "cmdHelp");
            cmdHelp.BackColor = Color.Transparent;
            cmdHelp.Cursor = Cursors.Default;
            cmdHelp.ForeColor = SystemColors.HighlightText;
            cmdHelp.Name = "cmdHelp";
            cmdHelp.SpaceBetweenIconAndText = 8;

            // cmdHome
            resources.ApplyResources(cmdHome, "cmdHome");
            cmdHome.BackColor = Color.Transparent;
            cmdHome.Cursor = Cursors.Default;
            cmdHome.ForeColor = SystemColors.HighlightText;
            cmdHome.Name = "cmdHome";
            cmdHome.SpaceBetweenIconAndText = 8;

            // cmdReports
            resources.ApplyResources(cmdReports, "cmdReports");
            cmdReports.BackColor = Color.Transparent;
            cmdReports.Cursor = Cursors.Default;
            cmdReports.ForeColor = SystemColors.HighlightText;
            cmdReports.Name = "cmdReports";
            cmdReports.SpaceBetweenIconAndText = 8;

            // cmdOptions
            resources.ApplyResources(cmdOptions, "cmdOptions");
            cmdOptions.BackColor = Color.Transparent;
            cmdOptions.Cursor = Cursors.Default;
            cmdOptions.ForeColor = SystemColors.HighlightText;
            cmdOptions.Name = "cmdOptions";
            cmdOptions.SpaceBetweenIconAndText = 8;

            // SEMainMenu
            AutoScaleMode = AutoScaleMode.Inherit;
            BackColor = SystemColors.WindowFrame;
            Controls.Add(panelButtons);
            resources.ApplyResources(this, "$this");
            ForeColor = SystemColors.WindowFrame;
            Name = "SEMainMenu";
            contextMenuDeleteLists.ResumeLayout(false);
            panelButtons.ResumeLayout(false);
            panelButtons.PerformLayout();
            ResumeLayout(false);
        }
    }
}
