/*
 * Six help view kinds numbered 0 to 5.
 */
namespace net.branovia.developer.Model
{
	public enum HelpViewType
	{
		Room = ( 0 ),
		Shop = ( 1 ),
		Bank = ( 2 ),
		Tax = ( 3 ),
		Conference = ( 4 ),
		Office = ( 5 )
	}
}
