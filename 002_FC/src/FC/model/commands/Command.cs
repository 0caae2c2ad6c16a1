/*
 * An undoable update step: Execute runs it, then Finish commits it or Undo reverses it.
 */
namespace FC.model.commands
{
    public abstract class Command
    {
        public abstract void Execute();
        public abstract void Finish();
        public abstract string GetStatusMessage();
        public abstract void Undo();
    }
}
