/*
 * Deletes one file and keeps a copy under a generated name, so Undo can put the file back and
 * Finish can discard the copy once the update commits.
 */
using System;
using System.IO;
using FC.model.language;
using FC.model.IO;
using FC.model.io;
using FC.model.exceptions.rollbackExceptions;

namespace FC.model.commands.command
{
    public class Delete : Command
    {
        private FileInfo file;
        private string backupDest = "";

        public Delete(FileInfo file)
        {
            this.file = file;
        }
        public Delete(string filepath):this(new FileInfo(filepath))
        {
        }

        /// <summary>
        /// The backup is made only if the file exists. If the delete fails, the backup is removed
        /// and FileInUseException stops the update, so the file is never taken as deleted.
        /// </summary>
        public override void Execute(){
            if(File.Exists(this.file.FullName)){
                this.backupDest = RSFile.GenerateNewFilename();
                File.Copy(this.file.FullName, this.backupDest);
            }

            try {
                File.Delete(this.file.FullName);
            } catch (System.Exception) {
                RSFile.TryDelete(this.backupDest, false);
                this.backupDest = "";
                throw new FileInUseException("Can't delete the file " + this.file.FullName + " because it is in use.");
            }
        }
        /// <summary>
        /// Does nothing when the file is already present. Otherwise it copies the backup back to
        /// the original path and then tries to delete the backup, ignoring any failure of that
        /// delete. A file that did not exist when the command ran has no backup and nothing to
        /// restore; otherwise it throws RBFileNoFoundException when the backup is missing.
        /// </summary>
        public override void Undo() {
            if(this.file.FullName.Length > 0 && File.Exists(this.file.FullName))
                return;
            if(this.backupDest.Length > 0 && File.Exists(this.backupDest)){
                File.Copy(this.backupDest, this.file.FullName);
                try {
                    File.Delete(this.backupDest);
                } catch (Exception) {

                }
            }else if(this.backupDest.Length > 0){
                throw new RBFileNoFoundException("Can't find the backed up file :" + this.backupDest);
            }
        }
        /// <summary>
        /// Commits the delete by removing the backup copy, ignoring any failure.
        /// </summary>
        public override void Finish(){
            if(this.backupDest.Length > 0 && File.Exists(this.backupDest)){
                try {
                    File.Delete(this.backupDest);
                } catch (Exception) {
                }
            }
        }
        public override string GetStatusMessage() {
            return Languages.CurrentLanguage.DeletingWord + this.file.FullName;
        }
    }
}
