/*
 * Holds a calculator operand as text that raises change notification when it is replaced. Edits
 * such as appending a digit, appending a point or dropping the last character return new instances
 * instead of changing this one. Equality compares the parsed numeric values.
 */
using System;
using System.Collections.Generic;

namespace MelvaDex.Core.ViewModels.Tools.Calculator
{
    public class Number : Node
    {
        private string value;
        public override string Symbol { get; set; }

        public override string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
                RaisePropertyChanged(() => Value);
            }
        }
        public Number(string value)
        {
            Value = value;
            Symbol = value;
        }

        /// <summary>
        /// Joins the two texts, so 12 merged with 3 gives 123.
        /// </summary>
        public Number Merge(Number number)
        {
            return new Number($"{Value}{number.Value}");
        }

        public Number Merge(Point point)
        {
            return new Number($"{Value}{point.Value}");
        }

        /// <summary>
        /// An empty Value makes Remove receive -1 and throw.
        /// </summary>
        public Number RemoveLast()
        {
            return new Number(Value.Remove(Value.Length - 1));
        }

        #region Equals

        /// <summary>
        /// Text that is empty or ends in a comma never counts as equal. Otherwise, different
        /// spellings of the same value match.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Number number &&
                   !string.IsNullOrEmpty(Value) &&
                   number != null &&
                   !string.IsNullOrEmpty(number.Value) &&
                   !Value.EndsWith(",", StringComparison.Ordinal) &&
                   !number.Value.EndsWith(",", StringComparison.Ordinal) &&
                   Convert.ToDouble(Value) == Convert.ToDouble(number.Value);
        }

        /// <summary>
        /// Truncates the parsed value, so 2.3 and 2.7 both hash to 2.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)Convert.ToDouble(Value);
        }

        public static bool operator ==(Number number1, Number number2)
        {
            return EqualityComparer<Number>.Default.Equals(number1, number2);
        }

        public static bool operator !=(Number number1, Number number2)
        {
            return !(number1 == number2);
        }
        #endregion
    }
}
