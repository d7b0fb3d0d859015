/*
 * Hosts a VSA script engine and acts as its site. The constructor builds the engine, sets it up
 * and registers the host itself as the global ScriptingHost. Init then asks
 * RetrieveScriptingObject for more globals. Execute loads a script file into the Script code item,
 * adds the default references, compiles it and runs it. While compiling and running, the engine
 * calls back into GetGlobalInstance and OnCompilerError. The expected order is constructor, event
 * subscription, Init, Execute, then Dispose to close the engine.
 */
namespace VsaScriptionHost {
    using System.Diagnostics;
    using System.Xml;
    using System;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
	using Microsoft.Vsa;
	using VsaScripting;
    using Debug=System.Diagnostics.Debug;
	using Win32;

	public class VsaScriptingHost: IVsaSite, IDisposable {
	
		public delegate void RetrieveScriptingObjectHandler(int id, out object newObject, out string name);
		public event RetrieveScriptingObjectHandler RetrieveScriptingObject;

        /// <summary>
        /// Referenced before every compile; each name serves as both item name and assembly name.
        /// </summary>
        private static string[] DefaultAssemblyReferences = new string[] {"Mscorlib.dll", 
																			 "System.dll", 
																			 "System.Data.dll",
																			 "System.Drawing.dll",
																			 "System.Windows.Forms.dll",
																			 "System.Xml.dll",
																		     "Microsoft.Vsa.dll",
																			 "MouseWheelInput.Interfaces.dll"};

		private ScriptingEngine currentEngine;
        IVsaEngine vsaEngine = null;
        IVsaCodeItem vsaCodeItem = null;
		/// <summary>
		/// Maps global item names to instances. CreateGlobalObject fills it, and GetGlobalInstance
		/// reads it when the engine asks for an instance.
		/// </summary>
		System.Collections.Hashtable globalObjects = null;

		public IVsaEngine VsaEngine
		{
			get { return vsaEngine; }
			set { vsaEngine = value; }
		}

		public VsaScriptingHost(ScriptingEngine engine, 
			string rootMoniker, 
			string RootNamespace, 
			bool generateDebugInfo)
		{
			globalObjects = new System.Collections.Hashtable();
			if(engine == ScriptingEngine.JScript)
			{
				vsaEngine = new Microsoft.JScript.Vsa.VsaEngine();
			}
			else if(engine == ScriptingEngine.VBScript)
			{
				vsaEngine = new Microsoft.JScript.Vsa.VsaEngine();
			}

			if(vsaEngine != null)
			{
				currentEngine = engine;

				// Moniker and site are set before InitNew; the namespace and debug flag are set
				// after it.
				vsaEngine.RootMoniker = rootMoniker;
				vsaEngine.Site = this;
				vsaEngine.InitNew();
				vsaEngine.RootNamespace = RootNamespace;
				vsaEngine.GenerateDebugInfo = generateDebugInfo;

				CreateGlobalObject("ScriptingHost", this, false);
			}
		}

		/// <summary>
		/// Queries the handler with ids 0, 1, 2 … and registers each returned object under its
		/// name, stopping at the first null. With ids 0 and 1 answered, the call at id 2 ends the
		/// loop. A repeated name makes Hashtable.Add throw.
		/// </summary>
		public void Init()
		{
			// Override CreateGlobalObjects
			int i=0;
			if(RetrieveScriptingObject != null)
			{
				object o = null;
				string name = null;
				do
				{
					RetrieveScriptingObject(i, 
						out o,
						out name);

					++i;

					if(o != null)
					{
						CreateGlobalObject(name, o, false);
					}
				}while(o != null);
			}
		}

        public virtual bool Reset()
        {           
            if (vsaEngine != null)
            { 
                if (vsaEngine.IsRunning)
                {
                    vsaEngine.Reset();
                }
                // Returns whether the engine is still running after the reset, and false when no
                // engine exists.
                return vsaEngine.IsRunning;
            }

            return false;
        }
		
