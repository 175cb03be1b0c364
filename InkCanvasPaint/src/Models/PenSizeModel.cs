namespace InkCanvasPaint.Models
{
    /// <summary>
    /// 画笔或橡皮大小菜单的一项
    /// </summary>
    public class PenSizeModel
    {
        public PenSizeModel(int index, double size)
        {
            Index = index;
            Size = size;
        }

        public int Index { get; set; }

        public double Size { get; set; }
    }
}
