/*
 * Four named values for adding invitees, numbered from zero in declaration order.
 */
namespace NorriNor.Enums
{
    public enum AddInviteEnum
    {
        Orignal ,
        FromContact ,
        FromCallRecord ,
        NewAdd

    }
}
