/*
 * Reports whether wininet's InternetGetConnectedState succeeds. The connection-description flags
 * it returns are read into connDesc and then discarded.
 */
using System.Runtime.InteropServices;

namespace ProjectForm.Model.Updater
{
   public class InternetConnectivity
   {
      /// <summary>
      /// returns Internet connection status
      /// </summary>
      /// <param name="Description"></param>
      /// <param name="ReservedValue"></param>
      /// <returns></returns>
      [DllImport("wininet.dll")]
      private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);

      public static bool IsConnectedToInternet()
      {
         int connDesc;

         return InternetGetConnectedState(out connDesc, 0);
      }


   }
}
