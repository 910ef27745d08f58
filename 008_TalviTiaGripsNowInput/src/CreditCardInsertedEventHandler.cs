/*
 * Handler signature that receives the sender and the CreditCardInsertedEventArgs.
 */
namespace TalviTia.GripsNow.Input
{
    public delegate void CreditCardInsertedEventHandler(object sender, CreditCardInsertedEventArgs e);
}
