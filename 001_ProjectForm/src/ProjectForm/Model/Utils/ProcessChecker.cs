/*
 * Check has the signature of a thread-pool or timer callback: it waits two seconds, raises Close,
 * then exits the application. IsOnlyInstanceRunning counts processes that share the current
 * process's name, and returns true when the count is one.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace ProjectForm.Model.Utils
{
   public class ProcessChecker
   {
      public delegate void CloseAppDelegate();
      public event CloseAppDelegate Close;

       public void Check(object obj)
       {
           try
           {
               // sleep for a while
               Thread.Sleep(2000);

               // Handlers must be attached before Check runs. Any exception, including one from a
               // handler, is swallowed and skips Application.Exit.
               Close();

               Application.Exit();
           }
           catch (Exception)
           { }
       }

       public static bool IsOnlyInstanceRunning()
       {
           int count = 0;
           int countExcel = 0;
           Process[] allProcesses = Process.GetProcesses();

           //Count how many instance of RETScreen is already open, since we only want to open one if.
           foreach (Process p in allProcesses)
           {
               try
               {
                   p.ProcessName.ToString();
               }
               catch (InvalidOperationException)
               {
                   // Mono reads a process's name only when asked: one that has ended since is passed over.
                   continue;
               }
               if (p.ProcessName.Equals(Process.GetCurrentProcess().ProcessName))
               {
                   count++; 
               }
               else if (p.ProcessName.ToLower().Contains("excel"))
               {
                   // we count the number of Excel processes already running
                   countExcel++;
               }
           }
           // The count includes the current process, so 1 means no other instance is running.
           return (count == 1);
       }
   }
}
