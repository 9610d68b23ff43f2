using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Ixriren.Framework.Tools.ExceptionResources;

namespace Ixriren.Framework.Tools {
	/// <summary>
	/// Aide à la construction des chaînes d'options (ValuePairString)
	/// </summary>
	/// <devdoc>
	/// Aide à la construction des chaînes d'options (ValuePairString)
	/// </devdoc>
	public class OptionStringBuilder {
		/// <summary>
		/// The dictionary key is the trimmed name in invariant upper case, so lookups ignore case
		/// and surrounding spaces. The pair keeps the name as written and its raw text value.
		/// </summary>
		internal IDictionary<string, KeyValuePair<string, string>> _options = new Dictionary<string, KeyValuePair<string, string>>();

        /// <summary>
        /// Host string builder with initial value.
        /// </summary>
        /// <param name="initialValue">Initial option string value.</param>
        public OptionStringBuilder(string initialValue) {
			// A null string is treated like an empty one and gives a builder with no options.
			if (initialValue == null)
				initialValue = "";

			if (!string.IsNullOrEmpty(initialValue)) {
				// Every segment must be exactly name=value. A trailing ';', an empty segment, or a
				// value containing '=' fails the check below and throws.
				foreach (string optionValue in initialValue.Split(';')) {
					string[] optionPair = optionValue.Split('=');

					if (optionPair.Count() != 2 || string.IsNullOrEmpty(optionPair[0])) {
						throw new CbpException(CbpExceptionID.INVALID_OPTIONSTRING, "DbOptionStringBuilder()", initialValue);
					}

					// Two names that match after trim and upper-casing make Dictionary.Add throw.
					_options.Add(optionPair[0].Trim().ToUpper(CultureInfo.InvariantCulture), new KeyValuePair<string, string>(optionPair[0], optionPair[1]));
				}
			}
		}

        /// <summary>
        /// Determine if specified value is handled by string builder.
        /// </summary>
        /// <param name="value">Value to test.</param>
        /// <returns>True if a value is handled.</returns>
		internal static bool IsValueHandled(object value) {
			// Null counts as handled, but SetOption rejects null before calling this.
			return value == null || IsTypeHandled(value.GetType());
		}

        /// <summary>
        /// Determine if specified type is handled by string builder.
        /// </summary>
        /// <param name="type">Type to test.</param>
        /// <returns>True if a type is handled.</returns>
		internal static bool IsTypeHandled(Type type) {
			// The type must match exactly, so nullable types, decimal and enums are not handled, nor
			// byte arrays, which Convert.ChangeType cannot turn into text.
			return type.Equals(typeof(string)) ||
			type.Equals(typeof(bool)) ||
			type.Equals(typeof(int)) ||
			type.Equals(typeof(uint)) ||
			type.Equals(typeof(float)) ||
			type.Equals(typeof(double)) ||
			type.Equals(typeof(DateTime)) ||
			type.Equals(typeof(short)) ||
			type.Equals(typeof(ushort)) ||
			type.Equals(typeof(long)) ||
			type.Equals(typeof(ulong)) ||
			type.Equals(typeof(byte)) ||
			type.Equals(typeof(sbyte)) ||
			type.Equals(typeof(char));
		}

