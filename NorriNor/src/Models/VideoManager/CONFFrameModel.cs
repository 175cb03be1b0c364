namespace NorriNor.Models.VideoManager
{
    /// <summary>
    /// One picture slot of the conference layout and the member number drawn in it.
    /// </summary>
    public class CONFFrameModel
    {
        public string Number { get; set; }

        public FrameModel FrameModel { get; set; }
    }
}
