/*
 * Event data for a device change: the device type, the list of device names, the action taken, and
 * the default device name.
 */
using CallService.Enum;

namespace CallService.EventArgs
{
    public class DeviceChangedEventArg : System.EventArgs
    {
        public MediaEnum.DeviceType DeviceType { get; set; }

        public System.Collections.Generic.List<string> DeviceList { get; set; }

        public string DeviceAction { get; set; }

        public string DefaultDeviceName { get; set; }



    }


}
