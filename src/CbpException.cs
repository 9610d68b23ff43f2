using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Linq;

namespace Ixriren.Framework
{
	/// <summary>
	/// Standard exception for the project.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class CbpException : Exception
	{
		#region Private constants

		/// <summary>
		/// These keys hold every field in Data, so the values travel with the base Exception
		/// serialization and the class needs no extra fields.
		/// </summary>
		const string CAUSE = "Cause";
		const string FAILED_ACTION = "FailedAction";
		const string TO_DO = "ToDo";
		const string CBP_ERROR_ID = "CbpErrorId";
		const string REMOTESTACKTRACE = "RemoteStackTrace";

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor for serialization.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected CbpException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Constructor for <see cref="CbpException"/>.
		/// </summary>
		/// <param name="cbpExceptionId">The full CbpExceptionId.</param>
		/// <param name="sourceLocation">Place of error.</param>
		public CbpException(string cbpExceptionId, string sourceLocation)
			: this(cbpExceptionId, sourceLocation, (Exception)null)
		{
		}

		/// <summary>
		/// Constructor for <see cref="CbpException"/>.
		/// </summary>
		/// <param name="cbpExceptionId">The full CbpExceptionId.</param>
		/// <param name="sourceLocation">Place of error.</param>
		/// <param name="formatParameters">Format Parameters</param>
		public CbpException(string cbpExceptionId, string sourceLocation, params object[] formatParameters)
			: this(cbpExceptionId, sourceLocation, null, formatParameters)
		{
		}

		/// <summary>
		/// Constructor for <see cref="CbpException"/>.
		/// </summary>
		/// <param name="cbpExceptionId">The full CbpExceptionId.</param>
		/// <param name="sourceLocation">Place of error.</param>
		/// <param name="inner">Inner exception.</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public CbpException(string cbpExceptionId, string sourceLocation, Exception inner)
			: this(ParseIdInCbpExceptionID(cbpExceptionId),
				   ParseCauseInCbpExceptionID(cbpExceptionId),
				   ParseToDoInCbpExceptionID(cbpExceptionId),
				   inner)
		{
			// Set after the chained constructor, which stores an empty failed action.
			Data[FAILED_ACTION] = sourceLocation;
			// The parsed fields are written a second time here, so they match what the base
			// constructor already stored.
			ParseExceptionID(cbpExceptionId);
		}

		/// <summary>
		/// Constructor for <see cref="CbpException"/>.
		/// </summary>
		/// <param name="cbpExceptionId">The full CbpExceptionId.</param>
		/// <param name="sourceLocation">Place of error.</param>
		/// <param name="inner">Inner exception.</param>
		/// <param name="formatParameters">Format Parameters</param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public CbpException(string cbpExceptionId, string sourceLocation, Exception inner, params object[] formatParameters)
			: this(ParseIdInCbpExceptionID(cbpExceptionId),
				   ParseCauseInCbpExceptionID(cbpExceptionId),
				   ParseToDoInCbpExceptionID(cbpExceptionId),
				   inner)
		{
			Data[FAILED_ACTION] = sourceLocation;
			// The id text is formatted with the parameters before parsing, so placeholders inside
			// the cause or advice get their values. The base message set in the chained
			// constructor still holds the unformatted cause, but Message reads Data and so shows
			// the formatted one.
			ParseExceptionID(string.Format(CultureInfo.CurrentCulture, cbpExceptionId, formatParameters));
		}

		/// <summary>
		/// Initialise une nouvelle instance de la classe <see cref="CbpException"/>.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		internal CbpException(string id, string cause, string failedAction, string toDo, string remoteStackTrace, Exception inner)
			: base(cause, inner)
		{
			// On initialise obligatoirement les valeur du dictionnaire de données car la classe est sérialisable.
			Data[CBP_ERROR_ID] = id;
			Data[CAUSE] = cause;
			Data[FAILED_ACTION] = failedAction;
			Data[TO_DO] = toDo;
			// The key is only added when there is a remote trace, which lets StackTrace tell local
			// and remote exceptions apart.
			if (!string.IsNullOrWhiteSpace(remoteStackTrace))
				Data[REMOTESTACKTRACE] = remoteStackTrace;
		}

		/// <summary>
		/// Initialise une nouvelle instance de la classe <see cref="CbpException"/>.
		/// </summary>
		/// <remarks>
		/// Ce constructeur est conservé pour la compatibilité avec les serveurs De3.0 et peut être supprimé pour une version majeure.
		/// </remarks>
		protected CbpException(string id, string cause, string toDo, Exception inner)
			: this(id, cause, string.Empty, toDo, null, inner)
		{
		}

		/// <summary>
		/// Retourne une instance à partir de ses données brutes.
		/// </summary>
		/// <param name="id">L'identifiant du message.</param>
		/// <param name="cause">La cause de l'erreur.</param>
		/// <param name="failedAction">Les actions effectuées en erreur.</param>
		/// <param name="toDo">La cause de l'erreur.</param>
		/// <param name="inner">Exception inner.</param>
		/// <returns>Une nouvelle instance de la classe <see cref="CbpException"/>.</returns>
		public static CbpException FromRawData(string id, string cause, string failedAction, string toDo, Exception inner)
		{
			return FromRawData<CbpException>(id, cause, failedAction, toDo, null, inner);
		}

		/// <summary>
		/// Retourne une instance d'une classe dérivée de <see cref="CbpException"/> à partir de ses données brutes.
		/// </summary>
		public static T FromRawData<T>(string id, string cause, string failedAction, string toDo, string remoteStackTrace, Exception inner)
			where T : CbpException
		{
			// Recherche un constructeur utilisant le même prototype que celui de cette classe.
			System.Reflection.ConstructorInfo constructor = typeof(T).GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(Exception) }, null);
			// Requires a non-public instance constructor with exactly this
			// six-string-and-Exception signature. A derived type without one makes the call throw.
			if (constructor != null)
				return (T)constructor.Invoke(new object[] { id, cause, failedAction, toDo, remoteStackTrace, inner });

