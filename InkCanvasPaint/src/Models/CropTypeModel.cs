namespace InkCanvasPaint.Models
{
    /// <summary>
    /// 菜单区域的一项（选择、画笔、橡皮）：图片在未选中和选中时各一张
    /// </summary>
    public class CropTypeModel
    {
        public CropTypeModel(int index, string name, string normalImage, string selImage)
        {
            Index = index;
            Name = name;
            NormalImage = normalImage;
            SelImage = selImage;
        }

        public int Index { get; set; }

        public string Name { get; set; }

        public string NormalImage { get; set; }

        public string SelImage { get; set; }
    }
}
