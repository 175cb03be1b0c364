namespace IxbeTor.EventArg
{
    /// <summary>
    /// Outcome of a personal-info change pushed over TCP. Icon is the new avatar ID when it is
    /// present.
    /// Icon carries the avatar value after a settings edit.
    /// </summary>
    public class EditUserSettingEventArgs:System.EventArgs
    {
        public bool Result { get; set; }

        public string Icon { get; set; }
    }
}
