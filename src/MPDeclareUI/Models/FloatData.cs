/*
 * A floating-point attribute with a From..To range, printed as Name : Type [From..To]. Two
 * instances are equal when their names and both bounds match.
 */
using System;

namespace MPDeclareUI.Models
{
    class FloatData : NumericData
    {

        public Double From { get; set; }
        public Double To { get; set; }

        public override string ToString()
        {
            return String.Format("{0} : {1} [{2}..{3}]", Name, Type, From, To);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is FloatData))
                return false;

            var other = obj as FloatData;

            return (Name == other.Name
                && From == other.From
                && To == other.To);
        }

        public override int GetHashCode()
        {
            // Scaling the hash of From by 65535 makes From and To weigh differently in the sum.
            return Name.GetHashCode() + 65535 * From.GetHashCode() + To.GetHashCode();
        }
    }


}
