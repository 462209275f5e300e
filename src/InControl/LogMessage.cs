/*
 * Pairs a log text with a severity of Info, Warning or Error.
 */
namespace InControl
{
	public enum LogMessageType
	{
		Info,
		Warning,
		Error
	}

	public struct LogMessage
	{
		public string text;
		public LogMessageType type;
	}
}
