/*
 * Starts the application and routes its command line. Main first lets MustContinueUpdate finish
 * any pending update, and stops there if it did. A lone "-u" argument also stops it. Otherwise
 * Main reads the installed MDAC version from the registry. Below 2.6 it shows a localized error
 * message chosen by createMDACerrmessage. At 2.6 or above it compacts or creates a database for
 * "-c" or "-cdb", hands the other switches to the Retscreen controller, or opens the workbook
 * directly when no switch is given. Any exception is logged, tagged with the value that follows
 * "-l".
 */
using System;
using System.Windows.Forms;
using ProjectForm.Model.Tools;
using ProjectForm.Controlor;
using System.IO;
using Microsoft.Win32;
using ProjectForm.Model.Database;
using ProjectForm.Model.Utils;


using System.Diagnostics;
using ProjectForm.Model.Updater;

namespace ProjectForm
{
   public class Program
   {
      /// <summary>
      /// Row 0 holds language names and row 1 holds the message for the language in the same
      /// column, so the two rows must stay aligned and INT_NUMBER_OF_LANGUAGE must equal the column
      /// count.
      /// </summary>
      private static String[,] strMDACErrorMessages = { { "English", "French" },
                                                        { "This software requires Microsoft Data Access Components (MDAC) version 2.6 or higher to execute properly. Please download and install the necessary "
                                                        + "components or try to reinstall RETScreen4.",
                                                        "Ce logiciel nécessite Microsoft Data Access Components (MDAC) version 2.6 et plus pour s'éxécuter correctement. Veuillez télécharger et installer ces "
                                                        +"composants ou réinstaller RETScreen4."} };

      private const int INT_NUMBER_OF_LANGUAGE=2;

      public static String STR_RS1_NAME = "RETScreen4.RS1";

