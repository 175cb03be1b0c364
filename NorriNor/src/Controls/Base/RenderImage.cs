using System.Windows;
using System.Windows.Controls;

namespace NorriNor.Controls.Base
{
    /// <summary>
    /// The image of a video tile. IsUsed tells whether the tile is showing a member's stream;
    /// IsUsedChangedBehavior runs its command when the tile is taken into use.
    /// </summary>
    public class RenderImage : Image
    {
        public static readonly DependencyProperty IsUsedProperty =
            DependencyProperty.Register("IsUsed", typeof(bool), typeof(RenderImage), new PropertyMetadata(false));

        public bool IsUsed
        {
            get { return (bool)GetValue(IsUsedProperty); }
            set { SetValue(IsUsedProperty, value); }
        }
    }
}
