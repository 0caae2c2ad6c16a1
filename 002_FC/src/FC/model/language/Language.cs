/*
 * Base for a user interface language. Every message is an abstract string property, and each
 * constructed instance passes itself to Languages.Register along with its LanguageID. Callers read
 * the strings through Languages.CurrentLanguage, as Delete and FCControler do, so a new language
 * must override every property before it can be constructed.
 */
namespace FC.model.language
{
    public abstract class Language
    {
        /// <summary>
        /// Because registration happens in the base constructor, every subclass is registered just
        /// by being constructed, and its ID is already stored by the time it is registered.
        /// </summary>
        public Language(LanguageID aLanguage)
        {
            this.language = aLanguage;

            Languages.Register(this);
        }

        /// <summary>
        /// Returns the LanguageID's string form, so the language appears under that name wherever
        /// it is turned into text.
        /// </summary>
        public override string ToString()
        {
            return language.ToString();
        }

        private LanguageID language;

        /// <summary>
        /// Strings that end in a space, such as DeletingWord, serve as prefixes that have a file
        /// path appended.
        /// </summary>
        public abstract string CancelWord{ get;}
        public abstract string CloseFileAndRetry { get; }
        public abstract string ClickDetails { get; }
        public abstract string CloseWord { get; }
        public abstract string CopyWord { get; }
        public abstract string DecompressingWord { get; }
        public abstract string DeletingWord { get; }
        public abstract string DetailsWord { get; }
        public abstract string DownloadingWord { get; }
        public abstract string EmailWord { get; }
        public abstract string EnterYourEmail { get; }
        public abstract string ErrorWord { get; }
        public abstract string ErrorOccured { get; }
        public abstract string ExecutingWord { get; }
        /// <summary>
        /// FileInUse and CloseFileAndRetry describe a locked file. TryRebooting covers two cases:
        /// the main application could not be closed, or a file in use stopped the update.
        /// </summary>
        public abstract string FileInUse { get; }
        public abstract string LiveUpdate { get; }
        public abstract string NeedToRegisterOnWebPage { get; }
        public abstract string NoInternetConnection { get; }
        public abstract string RegisterWebLink { get; }
        public abstract string RemovingWord { get; }
        public abstract string RegistryWord  { get; }
        public abstract string RetryWord { get; }
        public abstract string RollBackWord { get; }
        public abstract string ProblemDownloadingFiles { get; }
        public abstract string ProblemUpdatingFiles { get; }
        public abstract string SoftBadInstall { get; }
        public abstract string SoftBadVersion { get; }
        public abstract string SysUpToDate { get;}
        public abstract string TryRebooting { get; }

        public abstract string UnknownError { get; }
        public abstract string UpdateWord { get; }
        public abstract string UpdatingWord { get; }
        public abstract string UpdateCanceled { get; }

        public abstract string UpdateComplete { get; }
        public abstract string UpdateIsAvailable { get; }

        public abstract string WaitWhileUpdating { get; }
        public abstract string WaitingForCallAppToClose { get; }


    }
}
