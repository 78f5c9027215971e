/*
 * Minimum intervals: EmbeddableService raises any shorter O1Remote check interval to 600000 ms.
 */
namespace PELRITRO.DynDNS
{
	public class Constants
	{

		public static readonly long o1remoteinterval = 600000;
		public static readonly long pinginterval = 60000;

		public Constants()
		{
		}
	}
}
