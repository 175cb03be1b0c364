/*
 * The in/out sound handler has an empty body and ignores sound.
 */
using RendaLia.Enums;

namespace RendaLia.Services
{
    class OnInOutSoundChanged_CallBack
    {
        public static Struct.OnInOutSoundChanged InOutSoundChanged = (sound) =>
        {

        };

    }
}
