/*
 * A FileInUseException subtype with the same two constructors, kept among the rollback exceptions.
 */
using System;
using FC.model.io;

namespace FC.model.exceptions.rollbackExceptions
{
    class RBFileInUseException:FileInUseException
    {
        public RBFileInUseException() { }
        public RBFileInUseException(String message) : base(message) { }
    }
}
