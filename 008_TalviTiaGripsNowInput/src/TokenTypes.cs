namespace TalviTia.GripsNow.Input
{
    /// <summary>
    /// Members take implicit values from zero in declaration order, so reordering or inserting
    /// changes stored numeric values.
    /// </summary>
    public enum TokenTypes
    {
        Creditcard,
        CyroNia,
        Passport,
        IsoCompliant,
        Debitcard,
        PhoneNumber,
        ContingencyId
    }
}
