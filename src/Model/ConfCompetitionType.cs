namespace Model
{
	/// <summary>
	/// Kinds of events in the conference scene: two click competitions and two conferences.
	/// Conference stands for any conference, where code does not tell listening from talking.
	/// </summary>
	public enum ConfCompetitionType
	{
		Conference = (0),
		ListenConf = (1),
		TalkConf = (2),
		MedalCompetition = (3),
		CupCompetition = (4),
	}
}
