namespace MouseWheelInput.Interfaces
{
  #region interface ILogger

  /// <summary>
  /// Interface for logging.
  /// </summary>
  public interface ILogger
  {
    string LogFile
    {
      get;
      set;
    }

    bool LogEnabled
    {
      get;
      set;
    }

    void DeleteLogfile();

    /// <summary>
    /// Writes log with <code>LogCategory.Debug</code>
    /// </summary>
    void WriteLog(string logEntry);
  
    /// <summary>
    /// The one-argument WriteLog uses LogCategory.Debug.
    /// </summary>
    void WriteLog(LogCategory entryType, string logEntry);
  }

  #endregion interface ILogger
}
