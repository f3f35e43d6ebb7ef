/*
 * Signal export destinations; NONE is -1, so DIO_0 is 0 through DIO_15 at 15.
 */
namespace VELROLIN
{
	public enum SignalExportDestination
	{
		NONE = -1,
		DIO_0,
		DIO_1,
		DIO_2,
		DIO_3,
		DIO_4,
		DIO_5,
		DIO_6,
		DIO_7,
		DIO_8,
		DIO_9,
		DIO_10,
		DIO_11,
		DIO_12,
		DIO_13,
		DIO_14,
		DIO_15
	}
}
