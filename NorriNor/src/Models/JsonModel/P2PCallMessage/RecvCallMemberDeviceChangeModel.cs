
/*
 * Holds a DeviceType string and a bool State; internal, with no logic.
 */
namespace NorriNor.Models.JsonModel.P2PCallMessage
{
    class RecvCallMemberDeviceChangeModel
    {
        public string DeviceType { get; set; }
        public bool State { get; set; }
    }
}
