/*
 * Downloads one or more URLs in 1 MiB blocks and hands each block to a save function. By default
 * that function appends to a file, and DownloadToString instead collects text. A first pass opens
 * every URL only to sum the file sizes; a second pass streams them in order. While streaming it
 * raises TotalProgressChanged for the overall percentage and StatusChanged for the per-file
 * percentage. An AutoResetEvent passed by the caller cancels the download, and it is checked after
 * every block.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Text;
using System.Threading;

//Class that can download a file or string from a given URL
namespace RSF.core.updater
{
    public class FileDownloader: IDisposable
   {
       #region Constants

       /// <summary>
       /// Each block is 1024 * 1024 = 1,048,576 bytes per read.
       /// </summary>
       private const int DOWNLOAD_BLOCK_SIZE = 1024 * 1024;
        /// <summary>
       /// Defines file compression and storage Schema
       /// </summary>
       public class FileDef
       {
           public FileDef(String aFileName, String aCompressFileName, String aStoreDir, String aDownloadPath, bool isCompressed)
           {
               theFileName = aFileName;
               theCompressFileName = aCompressFileName;
               theStoreDir = aStoreDir;
               theDownloadPath = aDownloadPath;
               this.isCompressed = isCompressed;
           }

           /// <summary>
           /// Example: StorePath "C:\tmp\" with FileName "a.exe" and not compressed gives
           /// "C:\tmp\a.exe"; when compressed, CompressFileName is used instead.
           /// </summary>
           public String GetSaveAsPath()
           {
               if (isCompressed)
               {
                   return StorePath + CompressFileName;
               }
               return StorePath + FileName;
           }

           #region AccessorMethods

           public String FileName
           {
               get { return theFileName; }
               set { theFileName = value; }
           }
           public String CompressFileName
           {
               get { return theCompressFileName; }
               set { theCompressFileName = value; }
           }
           public String StorePath
           {
               get
               {
                   string str = ""; 
                       // A backslash is appended only when missing, so "C:\tmp" and "C:\tmp\" both
                       // give "C:\tmp\".
                       if (!theStoreDir.EndsWith("\\")) 
                       { 
                           str = "\\"; 
                       }
                       return theStoreDir + str; 
                  }
               set { theStoreDir = value; }
           }
           public String DownloadPath
           {
               get { return theDownloadPath; }
               set { theDownloadPath = value; }
           }

           public bool Compressed
           {
               get { return isCompressed; }
               set { isCompressed = value; }
           }

           #endregion

           #region Attributes

           private String theFileName;
           private String theCompressFileName;
           private String theStoreDir;
           private String theDownloadPath;
           private bool isCompressed;

           #endregion
        }
        #endregion

        #region Public Interfaces

       public FileDownloader()
       {
           // This sets the process-wide default proxy, so every later WebRequest uses the system
           // proxy settings, not only this downloader.
           WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
       }

        public event DownloadProgressHandler TotalProgressChanged;
       //Save to file function used; Allow to redefine the function used for different needs
       public delegate void SaveFct(byte[] buffer, int count, String fileName);
        public event DownloadProgressHandler StatusChanged;

        /// <summary>
        /// Download the given Url to string
        /// </summary>
        /// <param name="url">Download Url</param>
        /// <param name="aCancelEvent">Cancel Event</param>
        /// <returns>Url content as string</returns>
        public string DownloadToString(string url, AutoResetEvent aCancelEvent)
        {
            string str = "";
            // "nothing" only fills the file parameter. The delegate ignores the file name, so no
            // file is written.
            Download(url, "nothing", aCancelEvent, delegate(byte[] buffer, int count, String fileName)
            {
                // Code page 1251 is a single-byte encoding, so decoding each block separately
                // never splits a character across blocks.
                str += Encoding.GetEncoding(1251).GetString(buffer, 0, count);
            });

            return str;
        }

       /// <summary>
       /// Download the content of the given Url to the target file
       /// </summary>
       /// <param name="url">Download Url</param>
       /// <param name="file">Save as filepath</param>
       /// <param name="aCancelEvent">Cancel</param>
       public void Download(String url, String file, AutoResetEvent aCancelEvent)
        {
            Download(url, file, aCancelEvent, SaveToFile);
        }
       /// <summary>
       /// Download the given file into the store path
       /// </summary>
       /// <param name="url">Url to download</param>
       /// <param name="file">target file path</param>
       /// <param name="aCancelEvent">cancel</param>
       /// <param name="aSaveFct">Save to file function used; Allow to redefine the function used for different needs</param>
        public void Download(String url, String file, AutoResetEvent aCancelEvent, SaveFct aSaveFct)
        {
            FileInfo fi = new FileInfo(file);
            List<FileDef> files = new List<FileDef>();
            // The URL is stored as a single uncompressed FileDef, so GetSaveAsPath rebuilds the
            // same directory and name.
            files.Add(new FileDef(fi.Name.ToString(), "", fi.Directory.ToString(), url, false));
            Download(files, aCancelEvent, aSaveFct);
        }

       /// <summary>
       /// Download the given list of files and store them into the store path
       /// </summary>
       /// <param name="files">List of files to download</param>
        /// <param name="aCancelEvent">Cancel</param>
        public void Download(List<FileDef> files, AutoResetEvent aCancelEvent)
        {
            Download(files, aCancelEvent, SaveToFile);
        }

       /// <summary>
       /// Download the given list of files and store them into the store path
       /// </summary>
       /// <param name="files">List of files to download</param>
       /// <param name="aCancelEvent">Cancel</param>
       /// <param name="aSaveFct">Save to file function used; Allow to redefine the function used for different needs</param>
       public void Download(List<FileDef> files, AutoResetEvent aCancelEvent, SaveFct aSaveFct)
       {
           long downloadedBytes = 0;
           long totalFileSize = 0;
           bool isDownloadCancelled = false;
           DownloadData downloadData = null;
           try
           {
               if (aCancelEvent != null)
               {
                   // Reset clears any earlier signal, so only a cancel raised during this call
                   // stops it.
                   aCancelEvent.Reset();
               }
               List<long> partFileSizesList = new List<long>(files.Count);


               // The first pass only reads sizes. Their sum is the denominator for overall
               // progress, and each entry is the denominator for that file's percentage.
               for (int i=0; i< files.Count; i++)
               {
                   downloadData = DownloadData.Create(files[i].DownloadPath, files[i].GetSaveAsPath());
                   partFileSizesList.Add(downloadData.getFileSize());
                   totalFileSize += partFileSizesList[i];

                   downloadData.Close();
               }

               for (int i = 0; i < files.Count; i++)
               {
                   downloadData = DownloadData.Create(files[i].DownloadPath, files[i].GetSaveAsPath());
                   String filename = Path.GetFileName(files[i].GetSaveAsPath());
                   RaiseStateChanged(downloadData.getDownloadStatus(), filename);

                   byte[] buffer = new byte[DOWNLOAD_BLOCK_SIZE];

                   // Whatever getStartPoint reports is counted as already downloaded before any
                   // bytes are read.
                   downloadedBytes += downloadData.getStartPoint();

                   int count;

                   long localProgressBytes = 0;

                   // Read returns 0 at the end of the stream, which ends the loop for this file.
                   while ((count = downloadData.getDownloadStream().Read(buffer, 0, DOWNLOAD_BLOCK_SIZE)) > 0)
                   {
                       downloadedBytes += count;
                       localProgressBytes += count;

                       if (downloadData.isProgressKnown())
                       {
                           RaiseProgressChanged(downloadedBytes, totalFileSize);

                           // Example: 512 KiB read of a 2 MiB file gives (0.25)*100 = 25.
                           int currentFileDone = (int)(((double)localProgressBytes / (double)partFileSizesList[i]) * 100);
                           RaiseStateChanged(currentFileDone, downloadData.getDownloadStatus(), filename);
                       }

                       // The save function is called once per block, in stream order, with the
                       // target path; SaveToFile appends, so blocks are written in sequence.
                       aSaveFct(buffer, count, files[i].GetSaveAsPath());

                       if (isCancelled(aCancelEvent))
                       {
                           // Setting i to files.Count before break also ends the outer loop, so no
                           // further files are opened after a cancel.
                           isDownloadCancelled = true;
                           i = files.Count;
                           break;
                       }
                   }
                   downloadData.Close();
               }
               // A cancelled download doesn't report itself complete.
               if (!isDownloadCancelled)
                   RaiseProgressChanged(totalFileSize, totalFileSize);
           }
           finally
           {
               // This closes the last opened download when an exception leaves it open.
               if (downloadData != null)
               {
                   downloadData.Close();
               }
           }
       }
   
        /// <summary>
        /// Save to file file function used; Allow to redefine the function used for different needs
        /// </summary>
       /// <param name="buffer"></param>
       /// <param name="count"></param>
       /// <param name="fileName"></param>
        private void SaveToFile(byte[] buffer, int count, String fileName)
        {
            FileStream targetStream = null;

            try
            {
                string theDirName = Path.GetDirectoryName(fileName);

                if (!Directory.Exists(theDirName))
                {
                    Directory.CreateDirectory(theDirName);

                }



                // FileMode.Append creates the file if it does not exist and writes at its end. The
                // file is opened and closed for every block.
                targetStream = File.Open(fileName, FileMode.Append, FileAccess.Write);

                targetStream.Write(buffer, 0, count);
            }
            finally
            {
                if (targetStream != null)
                {
                    targetStream.Close();
                }
            }
        }

       private void RaiseStateChanged(HttpStatusCode aHttpStatusCode, String aFilename)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, new DownloadEventArgs(aHttpStatusCode, aFilename));
            }
        }

       private void RaiseStateChanged(int currentFileDone, HttpStatusCode aHttpStatusCode, String aFilename)
       {
           if (StatusChanged != null)
           {
               StatusChanged(this, new DownloadEventArgs(currentFileDone, aHttpStatusCode, aFilename));
           } 
       }


        private void RaiseProgressChanged(long current, long target)
        {
            // Example: 3 MiB of 12 MiB gives 0.25 * 100 = 25.
            int progressPercentage = (int)(((double)current / (double)target) * 100);

            if (TotalProgressChanged != null)
            {
                TotalProgressChanged(this, new DownloadEventArgs(progressPercentage));
            }
        }

        private bool isCancelled(AutoResetEvent aAutoResetEvent)
        {
            // WaitOne(0) tests the event without blocking, and on an AutoResetEvent a successful
            // test also resets it. A null event never cancels.
            return ((aAutoResetEvent == null) ? false : aAutoResetEvent.WaitOne(0, false));
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
          }
        #endregion
    }
}
