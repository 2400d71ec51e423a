using System;
using CylaVan.Objects.ServerConfig;

namespace CylaVan.ClientAPI
{
	/// <summary>
	/// Names the server parameter whose value changed (push SERVER_PARAM_CHANGED_COMMAND).
	/// </summary>
	public class ServerParamChangedEventArgs : EventArgs
	{
		public ServerParamChangedEventArgs(ServerParamTypes paramType)
		{
			ParamType = paramType;
		}

		public ServerParamTypes ParamType { get; }
	}
}
