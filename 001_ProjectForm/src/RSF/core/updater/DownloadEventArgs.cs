/*
 * Carries download progress to event handlers: overall percent, current-file percent, HTTP status
 * and file name. Each constructor sets only the fields that fit one kind of event. The fields it
 * leaves out keep their defaults, 0, a zero status value or null, so a getter for a field the
 * event did not supply returns that default.
 */
namespace RSF.core.updater {
	using System;
	using System.Net;

    public class DownloadEventArgs : EventArgs {
		string theFilename;
		int theTotalPercentDone;
		int theCurrentFilePercentDone;
		HttpStatusCode theHttpStatusCode;

		public DownloadEventArgs(int aPercentDone) {
			this.theTotalPercentDone = aPercentDone;
		}

		public DownloadEventArgs(HttpStatusCode aHttpStatusCode) {
			this.theHttpStatusCode = aHttpStatusCode;
		}

		public DownloadEventArgs(string aFilename) {
			this.theFilename = aFilename;
		}

		public DownloadEventArgs(int aPercentDone, HttpStatusCode aHttpStatusCode) {
			this.theHttpStatusCode = aHttpStatusCode;
			this.theTotalPercentDone = aPercentDone;
		}

		public DownloadEventArgs(HttpStatusCode aHttpStatusCode, string aFilename) {
			this.theHttpStatusCode = aHttpStatusCode;
			this.theFilename = aFilename;
		}

		/// <summary>
		/// Unlike the two-argument form with a percent and a status, this one stores its percent as
		/// the current-file figure and leaves the total at 0.
		/// </summary>
		public DownloadEventArgs(int aPercentDone, HttpStatusCode aHttpStatusCode, string aFilename) {
			this.theHttpStatusCode = aHttpStatusCode;
			this.theCurrentFilePercentDone = aPercentDone;
			this.theFilename = aFilename;
		}

		public DownloadEventArgs(int aTotalPercentDone, int currentFilePourcenDone, HttpStatusCode aHttpStatusCode, string aFilename) {
			this.theHttpStatusCode = aHttpStatusCode;
			this.theCurrentFilePercentDone = currentFilePourcenDone;
			this.theTotalPercentDone = aTotalPercentDone;
			this.theFilename = aFilename;
		}

		public int GetTotalPercentDone() {
			return this.theTotalPercentDone;
		}

		public int GetCurrentFilePercentDone() {
			return this.theCurrentFilePercentDone;
		}

		public HttpStatusCode getHttpStatusCode() {
			return this.theHttpStatusCode;
		}

		public string GetFilename() {
			return this.theFilename;
		}
    }
}
