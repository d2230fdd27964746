/*
 * Checks that the AutoTEM bridge, while hosted on a named-pipe address, reports a client's Connect
 * and Disconnect by name through its ClientConnected and ClientDisconnected events, in call order.
 */
namespace Cryo.Tests
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using global::Plugin.Cryo.AutoTemBridge.Service;
    using Xunit;

    public class AutoTemBridgeServiceTests
    {
        [Fact]
        public void ClientConnectsAndDisconnectsByNameThroughTheHostedBridge()
        {
            var bridge = new AutoTemBridgeService(null, null, null, null, null, null, null, null, null, null);
            var events = new List<string>();
            bridge.ClientConnected += (sender, e) => events.Add("connected " + e.ClientName);
            bridge.ClientDisconnected += (sender, e) => events.Add("disconnected " + e.ClientName);

            var host = new ServiceHost(bridge, new Uri("net.pipe://localhost/AutoTemBridgeServiceTest/"));
            host.Open();
            try
            {
                // Calls go straight to the instance through its contract interface, not through a
                // pipe client, so no channel or proxy takes part.
                IAutoTemBridgeService service = bridge;
                service.Connect("AutoTEM");
                service.Disconnect("AutoTEM");
            }
            finally
            {
                // The host is closed in finally so the pipe listener is released even when a call
                // throws.
                host.Close();
            }

            Assert.Equal(new[] { "connected AutoTEM", "disconnected AutoTEM" }, events);
        }
    }
}
