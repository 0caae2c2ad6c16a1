/*
 * Signature for handlers told of progress updates, receiving the sender and UpdateEventArgs.
 */
namespace FC.model.commands
{
    public delegate void UpdateProgressHandler(object sender, UpdateEventArgs e);
}
