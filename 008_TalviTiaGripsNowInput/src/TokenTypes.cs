/*
 * Token kinds carry implicit values counting up from zero in declaration order, so reordering
 * changes stored numbers.
 */
namespace TalviTia.GripsNow.Input
{
    public enum TokenTypes
    {
        CreditCard,
        CyroNia,
        Passport,
        IsoCompliant,
        Debitcard,
        PhoneNumber,
        ContingencyId,
        IDCard,
        Payment,
        GiftVoucher,
        MilesAndMore,
        MileageCard,
        Ticket,
        /// <summary>
        /// Unknown (13) and UNKNOWN (14) are separate values.
        /// </summary>
        Unknown,
        UNKNOWN
    }
}
