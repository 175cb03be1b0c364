/*
 * Holds a member Number paired with a boolean named States.
 */
namespace XmppService.Model
{
    class SendIdentityChangeModel
    {
        public string Number { get; set; }
        public bool States { get; set; }
    }
}
