/*
 * Implements the message service with a handler that ignores every message's content.
 */
using CallService.EventArgs;
using System.Windows;
using NorriNor.Controls;
using NorriNor.Helpers;

namespace NorriNor.EventCenter
{
    public class SelfInfoService : IMessageService
    {
        public void DealMessage(string content)
        {
        }
    }
}
