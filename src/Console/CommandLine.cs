/*
 * Fills the public properties of an options object of type T from command-line tokens, using
 * reflection and the attributes placed on those properties. StartCommandLine must run first,
 * because it builds the required-property table and the list of already-set properties that every
 * Add call updates. StopCommandLine then throws if any required property was never filled. Options
 * are matched by attribute name, alias or property name, and positional parameters by attribute
 * Index. Parameters beyond the last index spill into a trailing collection parameter. Values are
 * converted from strings with the invariant culture, and collection properties get items appended
 * instead of being replaced.
 */
using Ixriren.Framework.Reflection;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Ixriren.Framework.Console
{
    internal class CommandLine<T> : ICommandLine
    {
        /// <summary>
        /// Propriétés de type T.
        /// </summary>
        private PropertyInfo[] TCommandLineProperties;

        /// <summary>
        /// Propriétés requises de type T et valeurs associées à un identifiant.
        /// </summary>
        private Dictionary<PropertyInfo, CommandLineArgumentAttribute> RequiredProperties;

        /// <summary>
        /// Propriétés déjà renseignées.
        /// </summary>
        private List<PropertyInfo> SetProperties;

        /// <summary>
        /// Index du paramètre en cours d'analyse.
        /// </summary>
        private int currentParameterIndex;

        /// <summary>
        /// The caller's options instance is changed in place, so results are read from it once
        /// parsing has stopped.
        /// </summary>
        public T Wrapped { get; private set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        public CommandLine(T options)
        {
            Wrapped = options;
            // Properties are read once here; every later lookup scans this array instead of
            // reflecting again.
            TCommandLineProperties = typeof(T).GetProperties();
        }

        /// <summary>
        /// Recherche d'une propriété correspondant à une option.
        /// </summary>
        private bool TryGetOptionProperty(string option, out PropertyInfo property, out CommandLineOptionAttribute attribute)
        {
            // The first property in array order wins, by exact case-sensitive match on an option
            // attribute's name or alias, or on the property's own name.
            property = TCommandLineProperties.FirstOrDefault(p => p.Attributes<CommandLineOptionAttribute>().Any(a => a.Name == option || (a.Aliases != null && a.Aliases.Contains(option))) || p.Name == option);

            // A property matched only by its name and carrying no option attribute yields a null
            // attribute, so error messages fall back to the property name.
            if (property != null)
                attribute = property.Attributes<CommandLineOptionAttribute>().FirstOrDefault();
            else
                attribute = null;

            return (property != null);
        }

        /// <summary>
        /// Recherche d'une propriété correspondant à un paramètre.
        /// </summary>
        private bool TryGetParameterProperty(int index, out PropertyInfo property, out CommandLineParameterAttribute attribute)
        {
            // Only an exact Index match is taken here; the fallback below handles surplus
            // positional values.
            property = TCommandLineProperties.Where(p => p.Attributes<CommandLineParameterAttribute>().Any(a => a.Index == index)).FirstOrDefault();

            if (property != null)
                attribute = property.Attributes<CommandLineParameterAttribute>().FirstOrDefault();
            else
                attribute = null;

            // For example, with parameters at Index 0 (string) and Index 1 (List<string>), index 3
            // has no exact match, so the highest index not above 3 is 1, and that collection
            // receives the value; the attribute stays null in this case.
            if (property == null)
            {
                //les paramètres trop nombreux sont affectés au dernier paramètre s'il s'agit d'un ICollection<T>
                var lastParameterProperty =
                    TCommandLineProperties.Select(p => Tuple.Create(p, p.Attributes<CommandLineParameterAttribute>().FirstOrDefault()))
                                          .Where(t => t.Item2 != null).OrderBy(t => t.Item2.Index).Reverse()
                                          .Where(t => t.Item2.Index <= index)
                                          .FirstOrDefault();

                if (lastParameterProperty != null)
                {
                    var p = lastParameterProperty.Item1;

                    // Looking the interface up by its metadata name matches any closed
                    // ICollection<T>; a non-collection last parameter leaves the lookup failed.
                    if (p.PropertyType.GetInterface("ICollection`1") != null)
                        property = p;
                }
            }

            return (property != null);
        }

        /// <summary>
        /// Conversion de value en valeur de type targetType.
        /// </summary>
        private static object ChangeType(string value, Type targetType, CommandLineArgumentAttribute attribute)
        {
            //cas particulier du type Uri
            if (targetType == typeof(Uri))
                return new Uri(value);

            //cas particulier des types Nullable<T>
            if (targetType.IsGenericType && targetType.GetGenericTypeDefinition() == typeof(Nullable<>))
                targetType = Nullable.GetUnderlyingType(targetType);

            // Strings reach Convert.ChangeType with the invariant culture, so "1.5" becomes a
            // double whatever the user's regional settings.
            object v = value;

            //cas particulier des types Enum
            if (targetType.IsSubclassOf(typeof(Enum)))
            {
                var enumAttribute = attribute as CommandLineEnumOptionAttribute;
                // Case is ignored only when the attribute is an enum option attribute with
                // ParseCaseSensitive turned off; any other attribute, or none, parses
                // case-sensitively.
                v = Enum.Parse(targetType, value, enumAttribute != null && !enumAttribute.ParseCaseSensitive);
            }

            return Convert.ChangeType(v, targetType, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Remplissage de la valeur d'une propriété de type T.
        /// </summary>
        private void SetProperty(PropertyInfo property, string value, CommandLineArgumentAttribute attribute)
        {
            // Collection properties are appended to and may be given many times; scalar properties
            // may be given only once.
            var collectionType = property.PropertyType.GetInterface("ICollection`1");
            if (collectionType != null)
            {
                var collection = property.GetValue(Wrapped, null);
                // The collection instance must already exist on Wrapped, because only items are
                // added and no new collection is created.
                if (collection == null)
                {
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "La propriété {0} devrait être initialisée", property.Name));
                }

                var sourceItemType = collectionType.GetGenericArguments().First();
                var bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.ExactBinding;

                // Add is invoked through the interface type after the string has been converted to
                // the collection's element type.
                collectionType.InvokeMember("Add", bindingFlags, null, collection, new[] { ChangeType(value, sourceItemType, attribute) }, CultureInfo.InvariantCulture);

                property.SetValue(Wrapped, collection, null);
            }
            else
            {
                // The value is assigned before the duplicate check, so a repeated scalar has
                // already been written when the exception is thrown.
                property.SetValue(Wrapped, ChangeType(value, property.PropertyType, attribute), null);

                if (SetProperties.Contains(property))
                    throw new CommandLineException(CbpExceptionID.COMMANDLINE_MULTIPLE_OPTION, "CommandLine<T>.SetProperty", attribute != null ? attribute.Name : property.Name);

                SetProperties.Add(property);
            }

            // Filling a property satisfies its requirement, so StopCommandLine no longer reports
            // it.
            if (RequiredProperties.ContainsKey(property))
                RequiredProperties.Remove(property);
        }

        /// <summary>
        /// Remplissage de la valeur d'une propriété de type booléen.
        /// </summary>
        private void SetProperty(PropertyInfo property, bool value)
        {
            // Boolean flags are not recorded in SetProperties, so repeating a flag raises no
            // error.
            property.SetValue(Wrapped, value, null);

            if (RequiredProperties.ContainsKey(property))
                RequiredProperties.Remove(property);
        }

        /// <summary>
        /// Ajouter l'option [name].
        /// </summary>
        public void AddOption(string name)
        {
            PropertyInfo property;
            CommandLineOptionAttribute attribute;

            if (TryGetOptionProperty(name, out property, out attribute))
            {
                // A bare option without a value is only valid for bool properties, which it sets
                // to true.
                if (property.PropertyType != typeof(bool))
                    throw new CommandLineException(CbpExceptionID.COMMANDLINE_MISSING_VALUE, "CommandLine<T>.AddOption", name);

                SetProperty(property, true);
            }
            else
                throw new CommandLineException(CbpExceptionID.COMMANDLINE_INVALID_OPTION, "CommandLine<T>.AddOption", name);
        }

        /// <summary>
        /// Ajouter l'option [name] avec la valeur [value].
        /// </summary>
        public void AddOption(string name, string value)
        {
            PropertyInfo property;
            CommandLineOptionAttribute attribute;

            if (TryGetOptionProperty(name, out property, out attribute))
            {
                // Errors already raised by the framework, such as a duplicate option, pass through
                // unchanged, while conversion or reflection errors become an invalid-value error
                // carrying the option and its value.
                try
                {
                    SetProperty(property, value, attribute);
                }
                catch (CbpException)
                {
                    //cette exception est déjà traitée
                    throw;
                }
                catch (Exception e)
                {
                    throw new CommandLineException(CbpExceptionID.COMMANDLINE_INVALID_VALUE, "CommandLine<T>.AddOption", e, name, value);
                }
            }
            else
                throw new CommandLineException(CbpExceptionID.COMMANDLINE_INVALID_OPTION, "CommandLine<T>.AddOption", name);
        }

        /// <summary>
        /// Ajouter le paramètre [value].
        /// </summary>
        public void AddParameter(string value)
        {
            PropertyInfo property;
            CommandLineParameterAttribute attribute;

            if (TryGetParameterProperty(currentParameterIndex, out property, out attribute))
            {
                try
                {
                    // Unlike AddOption, every failure here, including a duplicate, is reported as
                    // an invalid parameter at its 1-based position.
                    SetProperty(property, value, attribute);
                }
                catch (Exception e)
                {
                    throw new CommandLineException(CbpExceptionID.COMMANDLINE_INVALID_PARAMETER, "CommandLine<T>.AddParameter", e, currentParameterIndex + 1);
                }
                finally
                {
                    // The position advances even when the value was rejected, so the index always
                    // counts the tokens consumed.
                    currentParameterIndex++;
                }
            }
            else
                throw new CommandLineException(CbpExceptionID.COMMANDLINE_UNKNOWN_PARAMETER, "CommandLine<T>.AddParameter", currentParameterIndex + 1);
        }

        /// <summary>
        /// Démarrer l'analyse.
        /// </summary>
        public void StartCommandLine()
        {
            // Both collections are recreated on each start, which lets the same instance parse
            // again with fresh required and duplicate tracking.
            InitRequired();
            SetProperties = new List<PropertyInfo>();
        }

        /// <summary>
        /// Arrêter l'analyse.
        /// </summary>
        public void StopCommandLine()
        {
            CheckRequired();
        }

        /// <summary>
        /// Définit les options et paramètres obligatoires.
        /// </summary>
        private void InitRequired()
        {
            RequiredProperties = new Dictionary<PropertyInfo, CommandLineArgumentAttribute>();
            // A property is required when any of its argument attributes has Required set; that
            // attribute is kept for its Name in the missing-argument message.
            foreach (var t in TCommandLineProperties.Select(p => Tuple.Create(p, p.Attributes<CommandLineArgumentAttribute>().FirstOrDefault(a => a.Required))).Where(t => t.Item2 != null))
                RequiredProperties.Add(t.Item1, t.Item2);
        }

        /// <summary>
        /// Vérifie si des options et paramètres obligatoires sont manquants dans la ligne de commande.
        /// </summary>
        private void CheckRequired()
        {
            // Whatever remains was never supplied, and the message lists the names, for example
            // 'input', 'output'.
            if (RequiredProperties.Any())
            {
                throw new CommandLineException(CbpExceptionID.COMMANDLINE_MISSING_OPTION_OR_PARAMETER, "OnParseEnded", String.Join(", ", RequiredProperties.Select(p => "'" + p.Value.Name + "'")));
            }
        }
    }
}
