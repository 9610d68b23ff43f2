using System;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Définit un fournisseur de <see cref="HubOperationContext" /> pour une opération WCF donnée.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class HubOperationContextProviderAttribute : Attribute
    {
        /// <summary>
        /// Créé une nouvelle instance de l'objet <see cref="HubOperationContextProviderAttribute"/> à partir du paramètre de l'opération WCF concernée et du type de context.
        /// </summary>
        /// <param name="parameterType">Type du paramètre de l'opération WCF à laquelle est rattaché le context.</param>
        /// <param name="hubOperationContextType">Type de context à retourner.</param>
        public HubOperationContextProviderAttribute(Type parameterType, Type hubOperationContextType)
        {
            ParameterType = parameterType;
            HubOperationContextType = hubOperationContextType;
        }

        /// <summary>
        /// Type de context retourné.
        /// </summary>
        public Type HubOperationContextType { get; private set; }

        /// <summary>
        /// Type du paramètre de l'opération WCF à laquelle est attaché le context.
        /// </summary>
        public Type ParameterType { get; private set; }

        /// <summary>
        /// Méthode permettant d'initialiser le context.
        /// </summary>
        internal Delegate InitializeContext { get; set; } 
    }
}
