using System;

namespace IxbeTor.EventArg
{
    /// <summary>
    /// Icon carries the avatar value after a settings edit.
    /// </summary>
    public class EditUserSettingEventArgs : EventArgs
    {
        public Boolean Result { get; set; }

        public string Icon { get; set; }
    }
}
