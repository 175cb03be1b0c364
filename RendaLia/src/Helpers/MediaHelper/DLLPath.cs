/*
 * Holds the media library's file name as one shared public constant.
 */
namespace RendaLia.Helpers.MediaHelper
{
    internal class DLLPath
    {
        public const string SDK_PATH = "ixvovo_media.dll";
    }
}
