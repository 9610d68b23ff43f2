using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Ixriren.Framework
{
    /// <summary>
    /// Represents an exception that occurs during the run-time execution of a program in the Ixriren.NET Framework.
    /// </summary>
    [Serializable]
    public abstract class FrameworkException : CbpException
    {
        /// <summary>
        /// These keys must stay stable, because serialized exceptions are read back by the same
        /// names.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string ID_MEMBER = "ID";

        [SuppressMessage("Microsoft.Performance", "CA1802:UseLiteralsWhereAppropriate", Justification = "Since the assembly is being obfuscated, this performance warning is invalid")]
        private static readonly string TODO_MEMBER = "TODO";

        private string _id;

        private string _toDo;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FrameworkException"/> class with a specified error message and an exception ID.
        /// </summary>
        /// <param name="id">The ID of the exception.</param>
        /// <param name="toDo">The action that needs to be done to fix the exception.</param>
        protected FrameworkException(string id, string cause, string toDo)
            : this(id, cause, toDo, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameworkException"/> class with a specified error message 
        /// and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="id">The ID of the exception.</param>
        /// <param name="cause">The cause that caused the exception.</param>
        /// <param name="toDo">The action that needs to be done to fix the exception.</param>
        /// <param name="inner">The inner exception of type <see cref="System.Exception"/>.</param>
        protected FrameworkException(string id, string cause, string toDo, Exception inner)
            : base(id, cause, toDo, inner)
        {
            _id = id;
            _toDo = toDo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameworkException"/> class with serialized data. 
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected FrameworkException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // A missing key throws SerializationException, so data written without these members
            // cannot be read.
            this._id = info.GetValue(ID_MEMBER, typeof(string)) as string;
            this._toDo = info.GetValue(TODO_MEMBER, typeof(string)) as string;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the ID of the raised exception.
        /// </summary>
        public string Id
        {
            get { return _id; }
        }

        /// <summary>
        /// Gets the "ToDo" message of the raised exception.
        /// </summary>
        public new string ToDo
        {
            get { return _toDo; }
        }
        #endregion

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(ID_MEMBER, _id);
            info.AddValue(TODO_MEMBER, _toDo);
        }
    }
}
