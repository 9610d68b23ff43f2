using System;
using System.Diagnostics.CodeAnalysis;
namespace Ixriren.Framework
{
    /// <summary>
    /// Représente une valeur optionel qui peut être une valeur de type T ou rien (Maybe ou Some)
    /// Utilisable comme Nullable
    /// </summary>
    /// <typeparam name="T">Type de la valeur</typeparam>
    public class Maybe<T>
    {
        /// <summary>
        /// This is only meaningful when _HasSome is true. For None it holds default(T).
        /// </summary>
        private readonly T _Value;
        /// <summary>
        /// HasSome is the only indicator of presence. A Some may wrap null, so testing _Value
        /// against null cannot replace this flag.
        /// </summary>
        private readonly bool _HasSome;

        /// <summary>
        /// Récupère la valeur lorsque qu'il y a une valeur. Génère une exception dans le cas contraire.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "HasSome")]
        public T Value
        {
            get
            {
                // Reading the value of an empty Maybe is an error rather than a silent default(T).
                // Callers must test HasSome first or use GetValueOrDefault.
                if (!_HasSome)
                    throw new InvalidOperationException("Impossible to get the value since there is none. " +
                        "Always check HasSome property before trying to get the value.");

                return _Value;
            }
        }

        /// <summary>
        /// Est-ce que la valeur éxiste
        /// </summary>
        public bool HasSome
        {
            get { return _HasSome; }
        }

        /// <summary>
        /// Crée une nouvelle valeur Maybe
        /// </summary>
        /// <param name="value">Valeur éventuel</param>
        /// <param name="hasSome">Est-ce que la valeur est valide</param>
        private Maybe(T value, bool hasSome)
        {
            // Both fields are readonly and set only here, so a Maybe instance never changes after
            // creation.
            _HasSome = hasSome;
            _Value = value;
        }

        /// <summary>
        /// Récupère la valeur éventuel ou une valeur par défaut dans le cas contraire
        /// </summary>
        /// <param name="defaultValue">valeur par défaut</param>
        /// <returns>la valeur éventuelle ou la valeur par défaut</returns>
        public T GetValueOrDefault(T defaultValue)
        {
            // Value cannot throw here because HasSome is checked first.
            return HasSome ? Value : defaultValue;
        }

        /// <summary>
        /// Création d'une nouvelle valeur Maybe
        /// </summary>
        /// <param name="value">Valeur éventuelle</param>
        /// <returns>La nouvelle valeur Maybe</returns>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static Maybe<T> Some(T value)
        {
            // No null check is made, so Some(null) produces a Maybe whose HasSome is true and
            // whose Value is null.
            return new Maybe<T>(value, true);
        }

        /// <summary>
        /// Une valeur Maybe vide
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
        public static readonly Maybe<T> None = new Maybe<T>(default(T), false);

        /// <summary>
        /// Convertit un type T en une valeur Maybe<T>
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "Fait comme Nullable")]
        public static implicit operator Maybe<T>(T value)
        {
            // Every T converts to Some, including null. Assigning null to a Maybe<T> therefore
            // does not yield None.
            return Maybe<T>.Some(value);
        }

        /// <summary>
        /// Convertit un Maybe en sa valeur T
        /// </summary>
        /// <exception cref="InvalidOperationException">Dans le cas où il n'y a pas de valeur dans Maybe.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "Fait comme Nullable")]
        public static explicit operator T(Maybe<T> value)
        {
            // A null Maybe reference is rejected before reading Value. An empty Maybe still throws
            // InvalidOperationException from Value.
            Check.ArgumentNotNull(value, "value");
            return value.Value;
        }
    }
}
