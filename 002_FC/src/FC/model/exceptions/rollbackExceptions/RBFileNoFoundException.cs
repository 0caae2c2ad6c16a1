/*
 * A FileNotFoundException subtype that Delete.Undo throws when its backup copy is missing.
 */
using System;

namespace FC.model.exceptions.rollbackExceptions
{
    class RBFileNoFoundException : System.IO.FileNotFoundException
    {
        public RBFileNoFoundException() { }
        public RBFileNoFoundException(String message) : base(message) { }
    }
}
