/*
 * Scenes numbered 0 to 8, with the three rooms first and then the other locations.
 */
namespace net.branovia.developer.Model
{
	public enum SceneType
	{
		Room1 = ( 0 ),
		Room2 = ( 1 ),
		Room3 = ( 2 ),
		Bank = 3,
		Conference = 4,
		Office = 5,
		Shop = 6,
		Competition = 7,
		Headquarter = 8
	}
}
