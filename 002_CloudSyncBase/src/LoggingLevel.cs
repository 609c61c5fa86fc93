namespace CloudSyncBase
{
    /// <summary>
    /// The levels Logger writes at. Logger handles six levels; every other name the callers use
    /// is an alias that shares the value of the level it means, so its entries are written too.
    /// </summary>
    public enum LoggingLevel
    {
        Debug, DetailedDebug, Info, Warning, Error, Fatal,
        DEBUG = Debug, MINOR_MESSAGE = Debug,
        Detailed = DetailedDebug, Verbose = DetailedDebug, verbose = DetailedDebug, Trace = DetailedDebug, TRACE = DetailedDebug, DataLog = DetailedDebug,
        INFO = Info, Information = Info, Informational = Info, Initialize = Info, Normal = Info, Standard = Info, Top = Info,
        WARNING = Warning, WARN = Warning,
        ERROR = Error, error = Error, ERROR_MESSAGE = Error, Exception = Error,
        FATAL = Fatal, Critical = Fatal, CriticalError = Fatal
    }
}
