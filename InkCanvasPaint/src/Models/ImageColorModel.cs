namespace InkCanvasPaint.Models
{
    /// <summary>
    /// 颜色菜单的一项：Color 是画笔颜色的名称（如 "Red"）
    /// </summary>
    public class ImageColorModel
    {
        public ImageColorModel(int index, string name, string color)
        {
            Index = index;
            Name = name;
            Color = color;
        }

        public int Index { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }
    }
}
