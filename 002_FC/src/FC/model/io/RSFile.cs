/*
 * Picks random unused file names in a directory or the temp folder, and deletes files, retrying
 * failures while the user picks Retry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using FC.model.language;

namespace FC.model.IO
{
	public class RSFile
	{
		public static string GenerateNewFilename(string dir, string extension)
		{
			string fileName;
			do
			{
				// Replaces the random extension: "k3x9.q2a" with "csv" gives "k3x9.csv"; the bare
				// name, not the path, is returned.
				fileName = Path.GetFileNameWithoutExtension(Path.GetRandomFileName())
					+ "." + extension;
			} while (File.Exists(RSDirectory.CheckPath(dir) + fileName));

			return fileName;
		}

		public static string GenerateNewFilename(string dir)
		{
			return GenerateNewFilename(dir, "tmp");
		}

		public static string GenerateNewFilename()
		{
			string path;
			do
			{
				path = Path.GetTempPath() + Path.GetRandomFileName();
			} while (File.Exists(path));

			return path;
		}

		public static bool TryDelete(string path, bool TellUser)
		{
			bool giveUp = false;
			// giveUp ends the loop: it turns true on Cancel, or at once when TellUser is false.
			while (File.Exists(path) && !giveUp)
			{
				try
				{
					File.Delete(path);
				}
				catch (Exception)
				{
					if (TellUser)
						giveUp = (MessageBox.Show(Languages.CurrentLanguage.FileInUse + " " + path, Languages.CurrentLanguage.ErrorWord,
							MessageBoxButtons.RetryCancel, MessageBoxIcon.Error) == DialogResult.Cancel);
					else
						giveUp = true;
				}
			}

			// True means the file survived.
			return File.Exists(path);
		}
	}
}
