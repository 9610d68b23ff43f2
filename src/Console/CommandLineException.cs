/*
 * Defines the exception type for command-line parsing errors. Each constructor forwards its
 * identifier, source location, optional inner exception and format arguments directly to
 * CbpException. It uses an empty source location when none is given, and COMMANDLINE_GENERAL when
 * no identifier is supplied.
 */
using System;
using System.Runtime.Serialization;

namespace Ixriren.Framework.Console
{
    /// <summary>
    /// Exceptions liées à l'analyse de la ligne de commande.
    /// </summary>
    [Serializable]
    public class CommandLineException : CbpException
    {
        public CommandLineException()
            : base(CbpExceptionID.COMMANDLINE_GENERAL, string.Empty)
        {
        }
        public CommandLineException(string cbpExceptionId)
            : base(cbpExceptionId, string.Empty)
        {
        }
        public CommandLineException(string cbpExceptionId, Exception inner)
            : base(cbpExceptionId, string.Empty, inner)
        {
        }
        public CommandLineException(string cbpExceptionId, string sourceLocation)
            : base(cbpExceptionId, sourceLocation)
        {
        }
        public CommandLineException(string cbpExceptionId, string sourceLocation, Exception inner)
            : base(cbpExceptionId, sourceLocation, inner)
        {
        }
        public CommandLineException(string cbpExceptionId, string sourceLocation, params object[] args)
            : base(cbpExceptionId, sourceLocation, args)
        {
        }
        public CommandLineException(string cbpExceptionId, string sourceLocation, Exception inner, params object[] args)
            : base(cbpExceptionId, sourceLocation, inner, args)
        {
        }
        /// <summary>
        /// This constructor is needed so that the serializable exception can be rebuilt from
        /// serialized data; it defers entirely to the base class.
        /// </summary>
        protected CommandLineException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
