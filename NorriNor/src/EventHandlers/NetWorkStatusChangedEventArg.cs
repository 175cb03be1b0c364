namespace NorriNor.EventHandlers
{
    public class NetWorkStatusChangedEventArg : System.EventArgs
    {
        /// <summary>
        /// 网络是否连通
        /// </summary>
        public bool IsContect { get; set; }
    }
}
