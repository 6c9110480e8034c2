namespace ALTARIX
{
	public class CONSTS
	{
		/// <summary>
		/// The platform number the server's paths carry (getgameinfo/1, getadsconfig/1).
		/// </summary>
		public enum PlatformId
		{
			iPhone			= 1,
			Android			= 2,
			WindowsPhone	= 3
		}
	}
}
