/*
 * Adds a typed input to the dialog settings: keyboard type, initial value, hint, error text and a
 * string predicate.
 */
using System;
namespace MelvaDex.Core.Custom
{
    public class DialogBuilder<T> : DialogBuilder
    {
        public KeyboardType KeyboardType { get; set; }

        /// <summary>
        /// The new modifier hides the base Action, so code that sets it through a DialogBuilder
        /// reference sets the other property.
        /// </summary>
        public new Action<T> PositiveButtonAction { get; set; }

        public T InitValue { get; set; }

        public string Hint { get; set; }

        public string ErrorText { get; set; }

        public Predicate<string> ErrorCondition { get; set; }
    }
}
