/*
 * Checks the engine wrapper around a Python runtime: running code and files, collected output,
 * variables, resets and disposal, imports, and the inspect and importlib modules. Each test gets
 * its own engine named "test" and a fresh temporary folder, and Dispose disposes the engine and
 * deletes the folder. Execute returns a result whose Result holds the value as text and whose
 * Exception holds any failure, so a failing line gives back a result instead of throwing.
 */
using CALDAZA.PythonIron;
using System;
using System.IO;
using Xunit;

namespace CALDAZA.Tests
{
    public class PyEngineTests : IDisposable
    {
        /// <summary>
        /// The Python library replacements beside the tests; the engine's own default is beside
        /// the test runner.
        /// </summary>
        internal static readonly string LibFolder = Path.Combine(Path.GetDirectoryName(typeof(PyEngineTests).Assembly.Location), "lib");

        /// <summary>
        /// Unique per test instance, so files such as helper.py from one test do not reach another.
        /// </summary>
        readonly string _folder = Path.Combine(Path.GetTempPath(), "py" + Guid.NewGuid().ToString("N"));
        readonly PyEngine _engine = new PyEngine("test");

        public PyEngineTests()
        {
            Directory.CreateDirectory(this._folder);
        }

        public void Dispose()
        {
            this._engine.Dispose();
            Directory.Delete(this._folder, true);
        }

        [Fact]
        public void ExecuteAndExecuteFileGiveResultTextOrTheException()
        {
            Assert.Equal("3", this._engine.Execute("1 + 2").Result);

            var failed = this._engine.Execute("1 / 0");
            // Python's division by zero arrives as the .NET DivideByZeroException inside the
            // result, not thrown.
            Assert.IsType<DivideByZeroException>(failed.Exception);

            string file = Path.Combine(this._folder, "script.py");
            File.WriteAllText(file, "value = 6 * 7\n");
            Assert.Null(this._engine.ExecuteFile(file).Exception);
            // ExecuteFile runs in the same scope, so the file's variable can be read afterwards.
            Assert.Equal(42, this._engine.GetVariable<int>("value"));
        }

        [Fact]
        public void StdOutGivesOutputAndErrorsSinceTheLastReadThenEmpties()
        {
            this._engine.Execute("import sys\nprint('hello')\nprint('oops', file=sys.stderr)");
            // stdout and stderr are collected into one text, in the order they were written.
            Assert.Equal("hello\noops\n", this._engine.StdOut);
            // Reading StdOut empties it, so a second read with nothing new gives null.
            Assert.Null(this._engine.StdOut);

            // Output without a line end gets one.
            this._engine.Execute("sys.stdout.write('part')\nsys.stdout.flush()");
            // Text without a line end gets "\r\n" added, while the earlier print output kept its
            // own "\n" ends.
            Assert.Equal("part\r\n", this._engine.StdOut);
        }

        [Fact]
        public void VariablesAreSetReadAndRemoved()
        {
            this._engine.SetVariable("x", 5);
            Assert.True(this._engine.ContainsVariable("x"));
            Assert.Equal("10", this._engine.Execute("x * 2").Result);

            int value;
            Assert.True(this._engine.TryGetVariable("x", out value));
            Assert.Equal(5, value);

            Assert.True(this._engine.RemoveVariable("x"));
            Assert.False(this._engine.ContainsVariable("x"));
            Assert.False(this._engine.TryGetVariable("x", out value));
        }

        [Fact]
        public void ResetGivesAFreshScopeAndSearchPathsAndDisposeEndsTheEngine()
        {
            File.WriteAllText(Path.Combine(this._folder, "helper.py"), "NAME = 'helper'\n");
            this._engine.SetVariable("x", 1);

            // Reset with paths clears every variable and makes these the only search paths.
            Assert.True(this._engine.Reset(new[] { this._folder }));
            Assert.False(this._engine.ContainsVariable("x"));
            Assert.Equal(new[] { this._folder }, this._engine.SearchingPath);
            Assert.Equal("helper", this._engine.Execute("import helper\nhelper.NAME").Result);

            this._engine.Dispose();
            Assert.True(this._engine.IsDisposed);
            // After Dispose the calls do not throw: Execute and Import give null, GetVariable
            // gives the type's default and ContainsVariable gives false.
            Assert.Null(this._engine.Execute("1"));
            Assert.Null(this._engine.Import("math"));
            Assert.Equal(0, this._engine.GetVariable<int>("x"));
            Assert.False(this._engine.ContainsVariable("x"));

            // Reset brings a disposed engine back.
            Assert.True(this._engine.Reset());
            Assert.Equal("2", this._engine.Execute("1 + 1").Result);
        }

        [Fact]
        public void ImportBindsTheModuleUnderAsnameOnly()
        {
            Assert.NotNull(this._engine.Import("math"));
            // Import without a second name hands back the module but binds no name in the scope.
            Assert.False(this._engine.ContainsVariable("math"));

            this._engine.Import("math", "m");
            Assert.Equal("2", this._engine.Execute("m.sqrt(4)").Result);
        }

        [Fact]
        public void InspectAndImportlibWorkOnAModuleFile()
        {
            string file = Path.Combine(this._folder, "shapes.py");
            File.WriteAllText(file, "import sys\n\nclass Box(object):\n    def area(self, w, h=2):\n        return w * h\n\n@staticmethod\ndef scale(k, *args, **kw):\n    \"\"\"Scales.\n\n    Returns k.\"\"\"\n    return k\n\nVALUE = 1\n");
            // The temporary folder comes first so that shapes is found, and LibFolder supplies the
            // inspect and importlib modules used here.
            this._engine.Reset(new[] { this._folder, LibFolder });
            Assert.Null(this._engine.Execute("import inspect, importlib, shapes").Exception);

            Assert.Equal(file, this._engine.Execute("inspect.getsourcefile(shapes.Box().area)").Result);
            Assert.Equal(file, this._engine.Execute("inspect.getsourcefile(shapes.Box)").Result);
            // The class source stops at its last indented line, before the blank line and the
            // decorated function.
            Assert.Equal("class Box(object):\n    def area(self, w, h=2):\n        return w * h\n", this._engine.Execute("inspect.getsource(shapes.Box)").Result);
            Assert.Equal("    def area(self, w, h=2):\n        return w * h\n", this._engine.Execute("inspect.getsource(shapes.Box.area)").Result);
            // A bound method drops self from its signature.
            Assert.Equal("(w, h=2)", this._engine.Execute("str(inspect.signature(shapes.Box().area))").Result);
            // The function is wrapped in staticmethod, so __func__ reaches it; getdoc strips the
            // docstring's indentation.
            Assert.Equal("Scales.\n\nReturns k.", this._engine.Execute("inspect.getdoc(shapes.scale.__func__)").Result);
            Assert.Equal("(k, *args, **kw)", this._engine.Execute("str(inspect.signature(shapes.scale.__func__))").Result);
            Assert.Equal("True True True False", this._engine.Execute("' '.join(str(x) for x in (inspect.ismodule(shapes), inspect.isclass(shapes.Box), inspect.isbuiltin(len), inspect.isfunction(len)))").Result);
            // len has no source file, so the call fails with an exception in the result.
            Assert.NotNull(this._engine.Execute("inspect.getsourcefile(len)").Exception);

            File.WriteAllText(file, "VALUE = 2\n");
            // reload runs the changed file again, so VALUE goes from 1 to 2 on the module already
            // imported.
            Assert.Null(this._engine.Execute("importlib.reload(shapes)").Exception);
            Assert.Equal("2", this._engine.Execute("shapes.VALUE").Result);
        }
    }
}
