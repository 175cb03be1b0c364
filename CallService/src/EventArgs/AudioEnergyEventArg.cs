/*
 * Carries an audio level for a participant identified by number.
 */
namespace CallService.EventArgs
{
    public class AudioEnergyEventArg : System.EventArgs
    {
        public string Number { get; set; }
        public int Level { get; set; }
    }
}
