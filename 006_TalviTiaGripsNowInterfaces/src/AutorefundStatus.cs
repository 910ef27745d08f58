/*
 * Three-state enum whose zero default value is Undefined, ahead of InProgress and Finished.
 */
namespace TalviTia.GripsNow.Interfaces
{
    public enum AutorefundStatus { Undefined, InProgress, Finished };

}
