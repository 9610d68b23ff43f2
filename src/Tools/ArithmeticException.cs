using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;


namespace Ixriren.Framework.Tools
{
    [Serializable()]
    [GeneratedCode("CbpExceptionConstantsGenerator", "10.4.1.588")]   
    internal class ArithmeticException : FrameworkException
    {
        #region Constructor - ArithmeticException()
        /// <summary>
        /// Constructs a  with read-only properties of the exception.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="cause">The cause.</param>
        /// <param name="toDo">To do.</param>
        [ExcludeFromCodeCoverage]
        protected ArithmeticException(string id, string cause, string toDo)
            : this(id, cause, toDo, null)
        {
        }
        #endregion
        
        #region Constructor - ArithmeticException()
        /// <summary>
        /// Constructs a  with read-only properties of the exception.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="cause">The cause.</param>
        /// <param name="toDo">To do.</param>
        /// <param name="inner">An exception inner of System.Exception type</param>
        protected ArithmeticException(string id, string cause, string toDo, Exception inner)
            : base(id, cause, toDo, inner)
        {
        }
        #endregion

        
        #region Constructor FrameworkException(SerializationInfo info, StreamingContext context)

        /// <summary>
        /// Initializes a new instance of the  class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        [ExcludeFromCodeCoverage]
        protected ArithmeticException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
        
        #region Create_UndefinedFunction functions
        /// <summary>
        /// Creates a error <see cref="ArithmeticException"/> object with identifier
        /// Undefined function
        /// </summary>
        /// <remarks>
        /// Id: CBP50095
        /// <para />
        /// 
        /// Cause:<para />
        /// Impossible de trouver la fonction '{0}'.
        /// <para />
        /// ToDo:<para />
        /// Vérifiez que le nom de la fonction est bien orthographié et que la bibliothèque de la fonction est associée.
        /// <para />
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal static ArithmeticException Create_UndefinedFunction(object arg0)
        {
            return Create_UndefinedFunction(arg0, null);
        }

        /// <summary>
        /// Creates a error <see cref="ArithmeticException"/> object with identifier
        /// Undefined function
        /// </summary>
        /// <remarks>
        /// Id: CBP50095
        /// <para />
        /// 
        /// Cause:<para />
        /// Impossible de trouver la fonction '{0}'.
        /// <para />
        /// ToDo:<para />
        /// Vérifiez que le nom de la fonction est bien orthographié et que la bibliothèque de la fonction est associée.
        /// <para />
        /// </remarks>
        internal static ArithmeticException Create_UndefinedFunction(object arg0, Exception inner)
        {
            string id = ArithmeticExceptionConstants.UndefinedFunction_Id;
            string cause = ArithmeticExceptionConstants.GetUndefinedFunction_Cause(arg0);
            string toDo = ArithmeticExceptionConstants.UndefinedFunction_ToDo;


            return new ArithmeticException(id, cause, toDo, inner);
        }
        #endregion
        
        #region Create_UndefinedVariable functions
        /// <summary>
        /// Creates a error <see cref="ArithmeticException"/> object with identifier
        /// Undefined variable
        /// </summary>
        /// <remarks>
        /// Id: CBP50096
        /// <para />
        /// 
        /// Cause:<para />
        /// Impossible de trouver la variable '{0}'.
        /// <para />
        /// ToDo:<para />
        /// Vérifiez que le nom de la variable est bien orthographiée.
        /// <para />
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal static ArithmeticException Create_UndefinedVariable(object arg0)
        {
            return Create_UndefinedVariable(arg0, null);
        }

        /// <summary>
        /// Creates a error <see cref="ArithmeticException"/> object with identifier
        /// Undefined variable
        /// </summary>
        /// <remarks>
        /// Id: CBP50096
        /// <para />
        /// 
        /// Cause:<para />
        /// Impossible de trouver la variable '{0}'.
        /// <para />
        /// ToDo:<para />
        /// Vérifiez que le nom de la variable est bien orthographiée.
        /// <para />
        /// </remarks>
        internal static ArithmeticException Create_UndefinedVariable(object arg0, Exception inner)
        {
            string id = ArithmeticExceptionConstants.UndefinedVariable_Id;
            string cause = ArithmeticExceptionConstants.GetUndefinedVariable_Cause(arg0);
            string toDo = ArithmeticExceptionConstants.UndefinedVariable_ToDo;


            return new ArithmeticException(id, cause, toDo, inner);
        }
        #endregion
    } // class
} // namespace
