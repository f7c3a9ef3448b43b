/*
 * Six PC component kinds repeat in three tiers, so value = 6 × (tier − 1) + position; Cpu2 is 6 ×
 * 1 + 2 = 8.
 */
namespace Model
{
	public enum PcUpgradeType
	{
		None = (0),
		Motherboard1 = (1),
		Cpu1 = (2),
		Ram1 = (3),
		Hdd1 = (4),
		Video1 = (5),
		Net1 = (6),
		Motherboard2 = (7),
		Cpu2 = (8),
		Ram2 = (9),
		Hdd2 = (10),
		Video2 = (11),
		Net2 = (12),
		Motherboard3 = (13),
		Cpu3 = (14),
		Ram3 = (15),
		Hdd3 = (16),
		Video3 = (17),
		Net3 = (18),
	}
}
