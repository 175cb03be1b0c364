/*
 * Holds one region choice for the phone picker: a display name and its dialing code, both freely
 * settable.
 */
namespace MControls.Controls
{
    /// <summary>
    /// region bind source
    /// </summary>
    public class AreaSource
    {
        public string Name
        {
            get;
            set;
        }

        public string Code
        {
            get;
            set;
        }

        public AreaSource(string name, string code)
        {
            Name = name;
            Code = code;
        }

    }
}
