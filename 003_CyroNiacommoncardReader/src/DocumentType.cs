/*
 * Document kinds that decide how CardReaderEventArgs parses track data.
 */
namespace CyroNia.common.cardReader
{
	public enum DocumentType
	{
		NoValidDocumentType = 0x00,
		MSR = 0x01,
		OCR = 0x02,
		BCR = 0x03
	}
}
