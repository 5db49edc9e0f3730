using System;

namespace CALDAZA.Scripting
{
    /// <summary>
    /// Script engine that the editor and its windows run code on.
    /// </summary>
    public interface IScriptEngine : IDisposable
    {
        /// <summary>
        /// Output and errors written since the last read, or null.
        /// </summary>
        string StdOut { get; }

        /// <summary>
        /// Module search paths set by the last Reset.
        /// </summary>
        string[] SearchingPath { get; }

        /// <summary>
        /// Starts a fresh scope with the search paths.
        /// </summary>
        bool Reset(string[] searching_path = null);

        /// <summary>
        /// Runs the code in the engine's scope; an error comes back in the result.
        /// </summary>
        ExecutionResult Execute(string code);

        T GetVariable<T>(string name);

        bool RemoveVariable(string name);
    }
}
