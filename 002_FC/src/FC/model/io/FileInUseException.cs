/*
 * Thrown when a file cannot be replaced; FCControler catches it and suggests a reboot.
 */
using System;

namespace FC.model.io
{
    public class FileInUseException:Exception
    {

        public FileInUseException() {}
        public FileInUseException(String message) : base(message) {}

    }
}
