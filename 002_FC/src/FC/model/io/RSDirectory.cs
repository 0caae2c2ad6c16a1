/*
 * Static file-system helpers for applying an update: path normalisation, deletion of a locked file
 * with a Retry/Cancel prompt in the current language, and recursive folder moves and deletes.
 * Moves clear each destination file through ForceDelete before moving, and deletes go as far as
 * they can and return false if anything is left.
 */
using System;
using System.Windows.Forms;
using System.IO;
using FC.model.language;

namespace FC.model.IO {
	public static class RSDirectory {
		/// <summary>
		/// Appends the separator only when it is missing, e.g. "C:\Temp" becomes "C:\Temp\" while
		/// "C:\Temp\" comes back unchanged; a null path throws.
		/// </summary>
		public static string CheckPath(string path) {
			if (path.EndsWith( "\\" ) || path.EndsWith( "/" ))
				return path;
			else
				return path + "\\";
		}
		
		
		/// <summary>
		/// Returns true once the file no longer exists, including when it never existed, and false
		/// only after the user picks Cancel; Retry simply loops back to another delete attempt.
		/// </summary>
		public static bool ForceDelete(FileInfo aFile) {
			bool cancelled = false;
			while (File.Exists(aFile.FullName) && !cancelled) {
				try {
					File.Delete(aFile.FullName);
				} catch (Exception) {
					DialogResult aButton = MessageBox.Show(
						Languages.CurrentLanguage.FileInUse+" "+aFile.FullName+" "+Languages.CurrentLanguage.CloseFileAndRetry,
						"Delete",
                    	MessageBoxButtons.RetryCancel);
					cancelled = ((aButton == DialogResult.Abort)
								|| (aButton == DialogResult.Ignore)
								|| (aButton == DialogResult.Cancel));
				}
			}
			
			return !cancelled;
		}
		
		
		private static bool DirectoryMove(
			String srcDirPath,
			 String destDirPath) {
			DirectoryInfo dir = new DirectoryInfo(srcDirPath);
			FileInfo[] files = dir.GetFiles();
			DirectoryInfo[] dirs = dir.GetDirectories();
			
			bool isMoved = true;
			
			// Move files
			FileInfo destFile;
			foreach (FileInfo file in files) {
				// File.Move throws when the destination exists, so the target is cleared first.
				destFile = new FileInfo(destDirPath + "\\" + file.Name);
				// A target the user leaves in place is not moved onto, and the failure is kept.
				if (ForceDelete(destFile))
					File.Move(
						file.FullName,
						destFile.FullName);
				else
					isMoved = false;
			}
			
			// Move directories and subdirectories
			foreach (DirectoryInfo subDir in dirs) {
				if (!Directory.Exists(destDirPath + subDir.Name))
					Directory.CreateDirectory(destDirPath + "\\" + subDir.Name);
				isMoved = (DirectoryMove(
					subDir.FullName,
					destDirPath + "\\" + subDir.Name)?
					isMoved: false);
				// Delete currently moved directory
				Directory.Delete(subDir.FullName);
			}
			
			return isMoved;
		}
		
		
		public static bool TryDeleteDir(string path) {
			return TryDeleteDir(new DirectoryInfo(path));
		}
		
		public static bool TryDeleteDir(DirectoryInfo srcDirectory) {
			bool foundAllFiles = true;
			try {
				FileInfo[] files = srcDirectory.GetFiles();
				DirectoryInfo[] dirs = srcDirectory.GetDirectories();
				
				foreach (FileInfo file in files)
					try {
						File.Delete(file.FullName);
					} catch (Exception) {
						foundAllFiles = false;
					}
					
				// The recursive call runs before its result is tested, so every subdirectory is
				// tried even after an earlier failure; Directory.Delete below is not recursive and
				// only succeeds once the files and subfolders are gone.
				foreach (DirectoryInfo subDir in dirs)
					foundAllFiles = (TryDeleteDir(subDir)?
						foundAllFiles:
						false);
				
				try {
					Directory.Delete(srcDirectory.FullName);
				} catch (Exception) {
					foundAllFiles = false;
				}
			}
			catch (Exception)
			{
				foundAllFiles = false;
			}
			
			return foundAllFiles;
		}
		
	}
}
