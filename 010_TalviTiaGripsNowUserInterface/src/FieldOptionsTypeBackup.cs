/*
 * Snapshots field display options and writes them back later. The constructor copies eleven
 * values, including those under DataValidation, from a given options object into a private
 * instance, and Restore copies the same values onto a target object. Copy moves the same set
 * between any two objects without touching the snapshot. Members outside this set are neither
 * saved nor restored.
 */
using TalviTia.GripsNow.UserInterface.DisplayOptions;

namespace TalviTia.GripsNow.UserInterface
{
    /// <summary>
    /// Used to backup the original DisplayOptions, so that we can restore when we need to.
    /// </summary>
    public class FieldOptionsTypeBackup
    {
        /// <summary>
        /// Holds the snapshot. Its DataValidation is filled member by member, so a freshly created
        /// FieldOptionsType must already provide one.
        /// </summary>
        private readonly FieldOptionsType _backup = new FieldOptionsType();
        /// <summary>
        /// Returns the held instance itself, not a copy, so edits made through it change what
        /// Restore later writes back.
        /// </summary>
        public FieldOptionsType Backup { 
            get {
                return _backup;
            }
        }

        public FieldOptionsTypeBackup(FieldOptionsType field)
        {
            // Each value is copied together with its Specified flag, so a value that was unset
            // when saved is still marked unset after a restore.
            _backup.Field = field.Field;
            _backup.Index = field.Index;
            _backup.IndexSpecified = field.IndexSpecified;
            _backup.Visible = field.Visible;
            _backup.VisibleSpecified = field.VisibleSpecified;
            _backup.DataValidation.IsSelectable = field.DataValidation.IsSelectable;
            _backup.DataValidation.IsSelectableSpecified = field.DataValidation.IsSelectableSpecified;
            _backup.DataValidation.Mandatory = field.DataValidation.Mandatory;
            _backup.DataValidation.MandatorySpecified = field.DataValidation.MandatorySpecified;
            _backup.DataValidation.MaxLength = field.DataValidation.MaxLength;
            _backup.DataValidation.MaxLengthSpecified = field.DataValidation.MaxLengthSpecified;
        }

        public void Restore(FieldOptionsType field)
        {
            // Assigns into the passed object rather than replacing it, so every holder of that
            // reference sees the restored values.
            field.Field = _backup.Field;
            field.Index = _backup.Index;
            field.IndexSpecified = _backup.IndexSpecified;
            field.Visible = _backup.Visible;
            field.VisibleSpecified = _backup.VisibleSpecified;
            field.DataValidation.IsSelectable = _backup.DataValidation.IsSelectable;
            field.DataValidation.IsSelectableSpecified = _backup.DataValidation.IsSelectableSpecified;
            field.DataValidation.Mandatory = _backup.DataValidation.Mandatory;
            field.DataValidation.MandatorySpecified = _backup.DataValidation.MandatorySpecified;
            field.DataValidation.MaxLength = _backup.DataValidation.MaxLength;
            field.DataValidation.MaxLengthSpecified = _backup.DataValidation.MaxLengthSpecified;
        }

        /// <summary>
        /// Copies the same eleven values as the constructor and Restore, from source onto target.
        /// The three member lists must be kept in step.
        /// </summary>
        public void Copy(FieldOptionsType source, FieldOptionsType target)
        {
            target.Field = source.Field;
            target.Index = source.Index;
            target.IndexSpecified = source.IndexSpecified;
            target.Visible = source.Visible;
            target.VisibleSpecified = source.VisibleSpecified;
            target.DataValidation.IsSelectable = source.DataValidation.IsSelectable;
            target.DataValidation.IsSelectableSpecified = source.DataValidation.IsSelectableSpecified;
            target.DataValidation.Mandatory = source.DataValidation.Mandatory;
            target.DataValidation.MandatorySpecified = source.DataValidation.MandatorySpecified;
            target.DataValidation.MaxLength = source.DataValidation.MaxLength;
            target.DataValidation.MaxLengthSpecified = source.DataValidation.MaxLengthSpecified;
        }
    }
}
