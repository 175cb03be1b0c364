namespace InkCanvasPaint.Models
{
    /// <summary>
    /// 橡皮菜单的一项（橡皮、清除笔记）
    /// </summary>
    public class RubberModel
    {
        public RubberModel(int index, string name, string image)
        {
            Index = index;
            Name = name;
            Image = image;
        }

        public int Index { get; set; }

        public string Name { get; set; }

        public string Image { get; set; }
    }
}
