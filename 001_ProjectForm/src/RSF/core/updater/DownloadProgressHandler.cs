/*
 * Signature for handlers that receive a sender and DownloadEventArgs during a download.
 */
namespace RSF.core.updater
{
    public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);
}
