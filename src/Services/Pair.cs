namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Fabrique de service et contrat qu'elle sert.
    /// </summary>
    internal class Pair<TFactory, TInterface>
    {
        public Pair(TFactory factory, TInterface @interface)
        {
            Factory = factory;
            Interface = @interface;
        }

        public TFactory Factory { get; private set; }

        public TInterface Interface { get; private set; }
    }
}
