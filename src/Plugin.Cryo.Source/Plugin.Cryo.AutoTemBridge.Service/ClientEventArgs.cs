/*
 * Carries the client name given to Connect or Disconnect, fixed once constructed.
 */
namespace Plugin.Cryo.AutoTemBridge.Service
{
    using System;

    public class ClientEventArgs : EventArgs
    {
        public ClientEventArgs(string clientName)
        {
            this.ClientName = clientName;
        }

        public string ClientName { get; }
    }
}
