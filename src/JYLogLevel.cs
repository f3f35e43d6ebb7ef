/*
 * Log severities ordered from DEBUG at 0 to FATAL at 4, so numeric comparison ranks severity.
 */
namespace VELROLIN
{
	public enum JYLogLevel
	{
		DEBUG,
		INFO,
		WARN,
		ERROR,
		FATAL
	}
}
