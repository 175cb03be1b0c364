/*
 * Reports one DeviceType string together with a boolean State.
 */
namespace XmppService.Model
{
    public class P2PDeviceChangedModel
    {
        public string DeviceType { get; set; }
        public bool State { get; set; }
    }
}