      [STAThread]
      public static void Main(string[] args)
      {
         double dNumMDAC = 0.0;
         String strMDAC = "";

         // This runs before the update check, on every start, including runs that only compact a
         // database.
         OneInstanceChecker.RemoveUnsedHWNDFromReg();

         // When an update is finished here, nothing else starts in this process.
         if (!MustContinueUpdate(args))
         {
             // Only a single "-u" argument skips startup; "-u" combined with other arguments does
             // not match and starts normally.
             if (args.Length != 1 || !args[0].Equals("-u"))
             {
                string strError = "";
                try
                {

                    //Put the callstack in the error handler for a later usage (if needed)
                    ErrorHandler.getInstance().setStackTrace(new StackTrace(System.Threading.Thread.CurrentThread, true));
                    
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    // bool.ToString gives "True", so the stored string is
                    // "UseCSharpToImport:True".
                    RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserInBuffer, "UseCSharpToImport:" + true);

                    //La valeur de base est 2.59
                    //A missing DataAccess key gives null rather than the default, and reads as 2.59 too
                    strMDAC = (String)Registry.GetValue(Registry.LocalMachine + "\\SOFTWARE\\Microsoft\\DataAccess", "FullInstallVer", "2.59") ?? "2.59";

                    //Get the first 3 digits and change "." (if needed) with outcome of NumberDecimalSeparator
                    strMDAC = strMDAC.Substring(0, 3).Replace(".", System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);

                    // Example: "2.81.1117.0" becomes "2.8", or "2,8" in a comma-decimal culture,
                    // and parses to 2.8 in the current culture.
                    dNumMDAC = Double.Parse(strMDAC);

                    // With the default "2.59", the three characters are "2.5", which is 2.5 and
                    // below the threshold, so the MDAC message is shown.
                    if (dNumMDAC >= 2.6)
                    {
                       //It will open RETScreen without the need of a workbook, modele or save settings
                       bool isNotExcel = true; 


                       // Every argument is scanned. Any recognised switch routes the launch to the
                       // controller, while "-c" and "-cdb" act at once and return.
                       for (int i = 0; i < args.Length; i++)
                       {
                          String strArg = args[i].ToLower();

                          // strArg is already lower-cased, so "-E" and "-e" both match.
                          if (strArg.Equals("-e") || strArg.Equals("-v") || strArg.Equals("-r") ||
                              strArg.Equals("-f") || strArg.Equals("-c")||
                              strArg.Equals("-cdb"))
                          {

                              isNotExcel = false;
                          }


                          if (strArg.Equals("-c"))
                          {
                              // Three values must follow "-c". Example: {"-c","a","b","c"} with i
                              // = 0 gives 4 - 0 = 4, which passes.
                              if (args.Length - i >= 4)
                              {
                                  DBManager.CompactDB(args[i + 1], args[i + 2],
                                                      args[i + 3]);
                              }
                              else
                              {
                                  MessageBox.Show("Wrong number of parameters to compact the file.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                              }
                              return;
                          }
                          
                          if (strArg.Equals("-cdb"))
                          {
                              // Three values must follow "-cdb", as for "-c".
                              if (args.Length - i >= 4)
                              {
                                  DBManager.CreateEmptyDatabaseFile(args[i + 1], args[i + 2],
                                                                    args[i + 3]);
                              }
                              else
                              {
                                  MessageBox.Show("Wrong number of parameters to create the file.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                              }
                              return;
                          }
                       }
                       

                        //To be sure we are using the latest version of the files.
                       FileTool.checkAppDataPath();//ticket 73
                       // The exact string "Excel 2007" selects the 2007 model path and passes
                       // true; every other version checks the default model path with false.
                       if (CommonTool.GetExcelVersion().Equals("Excel 2007"))
                       {
                           FileTool.certifyFileVersion(RETScreenWorkbook.getInstance().getAppRETScreenModel2007Path(), true);
                       }
                       else
                       {
                           FileTool.certifyFileVersion(RETScreenWorkbook.getInstance().getAppRETScreenModelPath(), false);
                       }

                       // isNotExcel stays true when no switch was seen, including when there are
                       // no arguments at all.
                       if (isNotExcel)
                       {
                          // The wait cursor covers only the time openWorkbook takes with an empty
                          // name.
                          Cursor.Current = Cursors.WaitCursor;
                          RETScreenWorkbook.getInstance().openWorkbook("");
                          Cursor.Current = Cursors.Default;
                       }
                       else
                       {
                          // The controller's constructor receives the full argument list,
                          // including any "-l" value.
                          new Retscreen(args);
                       }
                    }
                    else
                    {
                       String strMessage = createMDACerrmessage(args);
                       MessageBox.Show(strMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception myException)
                {
                   // If "-l" appears more than once, the value after the last one is passed to
                   // writeErrorLog.
                   for (int i = 0; i < args.Length; i++)
                   {
                      if (args[i].ToLower().Equals("-l") && i + 1 < args.Length)
                      {
                          strError = args[i + 1];
                      }
                   }

                   ErrorHandler.getInstance().writeErrorLog(myException, strError);
                }
                 
             }
         }

       }

       /// <summary>
       /// Telling The RETScreen user to download MDAC from the web
       /// </summary>
       /// <param name="args"></param>
       /// <returns></returns>
       public static String createMDACerrmessage(String[] args)
       {
          // strLang ends up as the value after the last "-l" whose next argument does not start
          // with "-", so "-l -e" leaves it unchanged.
          String strLang = "";
          int nIndex;

          if (args.Length > 0)
          {
             for (nIndex = 0; nIndex < args.Length; nIndex++)
             {
                if (args[nIndex].ToLower().Equals("-l") && nIndex + 1 < args.Length &&
                    (!args[nIndex + 1].StartsWith("-")))
                {
                   strLang = args[nIndex + 1];
                }
             }
          }

          String strErrmessage = "";

          // An empty language means no usable "-l" value was found, and English is the default.
          if (strLang.Equals(""))
          {
             strLang = "English";
          }

          // The match is case-insensitive. Example: "-l french" matches "French" in row 0 and
          // picks column 1.
          for (int i = 0; i < INT_NUMBER_OF_LANGUAGE; i++)
          {
             if (strMDACErrorMessages[0, i].ToLower().Equals(strLang.ToLower()))
             {
                strErrmessage = strMDACErrorMessages[1, i];
             }
          }

          // An unknown language such as "Spanish" matches nothing, so this second pass falls back
          // to the English column.
          if (strErrmessage.Equals(""))
          {
             for (int i = 0; i < INT_NUMBER_OF_LANGUAGE; i++)
             {
                if (strMDACErrorMessages[0, i].ToLower().Equals("english"))
                {
                   strErrmessage = strMDACErrorMessages[1, i];
                }
             }
          }
          

          return strErrmessage;
       }

    /// <summary>
    /// Returns true only when this is the sole running instance, the lock file is gone, an update
    /// is waiting and FinishUpdate reports success. On any exception it writes "0" to
    /// MachineInstallUpdate, warns the user and returns false, so normal startup continues.
    /// </summary>
    private static bool MustContinueUpdate(string[] args)
    {
        bool result = false;

        string blockingFile = RETScreenWorkbook.GetInstallationProgramDir() + "RETScreen4.ldb";
        
        // clean up
        try
        {
            // File.Delete does not throw when the file is absent. It throws when the file is in
            // use, and that case shows up in the File.Exists check below.
            File.Delete(blockingFile);
        }
        catch (Exception)
        {
            // failed to delete, will detect later
        }

        bool isTempBlockingFilePresent = File.Exists(blockingFile);
        if (ProcessChecker.IsOnlyInstanceRunning() && !isTempBlockingFilePresent)
        {
            try
            {
                if (LiveUpdate.IsUpdateWaitingForReopening())
                {
                    string strCmd = "";
                    for (int i=0; i < args.Length; i++)
                    {
                        // Each argument is quoted and followed by a space. Example: {"-e","my
                        // file.xls"} becomes "\"-e\" \"my file.xls\" ".
                        strCmd += ("\"" + args[i] + "\" ");
                    }
                    RETScreenRegistry.WriteRSKey(RETScreenRegKey.UserLastCmd, strCmd);

                    result = LiveUpdate.FinishUpdate();
                }
            }
            catch (Exception)
            {
                RETScreenRegistry.WriteRSKey(RETScreenRegKey.MachineInstallUpdate, "0");
                MessageBox.Show("Error while Updating. Try to download the update again.");
            }
        }

        return result;
    }
   }

   
}
