/*
 * Declares an empty services class with no members.
 */
namespace NorriNor.ViewModels.Services
{
    public class CallRecordDetailsViewModelServices
    {
    }
}
