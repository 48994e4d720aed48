/*
 * Keeps the single player instance where other nodes look it up.
 */
namespace Game
{
	public static class InstanceManager
	{
		public static PlayerController Player { get; set; }
	}
}
