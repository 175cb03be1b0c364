/*
 * Terminates the whole process at once with exit code zero.
 */
using System;

namespace NorriNor.ViewModels.Services
{
    public class LoginInViewModelService
    {
        public static void Close()
        {
            Environment.Exit(0);
        }
    }
}
