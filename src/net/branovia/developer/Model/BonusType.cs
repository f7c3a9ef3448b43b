/*
 * Bonus kinds numbered 0 to 17 with None at 0; player stats come first, then PC hardware stats
 * starting with Motherboard at 10.
 */
namespace net.branovia.developer.Model
{
	public enum BonusType
	{
		None = ( 0 ),
		Int = ( 1 ),
		CodingSpeed = ( 2 ),
		Health = ( 3 ),
		MaxHealth = ( 4 ),
		Food = ( 5 ),
		MaxFood = ( 6 ),
		Energy = ( 7 ),
		MaxEnergy = ( 8 ),
		Popularity = ( 9 ),
		Motherboard = ( 10 ),
		CpuCore = ( 11 ),
		CpuFreq = ( 12 ),
		Ram = ( 13 ),
		Hdd = ( 14 ),
		VideoBlocks = ( 15 ),
		VideoRam = ( 16 ),
		Network = ( 17 )
	}
}
