using System.ComponentModel.Composition;
using System.Runtime.ConstrainedExecution;

namespace Ixriren.Framework.Diagnostics
{
    /// <summary>
    /// Tout type qui représentera une source de log devra dériver de cette classe.
    /// Cette classe a été créée exclusivement pour les raisons suivantes :
    /// 
    /// 1) Le System.Diagnostics.TraceSource demande une chaîne de caractère.
    ///    Pour des raisons de simplicité et de typage fort nous proposons d'utiliser autre chose que des chaînes de caractères.
    ///    
    /// 2) L'export MEF doit être achevé avant que l'utilisateur ne cherche à logguer. 
    ///    Le risque était de demander au Factory d'écrire la TraceSource avant que LoggerManager2 soit achevée.
    ///    MEF ne permet pas d'avoir des contrats qui ont pour contrainte "AllowDefault != true".
    ///    C'est pour cette raison que l'on applique le pattern du DefaultPolicy sur ce modèle.
    ///   
    /// 3) Comment la CLR est-elle capable d'instantier un type JAMAIS utilisé dans son code ?
    ///    C'est une composition MEF, mais que peut-on en dire ? Aucun type ne l'instantie en dur.
    ///    Ce type est DONC UNE SOURCE DE LOG NE POUVANT PAS ETRE UTILISEE SANS ETRE DECOUVERTE PAR LE LOGGER MANAGER.
    ///    La méthode Logger.Write<T>() permet cette découverte (à la volée).
    /// </summary>
    /// <remarks>Le fait de dériver d'une classe permet de contraindre MEF à l'instantier une fois au lancement de l'application.</remarks>
    [LogSourceReferenceAttribute]
    public abstract class LogSourceReference : ILogSourceReference
    {
        /// <summary>
        /// Source name that each concrete log source must provide.
        /// </summary>
        public abstract string Source
        {
            get;
        }

        /// <summary>
        /// SourceCode is set once here and cannot be changed afterwards.
        /// </summary>
        protected LogSourceReference(string sourceCode)
        {
            this.SourceCode = sourceCode;
        }

        public string SourceCode
        {
            get;
            private set;
        }
    }
}
