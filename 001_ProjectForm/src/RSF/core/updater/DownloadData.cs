/*
 * Starts an HTTP download that continues a partial local file when the server reports the file's
 * length. Create first probes the length with a separate request, then asks only for the missing
 * bytes with a Range header. If the server answers 200 instead, the local file is deleted and the
 * download starts at zero. The returned object holds the open response: getDownloadStream opens
 * its stream once on demand, getStartPoint tells the caller where the new bytes begin, and Close
 * releases the response.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;

namespace RSF.core.updater {
    public class DownloadData {
        private HttpWebResponse theHttpWebResponse;

        private Stream theDataStream;

        private long theDataSize;

        private long theStartPoint;

        private bool progressKnown;

        // Allows us to create new Downloads: returns a new Download object
        public static DownloadData Create(string url, string file) {
            bool isProgressKnown;
            bool appendingToFile = false;

            // On any failure the probe returns -1 with isProgressKnown false, so the branch below
            // deletes an existing file rather than resuming.
            long fullSize = GetFileSize(url, out isProgressKnown);

            long existingFileLength = 0;
            HttpWebRequest httpWebRequest = GetRequest(url);
            if (isProgressKnown && File.Exists(file)) {
                existingFileLength = new FileInfo(file).Length;
                // A local file exactly as long as the remote one gets no range; start then equals
                // size and getDownloadStream returns Stream.Null. With 1000 remote bytes and 400
                // local ones, the request asks for bytes from 400 onward and start is 400. A local
                // file longer than the remote one is not part of it: it is deleted and the
                // download starts at zero.
                if (existingFileLength < fullSize) {
                    appendingToFile = true;
                    httpWebRequest.AddRange(existingFileLength);
                } else if (existingFileLength > fullSize) {
                    File.Delete(file);
                    existingFileLength = 0;
                }
            } else if (File.Exists(file)) {
                File.Delete(file);
            }

            HttpWebResponse webResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            // A 200 status means the server ignored the range and is sending the whole file, so
            // appending would repeat the first bytes. The partial file is deleted and the start
            // point reset to 0.
            if (appendingToFile && webResponse.StatusCode == HttpStatusCode.OK) {
                //All remote status is not satisfied since RANGE mode isn't supported on this web destination
                File.Delete(file);
                existingFileLength = 0;
            }

            return new DownloadData(webResponse, fullSize, existingFileLength, isProgressKnown);
        }

        /// <summary>
        /// This method is a utility method, used to get the length of a "webResource". It returns -1 if the file couldn't be found
        /// It is used for determining the total length of the file too
        /// </summary>
        private static long GetFileSize(string url, out bool progressKnown) {
            HttpWebResponse webResponse = null;
            long length = -1;
            HttpWebRequest httpWebRequest = null;
            progressKnown = false;

            try {
                httpWebRequest = GetRequest(url);
                // The 10 second timeout applies only to this size probe. The response is closed in
                // finally because only its Content-Length is kept.
                httpWebRequest.Timeout = 10000;
                webResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                length = webResponse.ContentLength; // Long to hold the "Content-length" field from the HTTP Header (File size basically)

                // HttpWebResponse.ContentLength is -1 when the server sends no Content-Length,
                // which marks progress as unknown.
                if (length == -1) {
                    progressKnown = false;
                } else {
                    progressKnown = true;
                }
            } catch (Exception exception) {
                MessageBox.Show(exception.Message);
            } finally {
                if (webResponse != null) {
                    webResponse.Close();
                }
            }
            return length;
        }

        private static HttpWebRequest GetRequest(string url) {
            HttpWebRequest retval = (HttpWebRequest)WebRequest.Create(url);
            // Sends the current Windows user's default network credentials with every request
            // built here.
            retval.Credentials = CredentialCache.DefaultNetworkCredentials;
            return retval;
        }

        private DownloadData(HttpWebResponse response, long size, long start, bool progressKnown) {
            this.theHttpWebResponse = response; // Holds the request we are uploading the file from
            this.theDataSize = size;
            this.theStartPoint = start;
            this.theDataStream = null;
            this.progressKnown = progressKnown;
        }

        /// <summary>
        /// Gets the stream from the webpage
        /// </summary>
        public Stream getDownloadStream() {
            // Nothing remains to download when the start point equals the full size, so an empty
            // stream is returned and the response is never read.
            if (this.theStartPoint == theDataSize) {
                return Stream.Null;
            }
            if (this.theDataStream == null) {
                this.theDataStream = this.theHttpWebResponse.GetResponseStream();
            }
            return this.theDataStream;
        }

        /// <summary>
        /// Gets the size of the downloaded data
        /// </summary>
        public long getFileSize() {
            return this.theDataSize;
        }

        /// <summary>
        /// Gets the starting point from where the data was downloaded
        /// </summary>
        public long getStartPoint() {
            return this.theStartPoint;
        }

        /// <summary>
        /// Gets the status of the download
        /// </summary>
        public HttpStatusCode getDownloadStatus() {
            return this.theHttpWebResponse.StatusCode;
        }

        /// <summary>
        /// Gets if the progress is known or not
        /// Progress is not known if the server does not provide
        /// download size information
        /// </summary>
        public bool isProgressKnown() {
            return this.progressKnown;
        }

        /// <summary>
        /// Close the response of server.
        /// </summary>
        public void Close() {
            this.theHttpWebResponse.Close();
        }
    }
}
