/*
 * Two output formats a logger can use: plain text or HTML.
 */
namespace Logging
{
	public enum LoggerFormat
	{
		Text,
		Html
	}
}
