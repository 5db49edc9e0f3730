/*
 * Hosts an IronPython engine behind IScriptEngine. The engine is created once and kept, while
 * Reset disposes and then rebuilds the scope, the search paths and the output capture. Script
 * output and error output both go into one memory stream, which the StdOut getter drains. Each
 * initialization walks the entry assembly's references recursively and adds the matching ones
 * through a generated clr.AddReference script. While disposed, the variable and execute calls
 * return defaults instead of touching the scope.
 */
using IronPython.Hosting;
using IronPython.Runtime;
using Microsoft.Scripting.Hosting;
using CALDAZA.Scripting;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CALDAZA.PythonIron
{
	public class PyEngine : IScriptEngine, IDisposable
	{
		private ScriptEngine _engine;
		private ScriptScope _scope;
		private System.IO.MemoryStream _stdout_memory;
		private System.IO.StreamReader _stdout;
		private ConcurrentDictionary<string, string> _referencedAssemblies;
		private string[] _libraryPaths;

		public PyEngine(string name, string engine_home = null, params string[] searching_path)
			: base()
		{
			// IsDisposed starts true, so the Dispose inside Reset returns at once and Initialize
			// passes its guard to build the first scope.
			this.IsDisposed = true;
			this.EngineHome = engine_home;
			this._referencedAssemblies = new ConcurrentDictionary<string, string>();

			if (string.IsNullOrEmpty(name))
			{
				// With no name given, the tick count as text becomes the name, so two engines made
				// in the same tick can share a name.
				this.Name = System.Environment.TickCount.ToString();
			}
			else
			{
				this.Name = name;
			}

			this.Reset(searching_path);
		}

		~PyEngine()
		{
			// Once Dispose has run, it suppresses finalization, so this only runs for engines
			// never disposed.
			this.Dispose();
		}

		public string StdOut
		{
			get
			{
				// Reads everything written since the last read and then empties the stream, so
				// each read returns only new output. Any failure, such as reading after Dispose
				// has closed the stream, yields null.
				try
				{
					// Move the cursor to the beginning of the stream
					this._stdout_memory.Seek(0, System.IO.SeekOrigin.Begin);

					// Start processing standard out stream
					var stdout_content = _stdout.ReadToEnd();

					// Clear the MemoryStream
					_stdout_memory.SetLength(0);

					if (!string.IsNullOrEmpty(stdout_content))
					{
						var stdout_builder = new StringBuilder();
						stdout_builder.Append(stdout_content);
						// Output not ending in '\n' gets "\r\n" appended, e.g. "hi" becomes
						// "hi\r\n".
						if (stdout_content[stdout_content.Length - 1] != '\n')
						{
							stdout_builder.Append("\r\n");
						}
						return stdout_builder.ToString();
					}
				}
				catch (System.Exception)
				{
				}

				return null;
			}
		}

		public string Name { get; private set; }

		public string EngineHome { get; private set; }

		public string[] SearchingPath { get; private set; }

		public bool IsDisposed { get; private set; }

		/// <summary>
		/// Initialize always rebuilds here because Dispose has just set IsDisposed. With null, the
		/// engine's search paths stay as they were, but SearchingPath becomes null.
		/// </summary>
		public bool Reset(string[] searching_path = null)
		{
			this.Dispose();

			return this.Initialize(searching_path);
		}

		public ExecutionResult ExecuteFile(string filename)
		{
			return this.ExecuteFile(filename, System.Text.Encoding.Default);
		}

		public ExecutionResult ExecuteFile(string filename, System.Text.Encoding encoding)
		{
			// Errors from reading the file propagate. Only errors during execution are captured in
			// the result.
			string code = System.IO.File.ReadAllText(filename, encoding);
			return this.Execute(code);
		}

		/// <summary>
		/// 執行指令
		/// </summary>
		/// <param name="code">指令內容</param>
		/// <returns>執行結果</returns>
		public ExecutionResult Execute(string code)
		{
			// Returns null, not an ExecutionResult, when disposed.
			if (this.IsDisposed) return null;

			ExecutionResult result;

			try
			{
				// Runs in the shared scope, so variables persist between calls until Reset creates
				// a new scope.
				var execution_result = this._engine.Execute(code, this._scope);
				result = new ExecutionResult() { Result = Convert.ToString(execution_result) };
			}
			catch (Exception excep)
			{
				// On failure, Result stays unset and the exception is carried in the result.
				result = new ExecutionResult()
				{
					Exception = excep
				};
			}

			return result;
		}

		/// <summary>
		/// 取得存在變數中的某的模組
		/// </summary>
		/// <typeparam name="T">模組的型別</typeparam>
		/// <param name="name">變數名稱</param>
		/// <returns>模組名稱</returns>
		public T GetVariable<T>(string name)
		{
			if (this.IsDisposed) return default(T);
			return this._scope.GetVariable<T>(name);
		}

		/// <summary>
		/// 嘗試取得存在變數中的某的模組
		/// </summary>
		/// <typeparam name="T">模組的型別</typeparam>
		/// <param name="name">變數名稱</param>
		/// <param name="obj">模組</param>
		/// <returns>結果</returns>
		public bool TryGetVariable<T>(string name, out T obj)
		{
			// Assigned first so the out value is defined on the disposed path.
			obj = default(T);

			if (this.IsDisposed) return false;

			return this._scope.TryGetVariable(name, out obj);
		}

		/// <summary>
		/// 把某的模組設定在某名稱的變數中
		/// </summary>
		/// <param name="name">變數名稱</param>
		/// <param name="obj">模組</param>
		public void SetVariable(string name, object obj)
		{
			if (IsDisposed) return;
			this._scope.SetVariable(name, obj);
		}

		/// <summary>
		/// 檢查某名稱的變數是否存在
		/// </summary>
		/// <param name="name">變數名稱</param>
		/// <returns>結果</returns>
		public bool ContainsVariable(string name)
		{
			if (IsDisposed) return false;
			return this._scope.ContainsVariable(name);
		}

		/// <summary>
		/// 移除某名稱的變數是否存在
		/// </summary>
		/// <param name="name">變數名稱</param>
		/// <returns>結果</returns>
		public bool RemoveVariable(string name)
		{
			if (IsDisposed) return false;
			return this._scope.RemoveVariable(name);
		}

		public object Import(string name, string asname = null)
		{
			if (IsDisposed) return null;
			// The module is imported into the runtime and, when asname is given, also bound under
			// that name in this engine's scope.
			var module = IronPython.Hosting.Python.ImportModule(_engine.Runtime, name);
			if (!string.IsNullOrEmpty(asname)) this._scope.SetVariable(asname, module);
			return module;
		}

		/// <summary>
		/// 釋放資料
		/// </summary>
		public void Dispose()
		{
			// Repeat calls return here. The engine itself is kept for Initialize to reuse.
			if (this.IsDisposed) return;

			this._stdout_memory?.Close();
			this._stdout?.Close();

			this.IsDisposed = true;
			GC.SuppressFinalize(this);
		}

		#region Internal Methods
		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="searching_path">搜索路徑</param>
		/// <returns>結果</returns>
		private bool Initialize(string[] searching_path = null)
		{
			// Only a disposed engine is initialized; otherwise this reports success without doing
			// anything.
			if (!this.IsDisposed) return true;
			this.IsDisposed = false;

			if (this._engine == null)
			{
				this._engine = Python.CreateEngine();
				// The engine's own search paths hold the Python library (lib/ beside IronPython),
				// which the editor's inspect and importlib calls need after any Reset.
				this._libraryPaths = this._engine.GetSearchPaths().ToArray();
			}
			// A new scope drops every variable set earlier.
			this._scope = this._engine.CreateScope();
			this.SearchingPath = searching_path;

			if (searching_path != null)
			{
				// Caller paths come before the library paths. Because _libraryPaths was captured
				// from the fresh engine, earlier caller paths do not pile up across resets.
				this._engine.SetSearchPaths(searching_path.Concat(this._libraryPaths).ToArray());
			}

			this._stdout_memory?.Close();
			this._stdout?.Close();
			this._stdout_memory = new System.IO.MemoryStream();
			// The reader wraps the same memory stream that the runtime writes to, which is what
			// lets StdOut see script output.
			this._stdout = new System.IO.StreamReader(this._stdout_memory);
			this._engine.Runtime.IO.SetOutput(this._stdout_memory, Encoding.UTF8);
			this._engine.Runtime.IO.SetErrorOutput(this._stdout_memory, Encoding.UTF8);

			var builder = new StringBuilder();
			builder.AppendLine("import clr");
			var libs = GetReferencedAssemblies(Assembly.GetEntryAssembly());
			foreach (var lib in libs)
			{
				builder.AppendLine($"clr.AddReference('{lib}')");
			}
			// Any failure in the generated script is caught inside Execute, and its result is
			// discarded here.
			this.Execute(builder.ToString());

			return true;
		}

		private string ConvertPythonPath(string[] searching_path)
		{
			// Joins the paths with ';', e.g. ["a","b"] gives "a;b". Null or empty input gives
			// null.
			if (searching_path == null || searching_path.Length == 0) return null;

			var builder = new StringBuilder();
			for (int i = 0; i < searching_path.Length; ++i)
			{
				if (i > 0) builder.Append(";");
				builder.Append(searching_path[i]);
			}
			return builder.ToString();
		}

		private string[] GetReferencedAssemblies(Assembly assembly)
		{
			// Cleared so each initialization collects a fresh set.
			this._referencedAssemblies.Clear();
			return SearchReferencedAssemblies(assembly);
		}

		private string[] SearchReferencedAssemblies(Assembly assembly)
		{
			var assemblyNames = assembly.GetReferencedAssemblies();
			foreach (var assemblyName in assemblyNames)
			{
				// Matches by substring, so "System.Drawing.Common" also matches "System.Drawing".
				if (assemblyName.Name?.Contains("CALDAZA.") == true ||
					assemblyName.Name?.Contains("Halcon") == true ||
					assemblyName.Name?.Contains("WindowsBase") == true ||
					assemblyName.Name?.Contains("System.Drawing") == true)
				{
					if (!this._referencedAssemblies.ContainsKey(assemblyName.Name))
					{
						try
						{
							var loadedLib = Assembly.Load(assemblyName);
							if (loadedLib != null)
							{
								// Recorded before recursing, so a cycle A→B→A stops at the
								// ContainsKey check.
								this._referencedAssemblies[assemblyName.Name] = assemblyName.Name;
								// The recursive call returns every key collected so far, so this
								// loop rewrites keys already present.
								var referenced = SearchReferencedAssemblies(loadedLib);
								foreach (var s in referenced)
								{
									this._referencedAssemblies[s] = s;
								}
							}
						}
						catch (Exception)
						{
						}
					}
				}
			}
			return this._referencedAssemblies.Keys.ToArray();
		}
		#endregion
	}
}
