namespace QUALERIO.Function.Task
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using QUALERIO.Function.Xml;

    /// <summary>
    /// One job of the engine: what it erases is what it finds itself (PredefinedTargetObjects) plus
    /// what the user selected. Every task registers itself in AllTasks under its Id.
    /// </summary>
    public abstract class BaseTask
    {
        public static readonly IDictionary<Guid, BaseTask> AllTasks = new Dictionary<Guid, BaseTask>();

        private readonly Collection<XmlFileSystemObject> _userSelectedFileSystemObjects = new Collection<XmlFileSystemObject>();
        private readonly List<BaseTask> _childTasks = new List<BaseTask>();

        protected BaseTask()
        {
            Id = Guid.NewGuid();
            AllTasks.Add(Id, this);
        }

        public Guid Id { get; private set; }

        /// <summary>The text resource "&lt;class name&gt;_Name" of Function.Strings.</summary>
        public virtual string Name
        {
            get { return Strings.ResourceManager.GetString(GetType().Name + "_Name", Strings.Culture); }
        }

        /// <summary>The name, after the program's where the task erases a program's data, e.g. "FileZilla: ...".</summary>
        internal string NameWithProgram
        {
            get { return string.IsNullOrEmpty(ProgramName) ? Name : ProgramName + ": " + Name; }
        }

        public virtual string Description
        {
            get { return Strings.ResourceManager.GetString(GetType().Name + "_Description", Strings.Culture); }
        }

        public virtual bool Enabled
        {
            get { return true; }
        }

        /// <summary>Why the task is not enabled; empty while it is.</summary>
        public virtual string ReasonForNotAvailible
        {
            get { return string.Empty; }
        }

        /// <summary>Whether the task's objects can be erased securely on their medium.</summary>
        public virtual XmlFileSystemObject.SecureDeletionCheckResult CanBeSecurelyDeleted
        {
            get { return XmlFileSystemObject.SecureDeletionCheckResult.Ok; }
        }

        /// <summary>Where a total erase writes its text report; only TotalEraseTask uses it.</summary>
        public virtual string TargetPathForTotalEraseReport { get; set; }

        /// <summary>Where a secure move copies the objects to; only SecureMoveTask has one.</summary>
        public virtual string TargetForFileMove
        {
            get { return null; }
            set { }
        }

        /// <summary>Programs that must be closed before the task runs; null when there are none.</summary>
        public virtual IList<string> ProcessNames
        {
            get { return null; }
        }

        /// <summary>The program whose data the task erases; null for the system's own areas.</summary>
        public virtual string ProgramName
        {
            get { return null; }
        }

        public virtual string DisplayProgramVersion
        {
            get { return null; }
        }

        public virtual bool InstalledProgramMajorVersionIsSupported
        {
            get { return true; }
        }

        public virtual Image ProgramImage
        {
            get { return null; }
        }

        /// <summary>Whether the Execute page lists the task's objects below its name.</summary>
        public virtual bool ShowWhatToDelete
        {
            get { return true; }
        }

        public Collection<XmlFileSystemObject> UserSelectedFileSystemObjects
        {
            get { return _userSelectedFileSystemObjects; }
        }

        public List<BaseTask> ChildTasks
        {
            get { return _childTasks; }
        }

        /// <summary>The objects the task finds by itself.</summary>
        internal virtual IEnumerable<XmlFileSystemObject> PredefinedTargetObjects
        {
            get { return Enumerable.Empty<XmlFileSystemObject>(); }
        }

        public IEnumerable<XmlFileSystemObject> PredefinedAndUserTargetObjects
        {
            get { return PredefinedTargetObjects.Concat(UserSelectedFileSystemObjects).ToList(); }
        }

        /// <summary>Adds files and folders by name, as a hand-over from the file manager gives them.</summary>
        public virtual void AddObjectNamesToSelectedObjects(IEnumerable<string> objectNames)
        {
            foreach (string name in objectNames)
            {
                if (Directory.Exists(name))
                    UserSelectedFileSystemObjects.Add(new XmlFileSystemObject { ObjectType = XmlFileSystemObjectType.Directory, ObjectPath = name });
                else if (File.Exists(name))
                    UserSelectedFileSystemObjects.Add(new XmlFileSystemObject { ObjectType = XmlFileSystemObjectType.File, ObjectPath = name, Size = new FileInfo(name).Length });
            }
        }

        /// <summary>The engine's steps for this task: by default each target object is erased.</summary>
        internal virtual void CollectWork(List<Engine.WorkItem> items)
        {
            foreach (XmlFileSystemObject target in PredefinedAndUserTargetObjects)
                Engine.WorkItem.AddEraseSteps(target, items);
        }

        public bool ContainsUserSelectedObjectOfType(XmlFileSystemObjectType objectType, XmlDiskType diskType)
        {
            return UserSelectedFileSystemObjects.Any(o => o.ObjectType == objectType && o.DiskType == diskType);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