			throw new System.Reflection.TargetInvocationException(null);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// See <see cref="CbpException.Cause"/>.
		/// </summary>
		public override string Message
		{
			get
			{
				// Message comes from Data, so it reflects any rewrite done by ParseExceptionID
				// after the base constructor ran.
				return Cause;
			}
		}

		/// <summary>
		/// Gets Identifier of cbp exception.
		/// </summary>
		public string CbpErrorId
		{
			get
			{
				return (string)Data[CBP_ERROR_ID];
			}
		}

		/// <summary>
		/// Gets cause.
		/// </summary>
		public string Cause
		{
			get
			{
				return (string)Data[CAUSE];
			}
		}

		/// <summary>
		/// Gets failed action.
		/// </summary>
		public string FailedAction
		{
			get
			{
				return (string)Data[FAILED_ACTION];
			}
		}

		/// <summary>
		/// Gets todo.
		/// </summary>
		public string ToDo
		{
			get
			{
				return (string)Data[TO_DO];
			}
		}

		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		public override string StackTrace
		{
			get
			{
				// With no remote trace recorded, the local trace is used.
				if (string.IsNullOrWhiteSpace((string)Data[REMOTESTACKTRACE]))
					return base.StackTrace;
				return CbpMessageIDConstants.GetServersTrace((string)Data[REMOTESTACKTRACE]);
			}
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Checks several times the expected CbpExceptionId.
		/// </summary>
		/// <param name="resourceStringOrCbpErrorId">Cause or CbpErrorId expected.</param>
		/// <returns>True if one of the CbpExceptionId is equal to resourceStringOrCbpErrorId.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
			MessageId = "string")]
		public bool Contains(string resourceStringOrCbpErrorId)
		{
			// An id that parses to an empty first part never matches, so false is returned at
			// once.
			if (string.IsNullOrEmpty(ParseException(resourceStringOrCbpErrorId).First()))
				return false;

			// Walks the whole InnerException chain and skips links that are not CbpException.
			for (Exception exception = this; exception != null; exception = exception.InnerException)
			{
				CbpException cbpException = exception as CbpException;
				if (cbpException != null && cbpException.Is(resourceStringOrCbpErrorId))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Checks expected CbpExceptionId.
		/// </summary>
		/// <param name="resourceStringOrCbpErrorId">Cause or CbpErrorId expected.</param>
		/// <returns>True if the CbpExceptionId is equal to resourceStringOrCbpErrorId.</returns>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames",
			MessageId = "string")]
		public bool Is(string resourceStringOrCbpErrorId)
		{
			Check.ArgumentNotNullOrEmpty(resourceStringOrCbpErrorId, "resourceStringOrCbpErrorId");

			// Only the id part is compared, ordinally; the argument may be either a full
			// id;"cause";"advice" string or a bare id.
			return CbpErrorId.Equals(ParseException(resourceStringOrCbpErrorId).First());
		}

		/// <see cref="Exception.ToString"/>
		public override string ToString()
		{
			return string.Join(Environment.NewLine, ExceptionToStrings());
		}

		#endregion

		#region Private methods

		private IEnumerable<string> ExceptionToStrings()
		{
			// Labels are padded to the length of the full type name so the colons line up. A label
			// longer than that is left unpadded.
			int maxLength = GetType().ToString().Length;
			yield return GetType().ToString() + ": " + Message;
			yield return CbpMessageIDConstants.CbpException_Id.PadRight(maxLength, ' ') + ": " + CbpErrorId;
			yield return CbpMessageIDConstants.CbpException_Action.PadRight(maxLength, ' ') + ": " + FailedAction;
			yield return CbpMessageIDConstants.CbpException_ToDo.PadRight(maxLength, ' ') + ": " + (!string.IsNullOrEmpty(ToDo) ? ToDo : "<" + CbpMessageID.CbpException_NoToDo + ">");
			foreach (DictionaryEntry entry in Data.OfType<DictionaryEntry>().Where(e =>
					{
						string entryKey = e.Key.ToString();
						// Keys already shown above are filtered out; RemoteStackTrace stays in
						// this list and is printed here as well as in the stack line.
						return entryKey != CAUSE && entryKey != CBP_ERROR_ID && entryKey != FAILED_ACTION && entryKey != TO_DO;
					}))
				yield return entry.Key.ToString().PadRight(maxLength, ' ') + ": " + entry.Value;

			yield return CbpMessageIDConstants.CbpException_Stack.PadRight(maxLength, ' ') + ":" + Environment.NewLine + StackTrace;

			if (InnerException != null)
				yield return CbpMessageIDConstants.CbpException_InnerException.PadRight(maxLength, ' ') + ":" + Environment.NewLine + "   " + InnerException.ToString().Replace("\r\n", "\r\n   ");
		}

		void ParseExceptionID(string cbpExceptionID)
		{
			string[] parameters = ParseException(cbpExceptionID);
			Data[CBP_ERROR_ID] = parameters[0];
			Data[CAUSE] = parameters[1];
			Data[TO_DO] = parameters[2];
		}

		static private string ParseIdInCbpExceptionID(string cbpExceptionID)
		{
			return ParseException(cbpExceptionID)[0];
		}

		static private string ParseCauseInCbpExceptionID(string cbpExceptionID)
		{
			return ParseException(cbpExceptionID)[1];
		}

		static private string ParseToDoInCbpExceptionID(string cbpExceptionID)
		{
			return ParseException(cbpExceptionID)[2];
		}

		static internal string[] ParseException(string cbpExceptionID)
		{
			Check.ArgumentNotNull(cbpExceptionID, "cbpExceptionID");
			// The expected form is id;"cause";"advice". The greedy groups split at the last two
			// semicolons whose right side is quoted.
			Match match = exceptionFmt.Match(cbpExceptionID);
			if (match.Success)
			{
				Group id = match.Groups["id"];
				Group cause = match.Groups["cause"];
				Group advice = match.Groups["advice"];
				return new string[]{ id.Value.Trim ('"',' ') ,
					                 cause.Value.Trim('"',' '),
									 advice.Value.Trim('"',' ')
				                   };
			}
			else
			{
				string errorMessage = "Malformed exception ID : " + cbpExceptionID;
				// On a malformed id, the semicolon-split pieces are padded with the error text and
				// cut to three, so callers can always index 0 to 2. For example, "X" gives X,
				// error, error.
				return EnumerableExtension.Append(EnumerableExtension.Append(cbpExceptionID.Split(';')
					                 .Select(s => s.Trim('"', ' ')),
									 errorMessage),
									 errorMessage)
									 .Take(3)
									 .ToArray();
			}
		}

		/// <summary>
		/// Compiled and static because every exception construction parses ids.
		/// </summary>
		static Regex exceptionFmt = new Regex("^(?<id>.*);(?<cause>\".*\");(?<advice>\".*\")$", RegexOptions.Compiled);

		#endregion
	}
}
