using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Ixriren.Framework.Tools.ExceptionResources;

namespace Ixriren.Framework.Tools
{
    /// <summary>
    /// Each exception key has its own id, its cause formatted with the argument, and its to-do
    /// text; the id is a fixed literal while cause and to-do come from the Arithmetic resources, so
    /// they follow the resource culture.
    /// </summary>
    internal static class ArithmeticExceptionConstants
    {
        #region Properties - UndefinedFunction
        #region Property UndefinedFunction_Id
        /// <summary>
        /// Gets the id of the ArithmeticException with identifier 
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
        internal static string UndefinedFunction_Id
        {
            //  <exception key="UndefinedFunction" id="CBP50095" baseType="FrameworkException" fromResource="Arithmetic">
            get
            { //  <id>CBP50095</id>
                // A fixed code that callers can match on, whatever language the message is shown
                // in.
                return "CBP50095";
            	//  </id>
            }
            //  </exception>
        }
        #endregion
        
        #region Property UndefinedFunction_Cause with resource constants
        /// <summary>
        /// Gets the Cause of the ArithmeticException with identifier 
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
        internal static string GetUndefinedFunction_Cause(object arg0)
        {
            // The resource cause text has a single placeholder, {0}, which receives the function
            // name. The current culture controls how arg0 is formatted, and a null arg0 comes out
            // as empty text.
            return String.Format(CultureInfo.CurrentCulture, ExceptionResources.Arithmetic.UndefinedFunction_Cause, arg0);
        }
        #endregion
        
        #region Property UndefinedFunction_ToDo
        /// <summary>
        /// Gets the ToDo of the ArithmeticException with identifier 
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
        internal static string UndefinedFunction_ToDo
        {
            //  <exception key="UndefinedFunction" id="CBP50095" baseType="FrameworkException" fromResource="Arithmetic">
            get
            { //  <toDo resource="True">UndefinedFunction_ToDo</toDo>
                // Only the resource is read here; this text has no placeholders, so it is returned
                // without formatting.
                return ExceptionResources.Arithmetic.UndefinedFunction_ToDo;
            }
            //  </exception>
        }
        #endregion
        #endregion
        
        #region Properties - UndefinedVariable
        #region Property UndefinedVariable_Id
        /// <summary>
        /// Gets the id of the ArithmeticException with identifier 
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
        internal static string UndefinedVariable_Id
        {
            //  <exception key="UndefinedVariable" id="CBP50096" baseType="FrameworkException" fromResource="Arithmetic">
            get
            { //  <id>CBP50096</id>
                // A fixed code that callers can match on, whatever language the message is shown
                // in.
                return "CBP50096";
            	//  </id>
            }
            //  </exception>
        }
        #endregion
        
        #region Property UndefinedVariable_Cause with resource constants
        /// <summary>
        /// Gets the Cause of the ArithmeticException with identifier 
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
        internal static string GetUndefinedVariable_Cause(object arg0)
        {
            // The resource cause text has a single placeholder, {0}, which receives the variable
            // name, formatted with the current culture.
            return String.Format(CultureInfo.CurrentCulture, ExceptionResources.Arithmetic.UndefinedVariable_Cause, arg0);
        }
        #endregion
        
        #region Property UndefinedVariable_ToDo
        /// <summary>
        /// Gets the ToDo of the ArithmeticException with identifier 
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
        internal static string UndefinedVariable_ToDo
        {
            //  <exception key="UndefinedVariable" id="CBP50096" baseType="FrameworkException" fromResource="Arithmetic">
            get
            { //  <toDo resource="True">UndefinedVariable_ToDo</toDo>
                // Only the resource is read here; this text has no placeholders, so it is returned
                // without formatting.
                return ExceptionResources.Arithmetic.UndefinedVariable_ToDo;
            }
            //  </exception>
        }
        #endregion
        #endregion
    } // class
} // namespace
