namespace RendaLia.Models.Json.P2P
{
    /// <summary>
    /// Reports that a local device was switched on or off during a peer-to-peer call.
    /// </summary>
    public class P2PDeviceChangedModel
    {
        /// <summary>
        /// 设备类型
        /// </summary>
        public string DeviceType { get; set; }

        /// <summary>
        /// 状态 true
        /// </summary>
        public bool State { get; set; }
    }
}
