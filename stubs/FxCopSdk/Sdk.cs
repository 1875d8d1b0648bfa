// Stand-in for the FxCop SDK: only the members that the rules and the stand-in host use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.FxCop.Sdk
{
    /// <summary>
    /// The real FxCop enum has further members such as ExternallyVisible; this stub defines only
    /// All.
    /// </summary>
    public enum TargetVisibilities
    {
        All
    }

    public struct SourceContext
    {
        public string FileName;
        public int StartLine;
        public int EndLine;
    }

    public class Instruction
    {
        public SourceContext SourceContext;
    }

    public class Member
    {
        public string FullName;
        public SourceContext SourceContext;
    }

    public class Method : Member
    {
        public readonly List<Instruction> Instructions = new List<Instruction>();
    }

    public class TypeNode
    {
        public readonly List<Member> Members = new List<Member>();
    }

    public class TypeNodeCollection : List<TypeNode>
    {
    }

    public class Resolution
    {
        public readonly string Text;

        public Resolution(string text)
        {
            Text = text;
        }
    }

    public class Problem
    {
        public readonly Resolution Resolution;
        public readonly string FileName;
        public readonly int Line;

        public Problem(Resolution resolution)
        {
            Resolution = resolution;
        }

        public Problem(Resolution resolution, string fileName, int line)
            : this(resolution)
        {
            FileName = fileName;
            Line = line;
        }
    }

    public class ProblemCollection : List<Problem>
    {
    }

    public abstract class BaseIntrospectionRule
    {
        public readonly string Name;
        public readonly string CheckId;
        public readonly ProblemCollection Problems = new ProblemCollection();

        /// <summary>
        /// Takes the rule's entry, the Rule whose TypeName is name, from the resource
        /// resourceName + ".xml" of resourceAssembly, and fails when there is none.
        /// </summary>
        protected BaseIntrospectionRule(string name, string resourceName, Assembly resourceAssembly)
        {
            using (Stream stream = resourceAssembly.GetManifestResourceStream(resourceName + ".xml"))
            {
                XElement rule = XDocument.Load(stream).Root.Elements("Rule").FirstOrDefault(r => (string)r.Attribute("TypeName") == name)
                    ?? throw new InvalidOperationException("No rule " + name + " in " + resourceName + ".xml");
                Name = name;
                CheckId = (string)rule.Attribute("CheckId");
            }
        }

        public virtual ProblemCollection Check(Member member)
        {
            return null;
        }

        public virtual ProblemCollection Check(string namespaceName, TypeNodeCollection types)
        {
            return null;
        }

        public virtual TargetVisibilities TargetVisibility
        {
            get { return TargetVisibilities.All; }
        }
    }
}
