/*
 * Handlers of this type receive the sender and card-validation event arguments.
 */
namespace TalviTia.GripsNow.Input
{
    public delegate void ValidatedCardEventHandler(object sender, CardValidationEventArgs e);
}
