/*
 * French text for every message the updater shows, given as overrides of the Language base class.
 * Program registers it when the machine install language reads as French. Each getter returns a
 * fixed string. Some entries are prefixes that callers join straight to other text, so their
 * trailing spaces are part of the message, and message box captions, status lines and prompts all
 * come from here.
 */
namespace FC.model.language {
	class French:Language {

		/// <summary>
		/// Program compares the registry value with this ID's string form, ignoring case, to choose
		/// French.
		/// </summary>
		public static LanguageID ID {
			get { return frenchID; }
		}

		/// <summary>
		/// Passes the same ID object that the static ID property returns.
		/// </summary>
		public French():base(frenchID) {
		}

		public override string CancelWord {
			get {
				return "Annuler";
			}
		}

		public override string ClickDetails {
			get {
				return "Cliquez sur <Détails> pour plus d'information.";
			}
		}

		public override string DecompressingWord {
			get {
				return "Décompression ";
			}
		}

		public override string DetailsWord {
			get {
				return "Détails";
			}
		}

		public override string DownloadingWord {
			get {
				return "Téléchargement de ";
			}
		}

		public override string EmailWord {
			get {
				return "Courriel";
			}
		}

		public override string EnterYourEmail {
			get {
				return "Entrez votre adresse de courriel avec laquelle vous êtes enregistré.";
			}
		}

		/// <summary>
		/// Caption of the error box that Program shows when an exception reaches Main.
		/// </summary>
		public override string ErrorWord {
			get {
				return "Erreur";
			}
		}

		public override string ErrorOccured {
			get {
				return "Une erreur est survenue";
			}
		}

		public override string ExecutingWord {
			get {
				return "Exécution de ";
			}
		}

		public override string LiveUpdate {
			get {
                return "RETScreen - Mise à jour";
			}
		}

		/// <summary>
		/// Worded as a yes/no question.
		/// </summary>
		public override string NeedToRegisterOnWebPage {
			get {
				return "L'adresse courriel que vous avez entrée n'a pas été trouvée. Voulez-vous enregistrer un compte sur le site de RETScreen?";
			}
		}

		public override string NoInternetConnection {
			get {
				return "Impossible d'établir une connection avec le serveur de RETScreen.";
			}
		}

		/// <summary>
		/// Returns a web address, not display text.
		/// </summary>
		public override string RegisterWebLink {
			get {
				return "http://www.energy-tool.example/fr/register.php";
			}
		}

		public override string RemovingWord {
			get {
				return "Suppression de ";
			}
		}

		public override string RetryWord {
			get {
				return "Réessayer";
			}
		}

		public override string ProblemDownloadingFiles {
			get {
				return "Un problème est survenu pendant le téléchargement des mise à jour. Essayez de nouveau. Si le problème persiste, essayez de télécharger l'installation complète à partir du site Web de RETScreen (http://www.energy-tool.example).";
			}
		}
		public override string ProblemUpdatingFiles {
			get {
				return "Un problème est survenu pendant la mise à jour des fichiers. Essayez de nouveau. Si le problème persiste, essayez de télécharger l'installation complète à partir du site Web de RETScreen (http://www.energy-tool.example).";
			}
		}

		public override string SoftBadInstall {
			get {
				return "RETScreen4 ne semble pas être installé correctement. Essayez de réinstaller le logiciel à partir du site Web (http://www.energy-tool.example).";
			}
		}

		public override string SoftBadVersion {
			get {
				return "Pour mettre à jour le logiciel, vous devez télécharger l'installation complète à partir du site Web (http://www.energy-tool.example).";
			}
		}

		public override string SysUpToDate {
			get {
				return "Le logiciel est à jour.";
			}
		}

		public override string TryRebooting {
			get {
				return "Certains fichiers ne peuvent être mis à  jour. Essayer de redémarer et ensuite de relancer RETScreen pour compléter la mise à jour. ";
			}
		}

		public override string UnknownError {
			get {
				return "Une erreur inconnue est survenue. Essayez de nouveau. Si le problème persiste, contactez RETScreen.";
			}
		}

		public override string UpdateWord {
			get {
				return "Mise à jour";
			}
		}

		/// <summary>
		/// Used as a prefix: RegistryCmd appends RegistryWord, giving "Mise à jour de Base de
		/// registre ".
		/// </summary>
		public override string UpdatingWord {
			get {
                return "Mise à jour de ";
			}
		}
		public override string UpdateCanceled {
			get {
                return "Mise à jour annulée.";
			}
		}

		/// <summary>
		/// Worded as a yes/no question.
		/// </summary>
		public override string UpdateIsAvailable {
			get {
				return "Une mise à jour est disponible. Voulez-vous mettre à jour le logiciel?";
			}
		}

		public override string WaitingForCallAppToClose {
			get {
				return "Attente de la fermeture de RETScreen...";
			}
		}

		public override string WaitWhileUpdating {
			get {
                return "Mise à jour de RETScreen...";
			}
		}

		public override string CopyWord {
			get {
				return "Copie ";
			}
		}

		public override string DeletingWord {
			get {
				return "Suppression de ";
			}
		}

		public override string RegistryWord {
			get {
				return "Base de registre ";
			}
		}

		public override string RollBackWord {
			get {
				return "Rollback ";
			}
		}
		
		public override string UpdateComplete {
			get {
                return "Mise à jour complétée";
			}
		}

		public override string CloseWord {
			get {
                return "Fermer";
			}
		}
		
		/// <summary>
		/// ForceDelete shows this, a space, the full file path, a space and CloseFileAndRetry, all
		/// in one Retry/Cancel box.
		/// </summary>
		public override string FileInUse {
			get {
				return "Le fichier suivant est en cours d'utilisation :";
			}
		}
		
		/// <summary>
		/// Refers to the Retry button of that box, whose caption comes from Windows rather than
		/// RetryWord.
		/// </summary>
		public override string CloseFileAndRetry {
			get {
				return "Fermez le fichier et cliquez sur Réessayer.";
			}
		}

		/// <summary>
		/// Static readonly, so it is set during class initialization, before ID or the constructor
		/// can read it.
		/// </summary>
		private static readonly LanguageID frenchID = new LanguageID("French");
	}
}
