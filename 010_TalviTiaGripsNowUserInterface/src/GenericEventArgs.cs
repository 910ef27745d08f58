/*
 * Untyped event payload: a caller puts any object in Argument and a handler hands its result back
 * through ReturnValue, so both sides must agree on the runtime types and cast.
 */
namespace TalviTia.GripsNow.UserInterface
{
    public class GenericEventArgs
    {
        #region Vars

        private  object _argument;
        private  object _returnValue;

        #endregion

        public GenericEventArgs()
        {
            
        }

        public GenericEventArgs(object argument)
        {
            this._argument = argument;
        }

        #region Properties

        public object Argument
        {
            get { return _argument; }
            set { _argument = value; }
        }

        public object ReturnValue
        {
            get { return _returnValue; }
            set { _returnValue = value; }
        }

        #endregion

    }
}
