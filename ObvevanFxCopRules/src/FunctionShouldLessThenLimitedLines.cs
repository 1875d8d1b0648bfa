/*
 * Flags each method whose span, from its declared start line to its last instruction's end line,
 * goes past the function limit.
 */
using Microsoft.FxCop.Sdk;

namespace Obvevan.FxCop.Rules
{
    public class FunctionShouldLessThenLimitedLines : BaseIntrospectionRule
    {
        private readonly string ErrorMessage;

        public FunctionShouldLessThenLimitedLines()
            : base("FunctionShouldLessThenLimitedLines", "Obvevan.FxCop.Rules.ObvevanRules", typeof(FunctionShouldLessThenLimitedLines).Assembly)
        {
            ErrorMessage = string.Format("Function Should Less Then {0} Lines", AppSettings.FunctionLinesLimitation);
        }

        public override ProblemCollection Check(Member member)
        {
            Method m = member as Method;
            if (m == null || string.IsNullOrEmpty(m.SourceContext.FileName))
            {
                // Returning null reports nothing for non-methods and for methods without a source
                // file name.
                return null;
            }

            SrcContext sc = CommonFunctions.GetSrcContext(m);
            // The difference counts the lines after the first: with limit 5, start 10 and end 16
            // gives 6 and is reported, while end 15 gives 5 and is not.
            if (sc.EndLine - sc.StartLine > AppSettings.FunctionLinesLimitation)
            {
                Problems.Add(new Problem(new Resolution(ErrorMessage)));
                return Problems;
            }

            return null;
        }

        public override TargetVisibilities TargetVisibility
        {
            get { return TargetVisibilities.All; }
        }
    }
}
