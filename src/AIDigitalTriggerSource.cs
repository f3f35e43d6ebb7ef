/*
 * Lists sixteen digital lines, DIO_0 to DIO_15, as analog input trigger sources, valued 0 to 15.
 */
namespace VELROLIN
{
	public enum AIDigitalTriggerSource
	{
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
