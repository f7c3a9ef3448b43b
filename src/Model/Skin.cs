/*
 * Three room skins numbered 0 to 2, the same values as the room entries of SceneType.
 */
namespace Model
{
	public enum Skin
	{
		Room1 = (0),
		Room2 = (1),
		Room3 = (2),
	}
}
