/*
 * Process-wide queue and history of undoable commands. Add queues commands, and ExecuteAll runs
 * them in order, moving each into the history once it succeeds. Finish then lets each command
 * clean up, or RollBack undoes them, and both empty the history. Progress goes out through
 * StatusChanged.
 */
using System;
using System.Collections.Generic;
using FC.model.commands;
using FC.model;

namespace FC.model.commands {
    public class CommandManager {
        private static CommandManager theInstance;
        List<Command> theWaitingCommands = new List<Command>();
        List<Command> theHistory = new List<Command>();
        
		public event UpdateProgressHandler StatusChanged;

        private CommandManager() {}

        public static CommandManager GetInstance() {
            if (theInstance == null)
                theInstance = new CommandManager();
            return theInstance;
        }
        
       	
       	public void Add (Command aCmd) {
       		theWaitingCommands.Add(aCmd);
       	}
 
        /// <summary>
        /// The command joins the history only after its Execute returns, so one that throws is not
        /// undone by RollBack.
        /// </summary>
        public void Execute(Command aCommand) {
            aCommand.Execute();
            theHistory.Add(aCommand);
        }

        public void ExecuteAll() {

        	int nth = 0;
            foreach(Command aCmd in theWaitingCommands){
            	nth++;
            	// Raised before each command runs, e.g. three queued commands report 33, 66 and
            	// 100; an empty queue raises nothing.
            	RaiseStateChanged(
            		nth*100/theWaitingCommands.Count,
            		aCmd.GetStatusMessage(),
            		UpdateEventArgs.Status.Updating);
                Execute(aCmd);
            }

        }

        public void Finish() {
            foreach (Command aCmd in theHistory) {
                aCmd.Finish();
            }
            theHistory.Clear();
        }

        /// <summary>
        /// Undoes in the order the commands ran; with three in the history the reports are 100, 66
        /// and 33, then a final 0 with an empty message.
        /// </summary>
        public void RollBack() {
        	int nth =  theHistory.Count;
            foreach (Command aCmd in theHistory) {
            	RaiseStateChanged(
            		nth*100/theHistory.Count,
            		aCmd.GetStatusMessage(),
            		UpdateEventArgs.Status.RollBack);
                aCmd.Undo();
                nth--;
            }
            RaiseStateChanged(
            	0,
            	"",
            	UpdateEventArgs.Status.RollBack);
            theHistory.Clear();
        }

        public void RaiseStateChanged(int totalPourcent,
            string status,
            UpdateEventArgs.Status aStatus) {

            if (StatusChanged != null) {
                StatusChanged(this, new UpdateEventArgs(totalPourcent, status, aStatus));
            }
        }

    }
}
