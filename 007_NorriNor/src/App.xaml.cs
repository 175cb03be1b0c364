using System.Windows;

namespace NorriNor
{
    public partial class App : Application
    {
    }
}
