/*
 * Carries one progress report from the command manager to its listeners: overall percent done, a
 * status message and whether an update or a rollback is running.
 */
using System;

namespace FC.model.commands {
	public class UpdateEventArgs:EventArgs {
		public enum Status { Updating, RollBack }

		private int theTotalPercentDone;
		private string theStateMsg = "";
		private Status theStatus;

		/// <summary>
		/// Constructors that omit a field leave it at its default: percent 0, empty message, status
		/// Updating.
		/// </summary>
		public UpdateEventArgs(int aPercentDone) {
			theTotalPercentDone = aPercentDone;
		}
		
		public UpdateEventArgs(string aStateMsg) {
			theStateMsg = aStateMsg;
		}
		
		public UpdateEventArgs(int aPercentDone, string aStateMsg) {
			theTotalPercentDone = aPercentDone;
			theStateMsg = aStateMsg;
		}
		
		public UpdateEventArgs(int aPercentDone, string aStateMsg, Status aStatus) {
			theTotalPercentDone = aPercentDone;
			theStateMsg = aStateMsg;
			theStatus = aStatus;
		}

		public int GetTotalPercentDone() {
			return theTotalPercentDone;
		}

		public string GetStateMsg() {
			return theStateMsg;
		}
		
		public Status GetStatus() {
			return theStatus;
		}
		
	}
}
