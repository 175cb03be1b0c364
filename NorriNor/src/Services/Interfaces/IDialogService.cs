/*
 * Contract for asking the user to confirm: a general awaitable prompt with caller-supplied texts,
 * and a separate exit prompt.
 */
using System.Threading.Tasks;
using NorriNor.Models;

namespace NorriNor.Services.Interfaces
{
    public interface IDialogService
    {
        Task<bool?> ShowConfirmationAsync(string title, string message, string confirmText, string cancelText, string ownerWindow = "");

        ExitAction ShowExitConfirmationAsync();
    }
}
