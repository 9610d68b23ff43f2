using System;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Services.Description;

namespace Ixriren.Framework.Services
{
    /// <summary>
    /// <b>Factory</b> de services.
    /// </summary>
    [Obsolete("Utilisez la classe HubFactory")]
    public static class ServicesManager
    {
        /// <summary>
        /// Créée ou retourne un hub par son nom.
        /// </summary>
        /// <param name="hubName">Le hub identifié par cette clé.</param>
        /// <returns>L'hub crée / retourné</returns>
        public static IHub CreateHub(string hubName)
        {
            // Each member forwards unchanged to HubFactory, so behaviour, including on unknown
            // names, is whatever HubFactory does.
            return HubFactory.CreateInstance(hubName);
        }

        /// <summary>
        /// Créée ou retourne un hub par son nom.
        /// </summary>
        /// <param name="hubName">Le hub identifié par cette clé</param>
        /// <param name="descriptionProvider">Fournit les informations sur les services</param>
        /// <returns>Le hub crée / retourné</returns>
        public static IHub CreateHub(string hubName, IServiceDescriptionProvider descriptionProvider)
        {
            return HubFactory.CreateInstance(hubName, descriptionProvider);
        }

        /// <summary>
        /// Supprimer une instance nommé de Hub du HubManager
        /// ne supprime pas le deamon.
        /// </summary>
        /// <param name="hubName">Nom de celui-ci</param>
        public static void RemoveHub(string hubName)
        {
            // Removes the named hub through HubFactory; the doc comment states the daemon itself
            // is not removed.
            HubFactory.RemoveHub(hubName);
        }

        /// <summary>
        /// Retourne vrai si l'instance nommée de Hub existe déjà.
        /// </summary>
        /// <param name="hubName">Le nom de l'instance</param>
        public static bool HubExists(string hubName)
        {
            return HubFactory.Exists(hubName);
        }

        /// <summary>
        /// Retourne le hub correspondant au nom donné.
        /// </summary>
        /// <param name="hubName">Le nom du hub</param>
        /// <returns>L'instance Hub si existante, sinon Null</returns>
        public static IHub GetHub(string hubName)
        {
            // Per the doc comment, returns null rather than throwing when no hub has this name.
            return HubFactory.GetHub(hubName);
        }

        /// <summary>
        /// Retourne le fournisseur par défaut des propriétés des services  à utiliser
        /// par le framework .NET
        /// </summary>
        public static IServiceDescriptionProvider DefaultDescriptionProvider
        {
            get
            {
                return HubFactory.DefaultDescriptionProvider;
            }
        }
    }
}
