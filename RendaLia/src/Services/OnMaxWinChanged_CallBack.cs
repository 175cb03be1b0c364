/*
 * The max-window handler has an empty body and ignores number.
 */
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnMaxWinChanged_CallBack
    {
        public static Struct.OnMaxWinChanged MaxWinChanged = (number) =>
        {

        };

    }
}
