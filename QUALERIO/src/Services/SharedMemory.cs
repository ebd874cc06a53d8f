/*
 * Turns a command number and file list read through EAL into a ready task. ReadFromSharedMemory
 * calls GetActionToDoFromSharedMem to map the number to a task singleton, then adds the shared
 * file list to that task's selected objects.
 */
#region Using Directives

using System;

using QUALERIO.Function;
using EAL = QUALERIO.Function.NativeMethods.EAL;
using QUALERIO.Function.Task;

#endregion

namespace QUALERIO.Services
{
    class SharedMemory
    {
        /// <summary>
        /// Zero means no command was given; both that case and any id other than 1 to 5 throw
        /// ArgumentNullException carrying the message text.
        /// </summary>
        static BaseTask GetActionToDoFromSharedMem()
        {
            int command = EAL.Instance.GetSharedMemoryCommand();

            if (command == 0)
            {
                LogClass.WriteToLog("Shared Memory Command not provided");
                throw new ArgumentNullException("Shared Memory Command not provided");
            }

            LogClass.WriteToLog(string.Format("Got SharedCommand: {0}", command));

            switch (command)
            {
                case 1:
                    return DeleteFilesFoldersTask.Instance;

                case 2:
                    return DeleteRecyclerTask.Instance;

                case 3:
                    return DiskEraseTask.Instance;

                case 4:
                    return FreeSpaceWipingTask.Instance;

                case 5:
                    // The move target is set on the singleton before the task is returned, so it
                    // is in place before the file list is added.
                    SecureMoveTask.Instance.TargetForFileMove = EAL.Instance.GetMoveTarget();
                    LogClass.WriteToLog(string.Format("Move Target: {0}", SecureMoveTask.Instance.TargetForFileMove));
                    return SecureMoveTask.Instance;
                
                default:
                    throw new ArgumentNullException(string.Format("No command with id {0} found", command));
            }
        }

        internal static BaseTask ReadFromSharedMemory()
        {
            BaseTask task = GetActionToDoFromSharedMem();

            // Only the delete-files task uses the overload with the extra true argument; every
            // other task gets the one-argument call.
            if (task is DeleteFilesFoldersTask)
            {
                DeleteFilesFoldersTask.Instance.AddObjectNamesToSelectedObjects(EAL.Instance.GetSharedMemoryFileList(),
                                                                                true);
            }
            
            else
            {
                task.AddObjectNamesToSelectedObjects(EAL.Instance.GetSharedMemoryFileList());
            }

            return task;
        }
    }
}
