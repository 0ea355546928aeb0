/*
 * Binds a constraint type to one or two activities, a count and per-activity condition strings,
 * and renders them both as code text and as a readable description.
 */
using System;

namespace MPDeclareUI.Models
{
    class Constraint
    {
        public ConstraintType Type { get; set; }
        public Activity A { get; set; }
        public String funcA { get; set; }
        public Activity B { get; set; }
        public String funcB { get; set; }

        public int N { get; set; }

        public Constraint(ConstraintType type, Activity a,String funca, Activity b,String funcb, int n)
        {
            Type = type;
            A = a;
            B = b;
            funcA = funca;
            funcB = funcb;
            N = n;
        }

        public override string ToString()
        {
            // Numeric types omit B. For example, type T, activity a, N 2 and funcA x>1 give T[a,
            // 2] |x>1. Activities print as their Name.
            if (Type.HasNumericParam)
                return String.Format("{0}[{1}, {2}] |{3}", Type.Name, A, N, funcA);
            else if (Type.IsBinary)
                return String.Format("{0}[{1}, {2}] |{3} |{4}", Type.Name, A, B, funcA, funcB);
            else
                return String.Format("{0}[{1}] |{2}", Type.Name, A, funcA);
        }

        /// <summary>
        /// B is null-checked because unary constraints may have none, but A must be set.
        /// </summary>
        public String Description => Type.FormatDescription(A.Name, B?.Name, N);

        public String Code => ToString();
    }
}
