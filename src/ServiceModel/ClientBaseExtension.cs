using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using Ixriren.Framework.ServiceModel.Description;

namespace Ixriren.Framework.ServiceModel
{
    /// <summary>
    /// Méthodes d'extentions pour les clients WCF.
    /// </summary>
    public static class ClientBaseExtension
    {
        private static object s_lock = new object();

        /// <summary>
        /// Définit le context des appels suivants.
        /// </summary>
        /// <typeparam name="TChannel">Type du canal de communication.</typeparam>
        /// <typeparam name="TContext">Type de context à ajouter.</typeparam>
        /// <param name="client">Client WCF.</param>
        /// <param name="context">Context à ajouter.</param>
        public static void SetContext<TChannel, TContext>(this ClientBase<TChannel> client, TContext context)
            where TChannel : class
        {
            Check.CheckIsNotNull(client, () =>
            {
                Check.ThrowNull("client");
            });

            // NOTE : similaire à la méthode ClientBase.AddBehaviorExtension, ce contexte aurait pu être
            // définit au niveau de l'opération pour se rapprocher de l'API "interface". Pour cela il faut
            // modifier le contrat et ajouter à toutes les opérations : FaultContractAttribute et ContractHeaderAttribute.
            // Cette solution a été écartée car trop lourde, l'intérêt au niveau opération est nul aujourd'hui.

            var behavior = client.Endpoint.Behaviors.OfType<ContextEndpointBehavior<TContext>>().SingleOrDefault();

            if (behavior == null)
            {
                // The lock is shared by every client, and the second lookup inside it keeps two
                // concurrent callers from both adding a behavior.
                lock (s_lock)
                {
                    // Ajout au normal à partir de la deuxième fois (avec lock)
                    behavior = client.Endpoint.Behaviors.OfType<ContextEndpointBehavior<TContext>>().SingleOrDefault();
                    if (behavior == null)
                    {
                        behavior = new ContextEndpointBehavior<TContext>();
                        client.Endpoint.Behaviors.Add(behavior);
                    }
                }
            }

            // Replaces any earlier context; it applies to every later call through this client.
            behavior.Context = context;
        }

        /// <summary>
        /// Définit le context des appels suivants.
        /// </summary>
        /// <typeparam name="TChannel">Type du canal de communication.</typeparam>
        /// <typeparam name="TContext">Type de context à ajouter.</typeparam>
        /// <param name="client">Client WCF.</param>
        /// <param name="context">Context à ajouter.</param>
        [Obsolete("Utiliser la méthode équivalente ClientBaseExtension.SetContext")]
        public static void AddContext<TChannel, TContext>(this ClientBase<TChannel> client, TContext context)
            where TChannel : class
        {
            SetContext(client, context);
        }

        /// <summary>
        /// Permet d'ajouter un behavior permettant de savoir la durée de l'opération suivante d'un client WCF.
        /// </summary>
        /// <typeparam name="TChannel">Type du canal de communication.</typeparam>
        /// <param name="client">Client WCF.</param>
        /// <param name="id">Identifiant du benchmark pour cette opération. Utilisé pour faire la remontée au callback du roundtrip.</param>
        /// <param name="benchmarkCallback">Action à déclencher avec en paramètre en retour le temps acquis pour l'opération.</param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Par simplicité d'écriture des lambdas")]
        public static void BenchmarkNextOperation<TChannel>(this ClientBase<TChannel> client, string id, Action<string, double?> benchmarkCallback)
            where TChannel : class
        {
            Check.CheckIsNotNull(client, () =>
            {
                Check.ThrowNull("client");
            });

            Check.CheckIsNotNull(benchmarkCallback, () =>
            {
                Check.ThrowNull("benchmarkCallback");
            });

            var behavior = client.Endpoint.Behaviors.OfType<OperationBenchmarkClientBehavior>().SingleOrDefault();

            if (behavior == null)
            {
                lock (s_lock)
                {
                    // Ajout au normal à partir de la deuxième fois (avec lock)
                    behavior = client.Endpoint.Behaviors.OfType<OperationBenchmarkClientBehavior>().SingleOrDefault();
                    if (behavior == null)
                    {
                        client.Endpoint.Behaviors.Add(behavior = new OperationBenchmarkClientBehavior());
                    }
                }
            }

            behavior.Id = id;

            // The wrapper clears Id and callback before invoking, so only the next operation is
            // timed unless this is called again.
            behavior.BenchmarkCallback = (i, m) =>
            {
                behavior.BenchmarkCallback = null;
                behavior.Id = string.Empty;
                benchmarkCallback(i, m);
            };
        }

        /// <summary>
        /// Permet d'ajouter un behavior de gestion des exceptions techniques lors des appels WCF.
        /// </summary>
        /// <typeparam name="TChannel">Type du canal de communication.</typeparam>
        /// <param name="client">Client WCF.</param>
        public static void ApplyFaultBehavior<TChannel>(this ClientBase<TChannel> client)
            where TChannel : class
        {
            Check.CheckIsNotNull(client, () =>
            {
                Check.ThrowNull("client");
            });

            var behavior = client.Endpoint.Behaviors.OfType<CbpExceptionClientBehavior>().SingleOrDefault();

            if (behavior == null)
            {
                lock (s_lock)
                {
                    // Ajout au normal à partir de la deuxième fois (avec lock)
                    behavior = client.Endpoint.Behaviors.OfType<CbpExceptionClientBehavior>().SingleOrDefault();

                    if (behavior == null)
                    {
                        // Adding it again has no effect: the single behavior stays in place.
                        client.Endpoint.Behaviors.Add(new CbpExceptionClientBehavior());
                    }
                }
            }
        }
    }
}
