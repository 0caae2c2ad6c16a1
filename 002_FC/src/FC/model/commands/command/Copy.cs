/*
 * Replaces one installed file with a new one as an undoable step. Execute backs up any existing
 * target under a generated name, removes the target and copies the source in. Undo deletes
 * whatever is at the target and copies the backup back, while Finish only deletes the backup.
 * Execute comes first and is followed by either Undo or Finish; the backup path in backupDest is
 * the state they share.
 */
using System;
using System.IO;
using FC.model.io;
using FC.model.IO;
using FC.model.exceptions.rollbackExceptions;

namespace FC.model.commands.command
{
    public class Copy : Command
    {
        private FileInfo source;
        private FileInfo dest;
        /// <summary>
        /// Empty means no backup was taken; Undo and Finish both check this before touching the
        /// temporary file.
        /// </summary>
        private string backupDest = "";

        public Copy(string source, string dest):this(new FileInfo(source), new FileInfo(dest))
        {

        }

        public Copy(FileInfo source, FileInfo dest)
        {
            this.source = source;
            this.dest = dest;
        }

        /// <summary>
        /// Execution of copying command
        /// </summary>
        public override void Execute()
        {
            // The source must exist, otherwise FileNotFoundException is thrown before anything on
            // disk changes.
            if (source.FullName.Length > 0 && File.Exists(source.FullName))
            {
                if (dest.FullName.Length > 0 && File.Exists(dest.FullName))
                {
                    //multiple same versions can be installed. Sometimes with the same file in different directories.
                    //They all share the same version no. but the files could be different byte to byte.
                    //The filename needs to be convert to something random in order to prohibit overriding somewhere hidden. But not take that of another version (always same).
                    backupDest = RSFile.GenerateNewFilename();
                    File.Copy(dest.FullName, backupDest);
                }
                // If the target cannot be removed, FileInUseException is thrown after the backup
                // was already made, so the backup is left for Undo or Finish to handle.
                if (RSDirectory.ForceDelete(dest))
                {
                    // File.Copy does not overwrite, so this step relies on ForceDelete having just
                    // removed the target.
                    File.Copy(source.FullName, dest.FullName);
                }
                else
                {
                    throw new FileInUseException("Can't update the file " + source.FullName + " because it is in use.");
                }
            }
            else
            {
                throw new System.IO.FileNotFoundException("Can't find the new file : " + source.FullName);
            }
        }

        /// <summary>
        /// Undo the copying command.
        /// If the command had to copy the old file back, delete the new file. Then copy back the old file. 
        /// If the command did not had to copy the old file back, delete the new file.
        /// </summary>
        public override void Undo()
        {
            //if the files still exist because not completed
            if (dest.FullName.Length > 0 && File.Exists(dest.FullName))
            {
                try
                {
                    File.Delete(dest.FullName);
                }
                catch (Exception)
                {
                    // When the new file cannot be deleted, the backup is not restored and stays on
                    // disk.
                    throw new RBFileInUseException("The new updated file cannot be removed : " + dest.FullName);
                }
            }
            //restore the old file if previously did copy
            if (backupDest.Length > 0 && File.Exists(backupDest))
            {
                // The target is gone at this point, so copying the backup back cannot collide with
                // an existing file.
                File.Copy(backupDest, dest.FullName);
                //delete the temp file
                try
                {
                    File.Delete(backupDest);
                }
                catch (Exception)
                {
                    //the temporary file is left behind if it can't be deleted.
                }
            }
        }

        /// <summary>
        /// Clean the generated files by the copy.
        /// </summary>
        public override void Finish()
        {
            if (backupDest.Length > 0 && File.Exists(backupDest))
            {
                try
                {
                    File.Delete(backupDest);
                }
                catch (Exception)
                {
                    //the temporary file is left behind if it can't be deleted.
                }
            }
        }

        public override String GetStatusMessage()
        {
            return dest.FullName;
        }
    }
}
