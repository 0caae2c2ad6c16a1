namespace ProjectForm.Controlor.Interface
{
    /// <summary>
    /// This interface is used as frame that implement a standard for all form inside RETScreen. This avoids one to
    /// create a new window for RETScreen without respecting the frame.
    /// </summary>
    public interface IRetscreen
    {
        /// <summary>
        /// When called this method besides closing the frame associated, calls some instructions on the main window to reupdate
        /// the worksheet since any change happend when a format was applied
        /// </summary>
        void cancel();

        /// <summary>
        /// This method saves the frame and closes it.
        /// </summary>
        void closeAndSave();

        /// <summary>
        /// This method enable to save the frame without being the kill of that one. It a kind of internal call whenever the user has finished doing work on
        /// the currently opened frame.
        /// </summary>
        /// <returns>the save status</returns>
        bool saveSettings();

        /// <summary>
        /// This method tells whether the frame autorizes the closing of the associated frame.
        /// </summary>
        /// <returns>boolean associated to it's closing status</returns>
        bool mustClose();

        /// <summary>
        /// This method allows the frame to handle its own instructions when it is closing.
        /// </summary>
        void closing();
    }
}
