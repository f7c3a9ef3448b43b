/*
 * PC kinds with NONE at 0 and PC_1 to PC_4 at 1 to 4.
 */
namespace net.branovia.developer.Model
{
	public enum PcType
	{
		NONE = ( 0 ),
		PC_1 = ( 1 ),
		PC_2 = ( 2 ),
		PC_3 = ( 3 ),
		PC_4 = ( 4 )
	}
}
