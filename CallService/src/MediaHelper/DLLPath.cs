/*
 * Holds the native library file name that the media DllImport declarations bind to.
 */
namespace CallService.MediaHelper
{
    class DLLPath
    {
        public const string SDK_PATH = "ixvovo_media.dll";
    }
}
