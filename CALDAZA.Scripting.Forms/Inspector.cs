using System;

namespace CALDAZA.Scripting.Forms
{
    /// <summary>
    /// Looks into the objects of an engine's scope with Python's inspect module. Each query is
    /// one expression run on the engine, so it leaves no variable in the scope.
    /// </summary>
    public class Inspector
    {
        private IScriptEngine _engine;

        public Inspector(IScriptEngine engine)
        {
            this._engine = engine;
        }

        /// <summary>
        /// Member names of the object that name evaluates to, filtered by a predicate of the
        /// inspect module ("isclass", ...), or all members when predicate is null.
        /// </summary>
        /// <returns>names, or null where the name does not evaluate</returns>
        public string[] GetMembers(string name, string predicate)
        {
            string filter = string.IsNullOrEmpty(predicate)
                          ? "True"
                          : "__import__('inspect')." + predicate + "(getattr(o, n, None))";
            string text = this.Evaluate(name, "(lambda o: '\\n'.join(n for n in dir(o) if " + filter + "))(" + name + ")");
            if (text == null)
            {
                return null;
            }
            return text.Length == 0 ? new string[0] : text.Split('\n');
        }

        public string[] GetBuiltInFunctions(string name)
        {
            return this.GetMembers(name, "isbuiltin");
        }

        public string[] GetFunctions(string name)
        {
            return this.GetMembers(name, "isfunction");
        }

        public string[] GetMethods(string name)
        {
            return this.GetMembers(name, "ismethod");
        }

        public string[] GetClasses(string name)
        {
            return this.GetMembers(name, "isclass");
        }

        public string[] GetModules(string name)
        {
            return this.GetMembers(name, "ismodule");
        }

        /// <summary>
        /// Signature text such as "(a, b=2)", or null.
        /// </summary>
        public string GetSignature(string name)
        {
            return this.Evaluate(name, "str(__import__('inspect').signature(" + name + "))");
        }

        /// <summary>
        /// Doc string, or null.
        /// </summary>
        public string GetDocument(string name)
        {
            string text = this.Evaluate(name, "__import__('inspect').getdoc(" + name + ") or ''");
            return string.IsNullOrEmpty(text) ? null : text;
        }

        /// <summary>
        /// Result text of the expression on the name, null on an error or an empty name.
        /// </summary>
        private string Evaluate(string name, string expression)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return null;
            }
            var result = this._engine.Execute(expression);
            return result == null || result.Exception != null ? null : result.Result;
        }
    }
}
