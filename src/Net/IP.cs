/*
 * Finds the machine's first usable IPv4 address by resolving its own host name through DNS.
 * CurrentIP returns that address or throws when there is none, and Connected reports whether one
 * exists.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Ixriren.Framework.Net
{
    public static class IP
    {
        #region Public static properties

        /// <summary>
        /// Permet de récupérer l'IP en cours
        /// </summary>
        /// <exception cref="System.NotSupportedException">Lancée quand il n'y a pas de carte réseau valide</exception>
        public static string CurrentIP
        {
            get
            {
                // Every access does a fresh DNS lookup with no caching, so the answer follows the
                // current address configuration.
                string result = GetFirstIPV4Address();
                if (!String.IsNullOrEmpty(result))
                    return result;

                throw new NotSupportedException(CbpMessageID.NoCurrentNetwork);
            }
        }

        /// <summary>
        /// Permet de savoir si une connexion réseau est disponible
        /// </summary>
        public static bool Connected
        {
            // True only when a non-loopback, non-unspecified IPv4 address is configured; it does
            // not test whether any remote host is reachable.
            get { return !String.IsNullOrEmpty(GetFirstIPV4Address()); }
        }

        #endregion

        #region Private static methods

        /// <summary>
        /// Permet la récupération de la première adresse IPV4 disponible
        /// </summary>
        /// <returns>Première adresse IPV4 ou une chaîne vide si aucune connexion                     </returns>
        private static string GetFirstIPV4Address()
        {
            IPAddress[] addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            for (int i = 0; i < addresses.Length; i++)
            {
                // Returns the first match in AddressList order, skipping IPv6 entries.
                if (IsValidAddress(addresses[i]))
                    return addresses[i].ToString();
            }

            return String.Empty;
        }

        private static bool IsValidAddress(IPAddress address)
        {
            return address.AddressFamily == AddressFamily.InterNetwork
                && !IPAddress.IsLoopback(address)
                && !IPAddress.Any.Equals(address);
        }

        #endregion
    }
}
