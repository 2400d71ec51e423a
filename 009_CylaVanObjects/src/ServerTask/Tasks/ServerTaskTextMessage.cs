namespace CylaVan.Objects.ServerTask.Tasks
{
	/// <summary>
	/// A text message the server is sending on behalf of a client.
	/// </summary>
	public class ServerTaskTextMessage : ServerTaskInfo
	{
		public override ServerTaskTypes TaskType => ServerTaskTypes.TextMessage;
	}
}
