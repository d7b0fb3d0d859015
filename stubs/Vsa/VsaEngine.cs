// Stand-in for Microsoft.JScript.Vsa.VsaEngine, Microsoft's JScript .NET engine, which no
// registry serves for Mono. Jint parses and runs the scripts.
namespace Microsoft.JScript.Vsa
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using Jint.Parser;
	using Jint.Parser.Ast;
	using Microsoft.Vsa;

	public class VsaEngine : IVsaEngine, IVsaItems
	{
		private List<VsaItem> items = new List<VsaItem>();
		/// <summary>
		/// The parsed code items of the last Compile; null when it failed or none ran.
		/// </summary>
		private List<Program> programs = null;
		private bool running = false;

		public string RootMoniker { get; set; }
		public IVsaSite Site { get; set; }
		public string RootNamespace { get; set; }
		public bool GenerateDebugInfo { get; set; }

		public bool IsRunning
		{
			get { return running; }
		}

		public IVsaItems Items
		{
			get { return this; }
		}

		public void InitNew()
		{
			items.Clear();
			programs = null;
			running = false;
		}

		public IVsaItem this[string name]
		{
			get
			{
				VsaItem item = items.Find(i => i.Name == name);
				if (item == null)
					throw new VsaException(VsaException.Failed, "No item is named " + name);
				return item;
			}
		}

		public IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag)
		{
			if (items.Exists(i => i.Name == name))
				throw new VsaException(VsaException.ItemNameInUse, "The item name is in use: " + name);
			VsaItem item = new VsaItem(name, itemType);
			items.Add(item);
			return item;
		}

		/// <summary>
		/// Parses every code item and reports each syntax error to the site.
		/// </summary>
		public bool Compile()
		{
			List<Program> parsed = new List<Program>();
			bool failed = false;
			bool reporting = true;
			foreach (VsaItem item in items.FindAll(i => i.ItemType == VsaItemType.Code))
			{
				List<ParserException> errors = new List<ParserException>();
				try
				{
					ParserOptions options = new ParserOptions();
					options.Source = item.Name;
					options.Tolerant = true;
					Program program = new JavaScriptParser().Parse(item.SourceText ?? "", options);
					errors.AddRange(program.Errors);
					parsed.Add(program);
				}
				catch (ParserException e)
				{
					errors.Add(e);
				}
				foreach (ParserException e in errors)
				{
					failed = true;
					// The site's false answer ends the reports, not the parsing.
					reporting = reporting && Site.OnCompilerError(new VsaError(RootMoniker + "/" + item.Name, item.SourceText, e));
				}
			}
			programs = failed ? null : parsed;
			return !failed;
		}

		/// <summary>
		/// Runs the compiled code with each global item set to the site's object of that name.
		/// </summary>
		public void Run()
		{
			if (programs == null)
				throw new VsaException(VsaException.Failed, "The script has not been compiled without errors.");
			List<Assembly> assemblies = new List<Assembly>();
			foreach (VsaItem item in items.FindAll(i => i.ItemType == VsaItemType.Reference))
				assemblies.Add(Assembly.LoadWithPartialName(System.IO.Path.GetFileNameWithoutExtension(item.AssemblyName)));
			Jint.Engine engine = new Jint.Engine(options => options.AllowClr(assemblies.ToArray()));
			foreach (VsaItem item in items.FindAll(i => i.ItemType == VsaItemType.AppGlobal))
				engine.SetValue(item.Name, Site.GetGlobalInstance(item.Name));
			running = true;
			foreach (Program program in programs)
				engine.Execute(program);
		}

		public void Reset()
		{
			running = false;
		}

		/// <summary>
		/// Drops the items and the compiled code.
		/// </summary>
		public void Close()
		{
			InitNew();
		}

		private class VsaItem : IVsaCodeItem, IVsaReferenceItem, IVsaGlobalItem
		{
			public readonly string Name;
			public readonly VsaItemType ItemType;

			public VsaItem(string name, VsaItemType itemType)
			{
				Name = name;
				ItemType = itemType;
			}

			public string SourceText { get; set; }
			public string AssemblyName { get; set; }
			public string TypeString { get; set; }

			public void AddEventSource(string eventSourceName, string eventSourceType)
			{
				throw new VsaException(VsaException.Failed, "JScript items have no event sources.");
			}
		}

		private class VsaError : IVsaError
		{
			public VsaError(string sourceMoniker, string source, ParserException e)
			{
				SourceMoniker = sourceMoniker;
				Line = e.LineNumber;
				StartColumn = e.Column;
				string[] lines = (source ?? "").Split('\n');
				LineText = Line >= 1 && Line <= lines.Length ? lines[Line - 1].TrimEnd('\r') : "";
				Description = e.Description;
			}

			public string SourceMoniker { get; private set; }
			public int Line { get; private set; }
			public int StartColumn { get; private set; }
			public string LineText { get; private set; }
			public string Description { get; private set; }
		}
	}
}
