namespace CyroNia.common.card
{
	/// <summary>
	/// Support for checking card numbers and classifying cards.
	/// </summary>
	class NamespaceDoc
	{
	}
}
