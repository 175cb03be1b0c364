/*
 * Carries a peer's media device change, a device type code and a remove-or-recover flag, both kept
 * as strings. GetP2P_MediaDevicesChangedEventArg turns these codes into a
 * P2P_DeviceChangedByOtherEventArg with an enum device type and a bool.
 */
namespace RendaLia.Models.Internal
{
    using System;
    using global::RendaLia.EventHandlers;
    using global::RendaLia.Enums;
    using global::RendaLia.Services;
    internal class OnMessageCB_CallMediaChangeModel
    {
        public OnMessageCB_CallMediaChangeModel() { }

        public OnMessageCB_CallMediaChangeModel(string type, string remove_or_recover)
        {
            this.Type = type ?? throw new System.ArgumentNullException(nameof(type));
            this.Remove_or_recover = remove_or_recover ?? throw new System.ArgumentNullException(nameof(remove_or_recover));
        }

        public OnMessageCB_CallMediaChangeModel(string json)
        {
            int endIndex = 0;
            string type = SubStringService.SubString(json, @"""type"":""", @"""", out endIndex);
            string remove_or_recover = SubStringService.SubString(json, @"""remove_or_recover"":""", @"""", out endIndex);
            Type = type ?? throw new System.ArgumentNullException(nameof(type));
            Remove_or_recover = remove_or_recover ?? throw new System.ArgumentNullException(nameof(remove_or_recover));
        }

        public string Type { get; set; }
        public string Remove_or_recover { get; set; }

        public P2P_DeviceChangedByOtherEventArg GetP2P_MediaDevicesChangedEventArg()
        {
            // Mapping: "0" gives MICROPHONE, "1" CAMERA and "2" SPEAKER. Any other code, including
            // an empty one, falls back to CAMERA through this initial value.
            DeviceTypeEnum type = DeviceTypeEnum.CAMERA;
            switch (Type)
            {
                case "0":
                    type = DeviceTypeEnum.MICROPHONE;
                    break;
                case "1":
                    type = DeviceTypeEnum.CAMERA;
                    break;
                case "2":
                    type = DeviceTypeEnum.SPEAKER;
                    break;
            }

            // Only "0" disables the device; "1", an empty string or any other value leaves it
            // enabled.
            bool enable = true;
            switch (Remove_or_recover)
            {
                case "0":
                    enable = false;
                    break;
                case "1":
                    enable = true;
                    break;
            }

            return new P2P_DeviceChangedByOtherEventArg() { Type = type, Enable = enable };
        }
    }
}
