/*
 * Describes a kind of constraint: its code name, its display name, and a composite-format
 * description template. It also records whether it takes a numeric count or a second activity, and
 * these flags pick which arguments fill the template.
 */
using System;

namespace MPDeclareUI.Models
{
    class ConstraintType
    {
        public String Name { get; set; }
        public String DisplayName { get; set; }
        public String DescriptionTemplate { get; set; }

        public bool HasNumericParam { get; set; }
        public bool IsBinary { get; set; }

        public ConstraintType(String name, String displayName, String description, bool hasNumericParam, bool binary )
        {
            this.Name = name;
            this.DisplayName = displayName;
            this.DescriptionTemplate = description;
            this.HasNumericParam = hasNumericParam;
            this.IsBinary = binary;
        }

        public String FormatDescription(String A, String B, int N)
        {
            return FormatDescription(A, B, N.ToString());
        }

        /// <summary>
        /// The numeric flag is checked before the binary flag. The template receives {0}=A and
        /// {1}=N, or {0}=A and {1}=B, or only {0}=A.
        /// </summary>
        public String FormatDescription(String A, String B, String N)
        {
            if (HasNumericParam)
                return String.Format(DescriptionTemplate, A, N);
            else if (IsBinary)
                return String.Format(DescriptionTemplate, A, B);
            else
                return String.Format(DescriptionTemplate, A);
        }

        public override string ToString()
        {
            // The letters A, B and N fill the template to give a generic line listing the type in
            // a picker.
            return String.Format("{0} : {1}", DisplayName, FormatDescription("A", "B", "N"));
        }
    }
}
