namespace NorriNor.Helpers;

/// <summary>
/// 读写进度回调
/// </summary>
public delegate void IOProgressHandler(object sender, ProgressEventArgs args);
