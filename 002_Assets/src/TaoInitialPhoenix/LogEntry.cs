/*
 * Holds one log message as plain text, with no behaviour.
 */
using UnityEngine;

namespace TaoInitialPhoenix
{
	public sealed class LogEntry
	{
		public string text;
	}

}
