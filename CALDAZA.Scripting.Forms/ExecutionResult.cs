using System;

namespace CALDAZA.Scripting
{
    /// <summary>
    /// Result of a script run: the result text, or the exception the script raised.
    /// </summary>
    public class ExecutionResult
    {
        public string Result { get; set; }

        public Exception Exception { get; set; }
    }
}
