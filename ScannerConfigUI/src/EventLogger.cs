/*
 * Takes diagnostic messages and keeps none of them.
 */
namespace ScannerConfigUI
{
	public class EventLogger
	{
		public static void log(string str)
		{
			// The clone is discarded; a null message throws NullReferenceException here.
			str.Clone();
		}
	}
}
