/*
 * Lets a parser produce an IdentityDocument through one call.
 */
namespace CyroNia.common.IdentityDocument {
	interface IIdentityDocumentParser {
		IdentityDocument CreateIdentityDocument();
	}
}
