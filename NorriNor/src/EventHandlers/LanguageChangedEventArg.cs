namespace NorriNor.EventHandlers
{
    /// <summary>
    /// Published (with no argument) after the language dictionary was swapped, so screens reload
    /// their texts.
    /// </summary>
    public class LanguageChangedEventArg : System.EventArgs
    {
    }
}
