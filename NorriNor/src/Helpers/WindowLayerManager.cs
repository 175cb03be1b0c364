using System.Windows;

namespace NorriNor.Helpers
{
    /// <summary>
    /// Keeps the windows of a meeting in their layers.
    /// </summary>
    public static class WindowLayerManager
    {
        /// <summary>
        /// While a shared screen is being annotated (the whiteboard window lies over it), the
        /// meeting's tool window stays above the annotation layer.
        /// </summary>
        public static void AnnotateWindowLayer()
        {
            Window tool = WindowOprHelper.GetWindow("ConferenceToolView");
            if (tool == null) return;
            tool.Topmost = WindowOprHelper.IsExist("WhiteBoardView");
        }
    }
}
