namespace Ixriren.Framework.ServiceModel.Dispatcher
{
    /// <summary>
    /// Vérifie qu'une opération de service a bien été créée avec un système de contexte donné en interceptant sa communication.
    /// </summary>
    internal class RequiresContextMessageInspector<TContext> : RequiresContextDispatchMessageInspector
    {
        /// <summary>
        /// Fixes the required context type to TContext at compile time.
        /// </summary>
        public RequiresContextMessageInspector()
            : base(typeof(TContext))
        {
        }
    }
}
