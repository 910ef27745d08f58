/*
 * Handler signature that receives the sender and the KeyBoardTriggerEventArgs when a keyboard
 * entry is triggered.
 */
namespace TalviTia.GripsNow.Input {
    
    public delegate void KeyBoartEntryTriggeredEventHandler(object sender, KeyBoardTriggerEventArgs e);
}
