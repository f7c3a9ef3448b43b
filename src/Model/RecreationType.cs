/*
 * Fifteen recreation kinds, numbered consecutively from Tablets at 0 to Sanatorium at 14.
 */
namespace Model
{
	public enum RecreationType
	{
		Tablets = (0),
		Sleep = (1),
		Fitotea = (2),
		Pills = (3),
		Game = (4),
		Sport = (5),
		Injection = (6),
		Cinema = (7),
		Football = (8),
		Ambulance = (9),
		Trip = (10),
		Massage = (11),
		Hospital = (12),
		Sea = (13),
		Sanatorium = (14),
	}
}
