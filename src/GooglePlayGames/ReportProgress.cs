namespace GooglePlayGames
{
    /// <summary>
    /// Takes an id and a progress value, and reports the outcome to a bool callback.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, System.Action<bool> callback);
}
