/*
 * Turns activity in one directory into a stream of domain names. Each subscription to the
 * observable from GetObservable creates its own FileSystemWatcher on Path with Filter, and maps
 * its created, changed, renamed and deleted events to the Domain string. The events are throttled
 * so that a burst gives a single notification. A watcher error ends the stream with OnError, and
 * the watcher lives exactly as long as the subscription.
 */
using System;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Ixriren.Framework.IO
{
    /// <summary>
    /// Surveillance d'un folder pour détecter la présence d'un fichier et de le lire ensuite.
    /// </summary>
    public class DomainFileWatcher : IDomainFileWatcher
    {
        #region Constructor

        /// <summary>
        /// Initialisation d'une instance de la classe <see cref="DomainFileWatcher"/> via
        /// le nom du domaine, un filtre de nom de fichier et un throttle en millisecondes.
        /// </summary>
        /// <param name="domain">Nom du domaine surveillé.</param>
        /// <param name="path">Chemin d'accés au répertoire à surveiller.</param>
        /// <param name="filter">Filtre de la surveillance des fichiers.</param>
        /// <param name="throttle">Throttle en millisecondes.</param>
        public DomainFileWatcher(string domain, string path, string filter, TimeSpan throttle)
        {
            // Values are stored without checks, and nothing touches the file system until a
            // subscriber arrives, so a bad path or filter only shows up at subscription.
            Domain = domain;
            Path = path;
            Filter = filter;
            Throttle = throttle;
        }

        #endregion

        #region IDomainFileWatcher Members

        /// <summary>
        /// Retourne le nom du domaine associé à la classe.
        /// </summary>
        public string Domain { get; private set; }

        /// <summary>
        /// Retourne le chemin des fichiers à surveiller.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Retourne le filtre appliqué à la surveillance des fichiers.
        /// </summary>
        public string Filter { get; private set; }

        /// <summary>
        /// Retourne le temps en milliseconde du throttle.
        /// </summary>
        public TimeSpan Throttle { get; private set; }

        #endregion

        private static IObservable<string> ObserveFolderChanges(string path, string filter, TimeSpan throttle, string domain)
        {
            return Observable.Create<string>(observer =>
            {
                // Each subscriber gets a fresh watcher, so two subscribers watch the directory
                // independently and disposing one leaves the other running.
                var watcher = new FileSystemWatcher(path, filter);
                // The finally block disposes this second reference. It stays set if enabling
                // events or subscribing throws, so the watcher is released on that path too.
                var watcherToDispose = watcher;
                try
                {
                    watcher.EnableRaisingEvents = true;

                    // Every event is reduced to the domain name, so subscribers learn that the
                    // domain changed but not which file or what kind of change. Throttle emits the
                    // latest value only after a full throttle period with no new event: with 500
                    // ms, three writes 100 ms apart give one notification 500 ms after the last.
                    var sub = Observable
                                .Merge(
                                    Observable.FromEventPattern<FileSystemEventArgs>(watcher, "Created").Select(ev => domain),
                                    Observable.FromEventPattern<FileSystemEventArgs>(watcher, "Changed").Select(ev => domain),
                                    Observable.FromEventPattern<RenamedEventArgs>(watcher, "Renamed").Select(ev => domain),
                                    Observable.FromEventPattern<FileSystemEventArgs>(watcher, "Deleted").Select(ev => domain),
                                    Observable.FromEventPattern<ErrorEventArgs>(watcher, "Error").SelectMany(ev => Observable.Throw<string>(ev.EventArgs.GetException()))
                                )
                                .Throttle(throttle) //throttle events to avoid reaction to multiple events caused by the way windows OS write on disk
                                .Finally(() => watcher.Dispose())
                                .Subscribe(observer);

                    // Subscribing succeeded, so the Finally operator now owns the watcher and
                    // disposes it when the subscription is disposed, completes or fails. The
                    // finally block must not dispose it a second time.
                    watcherToDispose = null;

                    return sub;
                }
                finally
                {
                    if (watcherToDispose != null)
                        watcherToDispose.Dispose();
                }
            });
        }

        /// <summary>
        /// Retourne l'observable permettant de détecter la présence d'un fichier dans un répertoire.
        /// </summary>
        /// <returns>Observable permettant de détecter la présence d'un fichier dans un répertoire.</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Disposé par l'abonné via le dispose sur l'observable")]
        public IObservable<string> GetObservable()
        {
            // Each call builds a new cold observable from the current property values; nothing is
            // watched until Subscribe.
            return ObserveFolderChanges(Path, Filter, Throttle, Domain);
        }
    }
}
