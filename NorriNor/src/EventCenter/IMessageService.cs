/*
 * Contract for handling one incoming message passed as a string.
 */
namespace NorriNor.EventCenter
{
    public interface IMessageService
    {
        void DealMessage(string content);

    }
}
