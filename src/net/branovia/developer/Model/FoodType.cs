/*
 * Ten food kinds where FoodN has value N − 1, so Food10 is 9.
 */
namespace net.branovia.developer.Model
{
	public enum FoodType
	{
		Food1 = (0),
		Food2 = (1),
		Food3 = (2),
		Food4 = (3),
		Food5 = (4),
		Food6 = (5),
		Food7 = (6),
		Food8 = (7),
		Food9 = (8),
		Food10 = (9),
	}
}
