namespace Plugin.Cryo.AutoTemBridge.Service
{
    using System.ServiceModel;

    /// <summary>
    /// What AutoTEM calls over the bridge.
    /// </summary>
    [ServiceContract]
    public interface IAutoTemBridgeService
    {
        [OperationContract]
        void Connect(string clientName);

        [OperationContract]
        void Disconnect(string clientName);
    }
}
