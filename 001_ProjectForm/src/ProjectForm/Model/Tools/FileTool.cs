/*
 * File helpers of the program. A .RET project file is a zip archive holding the project database:
 * decompressRETfile extracts it into a working copy in the temporary folder, which the database
 * connection opens, and compressRETfile writes the working copy back into the .RET. The user's
 * copies of the program files (the RETScreen workbook templates) live in the user's application
 * data, where certifyFileVersion keeps them current from the program folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace ProjectForm.Model.Tools
{
    class FileTool
    {
        public const string RET_FILE_FILTER = "RETScreen projects (*.ret)|*.ret|All files (*.*)|*.*";

        /// <summary>
        /// Name of the project database inside a .RET archive.
        /// </summary>
        private const string STR_RET_ENTRY_NAME = "Project.mdb";

        /// <summary>
        /// Folder of the working copies in the temporary folder.
        /// </summary>
        private static readonly string STR_RET_TEMP_PATH = Path.Combine(Path.GetTempPath(), "RETScreen4");

        /// <summary>
        /// Adds the trailing separator when missing: "C:\Temp" becomes "C:\Temp\".
        /// </summary>
        public static string checkPath(string path)
        {
            if (path.EndsWith("\\") || path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                return path;
            else
                return path + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The program's folder in the user's application data, with its trailing separator.
        /// </summary>
        public static string getAppDataPath()
        {
            return checkPath(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RETScreen"), "RETScreen4"));
        }

        /// <summary>
        /// Makes sure the program's folder in the user's application data exists.
        /// </summary>
        public static void checkAppDataPath()
        {
            if (!Directory.Exists(getAppDataPath()))
            {
                Directory.CreateDirectory(getAppDataPath());
            }
        }

        /// <summary>
        /// Replaces the user's copy of a workbook template with the program folder's one when the
        /// copy is missing or older.
        /// </summary>
        public static void certifyFileVersion(string path, bool is2007)
        {
            string programFile = RETScreenWorkbook.GetInstallationProgramDir() +
                (is2007 ? RETScreenWorkbook.STR_MODEL_2007_NAME : RETScreenWorkbook.STR_MODEL_NAME);
            if (File.Exists(programFile) &&
                (!File.Exists(path) || File.GetLastWriteTimeUtc(path) < File.GetLastWriteTimeUtc(programFile)))
            {
                File.Copy(programFile, path, true);
            }
        }

        /// <summary>
        /// Removes the characters a file name can't hold: "a/b:c?.ret" becomes "abc.ret".
        /// </summary>
        public static string CleanFilename(string name)
        {
            string cleanName = "";
            foreach (char c in name)
            {
                if ("\\/:*?\"<>|".IndexOf(c) < 0 && Array.IndexOf(Path.GetInvalidFileNameChars(), c) < 0)
                    cleanName += c;
            }
            return cleanName;
        }

        /// <summary>
        /// Shows the open file dialog from the folder of startPath; "" when cancelled.
        /// </summary>
        public static string askForFilePath(string filter, string startPath)
        {
            string filePath = "";
            OpenFileDialog dlgOpenFile = new OpenFileDialog();
            dlgOpenFile.Filter = filter;
            dlgOpenFile.CheckFileExists = true;
            if (!startPath.Equals("") && Directory.Exists(Path.GetDirectoryName(startPath)))
            {
                dlgOpenFile.InitialDirectory = Path.GetDirectoryName(startPath);
            }
            if (dlgOpenFile.ShowDialog() == DialogResult.OK)
            {
                filePath = dlgOpenFile.FileName;
            }
            return filePath;
        }

        /// <summary>
        /// Extracts the project database of a .RET into a new working copy in the temporary folder
        /// and returns its path. A .RET that is not an archive is copied as it is, so the database
        /// connection decides whether it can be opened.
        /// </summary>
        public static string decompressRETfile(string retPath)
        {
            Directory.CreateDirectory(STR_RET_TEMP_PATH);
            string workingCopy = Path.Combine(STR_RET_TEMP_PATH, Path.GetRandomFileName());
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(retPath))
                {
                    archive.Entries[0].ExtractToFile(workingCopy);
                }
            }
            catch (InvalidDataException)
            {
                File.Copy(retPath, workingCopy);
            }
            return workingCopy;
        }

        /// <summary>
        /// Writes the working copy back into the .RET archive.
        /// </summary>
        public static void compressRETfile(string workingCopy, string retPath)
        {
            string newRetPath = retPath + ".tmp";
            File.Delete(newRetPath);
            using (ZipArchive archive = ZipFile.Open(newRetPath, ZipArchiveMode.Create))
            {
                archive.CreateEntryFromFile(workingCopy, STR_RET_ENTRY_NAME);
            }
            File.Copy(newRetPath, retPath, true);
            File.Delete(newRetPath);
        }

        /// <summary>
        /// Removes the working copies; one still in use stays.
        /// </summary>
        public static void deleteRetTempFiles()
        {
            if (Directory.Exists(STR_RET_TEMP_PATH))
            {
                foreach (string workingCopy in Directory.GetFiles(STR_RET_TEMP_PATH))
                {
                    try
                    {
                        File.Delete(workingCopy);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
