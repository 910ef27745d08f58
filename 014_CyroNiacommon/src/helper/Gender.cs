namespace CyroNia.common.helper {
	/// <summary>
	/// Holder's sex from the OCR line; the values equal those of PassportData.Gender.
	/// </summary>
	public enum Gender {
		MALE = 0,
		FEMALE = 1
	}
}
