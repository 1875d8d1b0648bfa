/*
 * Builds a method's line range, taking the start from the method's own source context and the end
 * from the largest end line among its instructions.
 */
using Microsoft.FxCop.Sdk;

namespace Obvevan.FxCop.Rules
{
    internal static class CommonFunctions
    {
        public static SrcContext GetSrcContext(Method method)
        {
            SrcContext sc = new SrcContext(method.SourceContext);
            // Starting at 0 means a method with no instructions ends up with EndLine 0.
            int end = 0;
            foreach (Instruction instruction in method.Instructions)
            {
                if (instruction.SourceContext.EndLine > end)
                {
                    end = instruction.SourceContext.EndLine;
                }
            }

            sc.EndLine = end;
            return sc;
        }
    }
}
