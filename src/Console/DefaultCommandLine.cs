using System;
using System.Collections.Generic;

namespace Ixriren.Framework.Console
{
    /// <summary>
    /// Encapsulation d'une ligne de commande traitée par défaut.
    /// </summary>
    internal class DefaultCommandLine : ICommandLine
    {
        /// <summary>
        /// Options de la ligne de commande.
        /// </summary>
        internal Dictionary<string, string> Options { get; private set; }
        
        /// <summary>
        /// Paramètres de la ligne de commande.
        /// </summary>
        internal List<string> Parameters { get; set; }

        public void AddOption(string name)
        {
            // A switch given without a value is stored with a null value, so only ContainsKey
            // shows that it was present.
            AddOption(name, null);
        }

        public void AddOption(string name, string value)
        {
            // Option names are compared with the dictionary's default case-sensitive comparer, so
            // "-a" and "-A" count as different options.
            if (Options.ContainsKey(name))
                throw new CbpException(CbpExceptionID.COMMANDLINE_DUPLICATE_OPTION, "AddOption", name);

            Options.Add(name, value);
        }

        public void AddParameter(string name)
        {
            Parameters.Add(name);
        }

        public void StartCommandLine()
        {
            // Options and Parameters are null until StartCommandLine runs; calling any Add method
            // before it throws.
            Options = new Dictionary<string, string>();
            Parameters = new List<string>();
        }

        public void StopCommandLine()
        {
            return;
        }
    }
}
