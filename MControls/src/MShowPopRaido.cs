/*
 * Internal RadioButton subclass with an empty constructor, adding no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace MControls.Controls
{
    class MShowPopRaido : RadioButton
    {
        public MShowPopRaido()
        {
        }
    }
}
