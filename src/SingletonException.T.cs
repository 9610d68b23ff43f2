using System;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework
{
	/// <summary>
	/// Exception when a problem occurs during the creation of a singleton.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public sealed class SingletonException : CbpException
	{
		#region Public constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="T">Generic type.</param>
		internal SingletonException(Type T)
            : base(CbpExceptionID.EX_SINGLETON_CAUSE, "SingletonException", null, T.FullName)
		{
		}

		#endregion
	}
}
