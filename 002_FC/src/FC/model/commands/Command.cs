/*
 * An undoable update step: Execute runs it, then Finnish commits it or Undo reverses it.
 */
namespace FC.model.commands
{
    public abstract class Command
    {
        public abstract void Execute();
        public abstract void Finnish();
        public abstract string GetStatusMessage();
        public abstract void Undo();
    }
}
