namespace CyroNia.common.IdentityDocument {
	/// <summary>
	/// this namespace is used to read identity documents' ocr tracks
	/// </summary>
	class NamespaceDoc {
	}
}
