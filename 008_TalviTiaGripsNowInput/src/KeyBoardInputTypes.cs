/*
 * Lists the keyboard entry kinds: cheque number, token and MSR.
 */
namespace TalviTia.GripsNow.Input {
    
    public enum KeyBoardInputTypes {
        ChequeNo,
        Token,
        MSR,
    }
}