		public virtual bool Execute(string scriptFile)
		{
            try
			{
                string script = LoadScript(scriptFile);
                try
                {
                    // Reuses the Script item from an earlier run; when the lookup throws, the item
                    // is created instead.
                    vsaCodeItem = (IVsaCodeItem)vsaEngine.Items["Script"];
                }
                catch (Exception)
                {
                    vsaCodeItem = (IVsaCodeItem)vsaEngine.Items.CreateItem("Script", VsaItemType.Code, VsaItemFlag.None);
                }
                			
				vsaCodeItem.SourceText = script;

				// Runs on every Execute; references that CreateReference cannot add come back null
				// and are left out.
				CreateAssemblyReferences(DefaultAssemblyReferences);

                // Compile; its errors have been reported through OnCompilerError
                if (!vsaEngine.Compile())
                    return false;

                // Run
                vsaEngine.Run();

				return true;
		    }
			catch(Exception exc)
			{
				// Load and run failures end up here and return false. Compile errors are reported
				// one by one through OnCompilerError instead.
				MessageBox.Show("Runtime error:\n" + exc.ToString(),
					"ScriptingEngine", MessageBoxButtons.OK);

				return false;
			}
		}

        /// <summary>
        /// Supplies no precompiled state: both arrays are null.
        /// </summary>
        public void GetCompiledState(out Byte[] pe, out Byte[] debugInfo)
        {
            pe = null;
            debugInfo = null;
        }

        /// <summary>
        /// Plays a sound, shows the error in a modal dialog, disposes the dialog once it is closed,
        /// and returns true.
        /// </summary>
        public bool OnCompilerError(IVsaError error)
        {
            ScriptingErrorDialog dlg = new ScriptingErrorDialog();
			// SND_RESOURCE
			WinMM.PlaySound("Warning", IntPtr.Zero, 0x00040004);

			dlg.Error = error;
            dlg.ShowDialog();
            dlg.Dispose();
            return true;
        }

		/// <summary>
		/// Returns the instance CreateGlobalObject stored under this name; an unknown name yields
		/// null from the Hashtable.
		/// </summary>
		public object GetGlobalInstance(string name) 
		{ 
			try
			{
				return globalObjects[name];
			}
			catch(Exception)
			{
				MessageBox.Show("Object not found: " + name, "ScriptingEngine", MessageBoxButtons.OK);

				return null;
			}
		}

        public object GetEventSourceInstance(String itemName, String eventSourceName) 
        { 
            return null; 
        }

		public void Notify(string notify, object info) {}
		
		public void Dispose()
		{
			if(vsaEngine != null)
				vsaEngine.Close();
		}

		// Create a reference to a managed code assembly
		public virtual IVsaReferenceItem CreateReference(string itemName, string assemblyName) 
		{
			IVsaReferenceItem item = null;

			try 
			{ 
				item = (IVsaReferenceItem)vsaEngine.Items.CreateItem(itemName, VsaItemType.Reference, VsaItemFlag.None);
				item.AssemblyName = assemblyName;
			} 
			catch (VsaException e) 
			{				
				// Only this one error code is swallowed, leaving item null; every other
				// VsaException is rethrown.
				if ((int)e.ErrorCode != unchecked((int)0x80133024))
				{ 
					throw e;
				}
			}

            return item;
		}
 
		/// <summary>
		/// Creates reference items for all given assemblies
		/// </summary>
        public virtual IVsaReferenceItem[] CreateAssemblyReferences(params string[] assemblyNames) 
		{ 
			System.Collections.ArrayList refs = new System.Collections.ArrayList();
			foreach(string name in assemblyNames)
			{
				IVsaReferenceItem refItem = CreateReference(name, name);
				if(refItem != null)
					refs.Add(refItem);
			}

			return refs.ToArray(typeof(IVsaReferenceItem)) as IVsaReferenceItem[];
		}

		public virtual IVsaGlobalItem CreateGlobalObject(string itemName, object instance, bool isEventSource) 
		{
			IVsaGlobalItem item = (IVsaGlobalItem)vsaEngine.Items.CreateItem(
				itemName, VsaItemType.AppGlobal, VsaItemFlag.None);

			// The item's type is the instance's full runtime type name. Event sources are added to
			// the code item only for the VBScript choice.
			string typeName = instance.GetType().FullName;
			item.TypeString = typeName;
			
            if (currentEngine == ScriptingEngine.VBScript)
			{
				if (isEventSource) 
				{
					vsaCodeItem.AddEventSource(itemName, typeName);
				}
            }

			globalObjects.Add(itemName, instance);

            return item;
		}


        /// <summary>
        /// Reads the whole file; a missing or unreadable file throws, which Execute catches and
        /// reports.
        /// </summary>
        private static string LoadScript(string filename)
        {
            string script = null;

            using (System.IO.StreamReader sr = new System.IO.StreamReader(filename))
            {
                script = sr.ReadToEnd();
                sr.Close();
            }

            return script;
        }
	}

}
