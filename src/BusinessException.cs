using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Ixriren.Framework
{
   /// <summary>
   /// Represents an exception that occured during the business logic manipulations of data.
   /// </summary>
   [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
   [Serializable]
   public class BusinessException : CbpException
   {
      #region Constructors
      /// <summary>
      /// Initializes a new instance of the <see cref="BusinessException"/> class with a specified error message and an exception id.
      /// </summary>
      /// <param name="id">The id of the exception.</param>
      /// <param name="cause">The cause that caused the exception.</param>
      /// <param name="failedAction">The action that caused the exception.</param>
      /// <param name="toDo">The action that needs to be done to fix the exception.</param>
      /// <param name="remoteStackTrace">The remote stack trace.</param>
      /// <param name="inner">The inner exception of type <see cref="System.Exception"/>.</param>
      internal BusinessException(string id, string cause, string failedAction, string toDo, string remoteStackTrace, Exception inner)
          : base(id, cause, failedAction, toDo, remoteStackTrace, inner)
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="BusinessException"/> class with serialized data.
      /// </summary>
      /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
      /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
      protected BusinessException(SerializationInfo info, StreamingContext context)
          : base(info, context)
      {
         // Member names are stored as a single string joined with '¤'; a missing or empty value
         // gives null rather than an empty list.
         string concatMemberNames = info.GetValue("MemberNames", typeof(string)) as string;
         if (string.IsNullOrEmpty(concatMemberNames))
            MemberNames = null;
         else
         {
            // A name containing '¤' would be split into several names on the way back.
            MemberNames = concatMemberNames.Split('¤');
         }
      }

      /// <summary>
      /// Sets the <see cref="System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
      /// </summary>
      /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
      /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
      /// <exception cref="ArgumentNullException">The info parameter is a null reference (Nothing in Visual Basic). </exception>
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
         // Null member names are written as an empty string, which the deserializing constructor
         // reads back as null, so null round-trips.
         base.GetObjectData(info, context);
         string concatMemberNames = string.Empty;
         if (MemberNames != null)
         {
            concatMemberNames = string.Join("¤", MemberNames);
         }
         info.AddValue("MemberNames", concatMemberNames);
      }
      #endregion Constructors

      #region Internal constructors
      /// <summary>
      /// Initializes a new instance of the <see cref="BusinessException"/> class with a specified error message and an exception id.
      /// </summary>
      /// <param name="id">The id of the exception.</param>
      /// <param name="cause">The cause that caused the exception.</param>
      /// <param name="toDo">The action that needs to be done to fix the exception.</param>
      /// <param name="inner">The inner exception of type <see cref="System.Exception"/>.</param>
      protected BusinessException(string id, string cause, string toDo, Exception inner)
          : base(id, cause, toDo, inner)
      {
      }
      #endregion Internal constructoes

      #region Internal properties
      /// <summary>
      /// An empty, non-null collection is serialized as an empty string and comes back as null.
      /// </summary>
      public IEnumerable<string> MemberNames { get; set; }
      #endregion Internal properties
   }
}
