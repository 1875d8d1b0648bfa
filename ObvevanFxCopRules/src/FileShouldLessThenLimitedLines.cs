using System.Collections.Generic;
using Microsoft.FxCop.Sdk;

namespace Obvevan.FxCop.Rules
{
    public class FileShouldLessThenLimitedLines : BaseIntrospectionRule
    {
        /// <summary>
        /// Keyed by file name. Each entry holds the widest line range of that file among the types
        /// of the current Check call.
        /// </summary>
        private readonly Dictionary<string, SrcContext> dic = new Dictionary<string, SrcContext>();
        private readonly string ErrorMessage;
        public FileShouldLessThenLimitedLines()
            : base("FileShouldLessThenLimitedLines", "Obvevan.FxCop.Rules.ObvevanRules", typeof(FileShouldLessThenLimitedLines).Assembly)
        {
            ErrorMessage = string.Format("File Should Less Then {0} Lines", AppSettings.FileLinesLimitation);
        }

        public override ProblemCollection Check(string namespaceName, TypeNodeCollection types)
        {
            // Clearing first keeps ranges from an earlier Check call out of this one.
            dic.Clear();
            InitSrcContextDictionary(types);
            foreach (SrcContext sc in dic.Values)
            {
                if (sc.EndLine > AppSettings.FileLinesLimitation)
                {
                    Problems.Add(new Problem(new Resolution(ErrorMessage), sc.FileName, 1));
                }
            }

            return Problems;
        }

        private void InitSrcContextDictionary(TypeNodeCollection types)
        {
            foreach (TypeNode tn in types)
            {
                foreach (Member m in tn.Members)
                {
                    Method method = m as Method;
                    if (method != null && !string.IsNullOrEmpty(method.SourceContext.FileName))
                    {
                        SrcContext sc = CommonFunctions.GetSrcContext(method);
                        AddToDictionary(sc);
                    }
                    else
                    {
                        // Non-methods, and methods without a file name, use the member's own
                        // context; an empty file name is then skipped in AddToDictionary.
                        AddToDictionary(new SrcContext(m.SourceContext));
                    }
                }
            }
        }

        private void AddToDictionary(SrcContext sc)
        {
            if (!string.IsNullOrEmpty(sc.FileName))
            {
                if (dic.ContainsKey(sc.FileName))
                {
                    SrcContext s = dic[sc.FileName];
                    if (sc.StartLine < s.StartLine)
                    {
                        s.StartLine = sc.StartLine;
                    }

                    if (sc.EndLine > s.EndLine)
                    {
                        s.EndLine = sc.EndLine;
                    }
                }
                else
                {
                    // The first range for a file is stored as is, and later ranges widen it in
                    // place, because SrcContext is a class.
                    dic.Add(sc.FileName, sc);
                }
            }
        }

        public override TargetVisibilities TargetVisibility
        {
            get { return TargetVisibilities.All; }
        }
    }
}
