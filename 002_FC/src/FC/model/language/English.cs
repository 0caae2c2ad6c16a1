/*
 * Supplies the English message strings by overriding every Language property with a fixed literal.
 * The static englishID is created once and handed to the base constructor, which registers each
 * new English instance under it. ID exposes that same LanguageID, so callers can refer to English
 * by its ID.
 */
namespace FC.model.language
{
    public class English : Language
    {
        /// <summary>
        /// Shared by every instance, so all English objects register under the same LanguageID.
        /// </summary>
        private static readonly LanguageID englishID = new LanguageID("English");
        
        public English():base(englishID)
        {
        }

        public override string CancelWord
        {
            get { return "Cancel"; }
        }

        public override string CopyWord
        {
            // Ends with a space so that a name can follow it directly.
            get { return "Copy of "; }
        }

        public override string ClickDetails
        {
            // Refers to the Details button; FCControler shows this as the action text after a
            // failed update.
            get { return "Click on <Details> for more information."; }
        }

        public override string DecompressingWord
        {
            get { return "Decompressing "; }
        }

        public override string DeletingWord
        {
            // Delete.GetStatusMessage appends the full path, so "Deleting " followed by
            // C:\Apps\old.dll shows as "Deleting C:\Apps\old.dll" in the progress text.
            get { return "Deleting "; }
        }

        public override string DetailsWord
        {
            get { return "Details"; }
        }

        public override string DownloadingWord
        {
            get { return "Downloading : "; }
        }

        public override string EmailWord
        {
            get { return "Email"; }
        }

        public override string EnterYourEmail
        {
            get { return "Enter your email you are register with."; }
        }

        public override string ErrorWord
        {
            get { return "Error"; }
        }

        public override string ErrorOccured
        {
            get { return "An error occured"; }
        }

        public override string ExecutingWord
        {
            get { return "Executing "; }
        }

        public override string LiveUpdate
        {
            get { return "RETScreen Update"; }
        }

        public override string NeedToRegisterOnWebPage
        {
            get { return "The email you have entered is not registered in RETScreen database. Do you want to register an account on RETScreen Website?"; }
        }

        public override string NoInternetConnection
        {
            get { return "Unable to establish a connection with the RETScreen server."; }
        }

        public override string ProblemDownloadingFiles
        {
            get { return "Problem occured while downloading updates. Please try again. If the problem occured again, try downloading the full installation from RETScreen Website (http://www.energy-tools.example)."; }
        }

        /// <summary>
        /// FCControler shows this in a message box when an update fails, and it stays in the status
        /// line after the rollback.
        /// </summary>
        public override string ProblemUpdatingFiles
        {
            get { return "Problem occured while updating files. Please try again. If the problem occured again, try downloading the full installation from RETScreen Website (http://www.energy-tools.example)."; }
        }

        public override string RegistryWord
        {
            get { return "Registry "; }
        }
        
        /// <summary>
        /// Unlike its neighbours, this value is an address rather than a sentence.
        /// </summary>
        public override string RegisterWebLink
        {
            get { return "http://www.energy-tools.example/ang/register.php"; }
        }
        public override string RemovingWord
        {
            get { return "Removing "; }
        }

        public override string RetryWord
        {
            get { return "Retry"; }
        }

        /// <summary>
        /// Status text shown while the command manager reports the RollBack state.
        /// </summary>
        public override string RollBackWord
        {
            get { return "Rollback"; }
        }

        public override string UnknownError
        {
            get { return "An unknown error occured. Please try again. If this error occured again, please contact RETScreen."; }
        }

        public override string UpdateWord
        {
            get { return "Update"; }
        }

        public override string UpdateIsAvailable
        {
            get { return "Update is available. Do you want to update?"; }
        }

        /// <summary>
        /// Status text shown while the command manager reports the Updating state; the action text
        /// beside it carries each step's own message.
        /// </summary>
        public override string UpdatingWord
        {
            get { return "Updating "; }
        }

        public override string UpdateCanceled
        {
            get { return "Update canceled."; }
        }

        public override string SoftBadInstall
        {
            get { return "RETScreen4 doesn't seem to be installed properly. Please re-install the software from http://www.energy-tools.example"; }
        }

        public override string SoftBadVersion
        {
            get { return "The current version is incompatible with the last updates. You must download the last installer from http://www.energy-tools.example in order to update."; }
        }

        public override string SysUpToDate
        {
            get { return "The software is up to date."; }
        }

        /// <summary>
        /// Shown when the main application would not close, and also when a file in use stops the
        /// update; in the second case a rollback follows.
        /// </summary>
        public override string TryRebooting
        {
            get { return "Some files can't be updated. Try to reboot and restart RETScreen to complete the update."; }
        }

        /// <summary>
        /// The first status text shown, while the updater asks the main application to close and
        /// waits for it to exit.
        /// </summary>
        public override string WaitingForCallAppToClose
        {
            get { return "Waiting for RETScreen to close..."; }
        }

        /// <summary>
        /// Replaces the waiting text once the main application has closed and copying begins.
        /// </summary>
        public override string WaitWhileUpdating
        {
            get { return "Please wait while updating ..."; }
        }

        /// <summary>
        /// Static access to the same shared ID that each instance registers under.
        /// </summary>
        public static LanguageID ID { get { return englishID;}}

        public override string UpdateComplete
        {
            get { return "Update complete."; }
        }

        public override string CloseWord
        {
            get { return "Close"; }
        }

        public override string FileInUse
        {
            get { return "The following file is currently in use:"; }
        }

        public override string CloseFileAndRetry
        {
            get { return "Close the file and press Retry."; }
        }
    }
}
