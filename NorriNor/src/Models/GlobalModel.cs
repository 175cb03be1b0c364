/*
 * Holds the software version string in one static property, null until a caller assigns it.
 */
namespace NorriNor.Models
{
    public class GlobalModel
    {
        public static string SoftWareVer
        {
            get;set;
        }

    }
}
