/*
 * Premium purchase kinds numbered from zero, including three sizes of bitcoin amounts.
 */
namespace Model
{
	public enum PremPurchaseType
	{
		Pc = (0),
		Keyboard = (1),
		Prem = (2),
		Vip = (3),
		BitcoinsSmall = (4),
		BitcoinsNorm = (5),
		BitcoinsBig = (6),
	}
}
