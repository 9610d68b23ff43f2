/*
 * Wraps another ISystemProgression so that a shutdown first stops the client connection and then
 * passes the shutdown on to the wrapped instance, which may be null.
 */
namespace Ixriren.MsiInstaller.Model.Client
{
    internal class SystemProgression : ISystemProgression
    {
        MsiInstallerServiceClient _client;

        ISystemProgression _systemProgression;

        public SystemProgression(MsiInstallerServiceClient client, ISystemProgression systemProgression)
        {
            _client = client;
            _systemProgression = systemProgression;
        }

        public void Shutdown()
        {
            _client.StopConnection();
            if (_systemProgression != null)
            {
                _systemProgression.Shutdown();
            }
        }
    }
}
