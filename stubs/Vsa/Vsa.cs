// Stand-in for Microsoft.Vsa, the script engine interfaces of Microsoft's JScript .NET engine,
// which no registry serves for Mono. Only the members that the program's script host uses.
namespace Microsoft.Vsa
{
	using System;

	/// <summary>
	/// The host's side of an engine: it hands over global objects and hears of compile errors.
	/// </summary>
	public interface IVsaSite
	{
		void GetCompiledState(out byte[] pe, out byte[] debugInfo);
		/// <summary>
		/// Returns whether the engine shall go on reporting errors.
		/// </summary>
		bool OnCompilerError(IVsaError error);
		object GetGlobalInstance(string name);
		object GetEventSourceInstance(string itemName, string eventSourceName);
		void Notify(string notify, object info);
	}

	public interface IVsaEngine
	{
		string RootMoniker { get; set; }
		IVsaSite Site { get; set; }
		void InitNew();
		string RootNamespace { get; set; }
		bool GenerateDebugInfo { get; set; }
		bool IsRunning { get; }
		void Reset();
		IVsaItems Items { get; }
		bool Compile();
		void Run();
		void Close();
	}

	public interface IVsaItems
	{
		/// <summary>
		/// Throws a VsaException for a name that was never created.
		/// </summary>
		IVsaItem this[string name] { get; }
		/// <summary>
		/// Throws a VsaException with ErrorCode VsaException.ItemNameInUse for a name in use.
		/// </summary>
		IVsaItem CreateItem(string name, VsaItemType itemType, VsaItemFlag itemFlag);
	}

	/// <summary>
	/// An item of an engine; its type tells which of the interfaces below it stands for.
	/// </summary>
	public interface IVsaItem
	{
	}

	public interface IVsaCodeItem : IVsaItem
	{
		string SourceText { get; set; }
		void AddEventSource(string eventSourceName, string eventSourceType);
	}

	public interface IVsaReferenceItem : IVsaItem
	{
		string AssemblyName { get; set; }
	}

	public interface IVsaGlobalItem : IVsaItem
	{
		string TypeString { get; set; }
	}

	public interface IVsaError
	{
		string SourceMoniker { get; }
		int Line { get; }
		int StartColumn { get; }
		string LineText { get; }
		string Description { get; }
	}

	public enum VsaItemType
	{
		Reference,
		AppGlobal,
		Code
	}

	public enum VsaItemFlag
	{
		None
	}

	public class VsaException : Exception
	{
		public const int ItemNameInUse = unchecked((int)0x80133024);
		/// <summary>
		/// E_FAIL, for every other refusal of this stand-in.
		/// </summary>
		public const int Failed = unchecked((int)0x80004005);

		private int errorCode;

		public VsaException(int errorCode, string message) : base(message)
		{
			this.errorCode = errorCode;
		}

		public int ErrorCode
		{
			get { return errorCode; }
		}
	}
}
