/*
 * Mutable copy of a source context's file name and line range, so rules can change its lines after
 * capture.
 */
using Microsoft.FxCop.Sdk;

namespace Obvevan.FxCop.Rules
{
    public class SrcContext
    {
        public string FileName;
        public int StartLine;
        public int EndLine;
        public SrcContext(SourceContext sc)
        {
            FileName = sc.FileName;
            StartLine = sc.StartLine;
            EndLine = sc.EndLine;
        }
    }
}
