using System;
using System.Reflection;

namespace Calsaria.Mts
{
	/// <summary>
	/// An exception together with the place where it was caught: module, class and method name.
	/// CTrace.TraceException writes it and CException shows it.
	/// </summary>
	public class ErrorEventArguments : EventArgs
	{
		public Exception objException;
		public string strModule;
		public string strClass;
		public string strFunction;
		public string stackTrace;

		public ErrorEventArguments(MethodBase objMethod, Exception objException)
		{
			this.objException = objException;
			stackTrace = objException != null ? objException.StackTrace : null;
			if (objMethod != null)
			{
				strModule = objMethod.Module.Name;
				strClass = objMethod.DeclaringType != null ? objMethod.DeclaringType.FullName : "";
				strFunction = objMethod.Name;
			}
		}
	}
}
