namespace math.Scripts.Pages.Settings
{
	public enum EnumCountingRange
	{
		From1To5,
		From5To10,
		From1To10
	}

	public enum EnumAdditionRange
	{
		From0To5,
		From0To10
	}

	public enum EnumSubtractionRange
	{
		From0To5,
		From0To10,
		From0To20
	}

	public enum EnumAdvancedExerciseRange
	{
		From0To5,
		From0To10,
		From0To15,
		From0To20,
		From0To50,
		From0To100
	}

	public enum EnumFindMatchSize
	{
		Size3X2,
		Size4X2,
		Size4X3,
		Size4X4,
		Size5X4
	}

	public enum EnumCompareRange
	{
		From1To10,
		From1To20,
		From1To50,
		From1To99
	}

	/// <summary>
	/// How many balloons the max/min game shows; each value's index is its button's index.
	/// </summary>
	public enum EnumCountBalloons
	{
		Balloons2,
		Balloons3,
		Balloons4
	}
}
