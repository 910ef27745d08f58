namespace CyroNia.common.bank
{
	/// <summary>
	/// Kind of a Swiss or Liechtenstein account given by clearing and account number.
	/// </summary>
	public enum BankAccountType
	{
		GiroAccount,
		Postsparkasse
	}
}
