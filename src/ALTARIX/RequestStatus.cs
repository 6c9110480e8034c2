 
/*
 * Request states with values NONE -1, DONE 0, REQUESTING 1, ERROR 2.
 */
namespace ALTARIX
{
	public enum RequestStatus
	{
		NONE				= -1,
		DONE				= 0,
		REQUESTING			= 1,
		ERROR               = 2

	}
}
