/*
 * Pairs a number with a WPF ImageSource and its integer height and width.
 */
using System.Windows.Media;

namespace RendaLia.Models
{
    public class FrameModel
    {
        public string Number { get; set; }

        public ImageSource Image { get; set; }
        
        public int Height { get; set; }

        public int Width { get; set; }
    }
}