        /// <summary>
        /// Determine if an option is already in the string builder.
        /// </summary>
        /// <param name="key">Key to test.</param>
        /// <returns>True if option is present in the string builder.</returns>
        public bool OptionExists(string key)
        {
			Check.CheckIsNotNullOrEmpty(key, () => { throw new CbpException(CbpExceptionID.INVALID_OPTIONSTRING_KEY, "DbOptionStringBuilder.OptionExists"); });
			return _options.ContainsKey(key.Trim().ToUpper(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Compose and sets a property in the command string for specified value
        /// according to stored DbConnection type.
        /// </summary>
        /// <param name="key">The name of the connection patrameter to be set</param>
        /// <param name="value">The value of the tpye to be set </param>
        public void SetOption(string key, object value) {
            Check.CheckIsNotNullOrEmpty(key, () => { throw new CbpException(CbpExceptionID.INVALID_OPTIONSTRING_KEY, "DbOptionStringBuilder.SetOption"); });
            Check.ArgumentNotNull(value, "value");

			if (IsValueHandled(value)) {
                // Setting an existing name replaces its value and also the spelling of the name
                // written out. The text uses the current culture, so 1.5 may be stored as "1,5". A
                // value containing ';' or '=' cannot be read back by the constructor.
                _options[key.Trim().ToUpper(CultureInfo.InvariantCulture)] = new KeyValuePair<string, string>(key, (string)Convert.ChangeType(value, typeof(string), CultureInfo.CurrentCulture));
			}
			else {
				throw new CbpException(CbpExceptionID.OPTIONSTRING_TYPE_NOTSUPPORTED, "DbOptionStringBuilder.SetOption", value.GetType().ToString());
			}
		}
		
        /// <summary>
        /// Retrieves an option value in the option string.
        /// Throw exception if the option doesn't exist.
        /// </summary>
        /// <typeparam name="T">The type of the value to retrieve</typeparam>
        /// <param name="key">the name of the option to retrieve from the option string</param>
        /// <returns>Option converted value</returns>
        public T GetOption<T>(string key)
        {
            // A missing option throws, and so does an unsupported T, through TryGetOption.
            if (TryGetOption<T>(key, out var value))
            {
                return value;
            }
            throw new CbpException(CbpExceptionID.UNKNOWN_OPTIONSTRING_KEY, "DbOptionStringBuilder.GetOption", key);
		}
		
        /// <summary>
        /// Retrieves an option value in the option string.
        /// </summary>
        /// <typeparam name="T">The type of the value to retrieve</typeparam>
        /// <param name="key">the name of the option to retrieve from the option string</param>
        /// <param name="value">The option converted value</param>
        /// <returns>true if the property exists</returns>
        public bool TryGetOption<T>(string key, out T value)
        {
            Check.CheckIsNotNullOrEmpty(key, () => { throw new CbpException(CbpExceptionID.INVALID_OPTIONSTRING_KEY, "DbOptionStringBuilder.TryGetOption"); });

			// An unsupported T throws even when the key is absent, before any lookup.
			if (IsTypeHandled(typeof(T))) {
                if (_options.TryGetValue(key.Trim().ToUpper(CultureInfo.InvariantCulture), out var pair))
                { 
    				// The stored text is parsed with the current culture. Text that does not fit T
    				// makes Convert.ChangeType throw rather than return false.
    				value = (T)Convert.ChangeType(pair.Value, typeof(T), CultureInfo.CurrentCulture);
					return true;
				} else {
					value = default(T);
					return false;
				}
			} else {
				throw new CbpException(CbpExceptionID.OPTIONSTRING_TYPE_NOTSUPPORTED, "DbOptionStringBuilder.TryGetOption", typeof(T).ToString());
			}
		}

        /// <summary>
        /// Remove a setting in the command string.
        /// Does nothing is the setting doesn't exist.
        /// </summary>
        /// <param name="key"></param>
        public void RemoveOption(string key) {
			Check.CheckIsNotNullOrEmpty(key, () => { throw new CbpException(CbpExceptionID.INVALID_OPTIONSTRING_KEY, "DbOptionStringBuilder.RemoveOption"); });
            // Removing an absent key is a no-op.
            _options.Remove(key.Trim().ToUpper(CultureInfo.InvariantCulture));
		}

        /// <summary>
        /// Overrides the string 
        /// </summary>
        /// <returns>the option string</returns>
		public override string ToString() {
			var result = new StringBuilder();
			// The flag becomes true after the first option, so ';' separates options but never
			// leads or trails.
			bool hasPreviousOption = false;

			// Options are written in the dictionary's enumeration order, which is not guaranteed
			// to be insertion order. With no options the result is an empty string.
			foreach (string key in _options.Keys) {
				if (hasPreviousOption)
					result.Append(";");
                result.Append(_options[key].Key);
                result.Append("=");
                result.Append(_options[key].Value);
				hasPreviousOption = true;
			}

			return result.ToString();
		}
	}
}
