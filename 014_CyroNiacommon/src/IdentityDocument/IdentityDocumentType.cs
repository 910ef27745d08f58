namespace CyroNia.common.IdentityDocument {
	/// <summary>
	/// First character of a machine readable zone: passport, visa, identity card, other.
	/// </summary>
	public enum IdentityDocumentType {
		P,
		V,
		I,
		A
	}
}
