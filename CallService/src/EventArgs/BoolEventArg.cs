/*
 * Carries one boolean; UserInfoEvent publishes it on topics such as SpeedToNormal.
 */
namespace CallService.EventArgs
{
    public class BoolEventArg : System.EventArgs
    {
        public bool Boolean { get; set; }
    }
}
