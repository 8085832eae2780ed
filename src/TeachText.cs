/// <summary>
/// Values run from 0 (TEACH_Min) to 8 (TEACH_Max); TEACH_2 is 1.
/// </summary>
public enum TeachText
{
	TEACH_Min,
	TEACH_2,
	TEACH_3,
	TEACH_4,
	TEACH_5,
	TEACH_6,
	TEACH_7,
	TEACH_8,
	TEACH_Max,
}
