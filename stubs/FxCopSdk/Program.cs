// Stand-in for the FxCop host: runs every rule of a rule assembly over a target assembly and its
// portable .pdb, read with Mono.Cecil, and prints one line a problem.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mono.Cecil;
using Mono.Cecil.Cil;

namespace Microsoft.FxCop.Sdk
{
    internal static class Program
    {
        /// <summary>
        /// Arguments: the rule assembly's path, then the target assembly's path.
        /// </summary>
        private static void Main(string[] args)
        {
            Dictionary<string, TypeNodeCollection> namespaces = ReadTarget(args[1]);
            foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes())
            {
                if (type.IsAbstract || !type.IsSubclassOf(typeof(BaseIntrospectionRule)))
                {
                    continue;
                }

                BaseIntrospectionRule rule = (BaseIntrospectionRule)Activator.CreateInstance(type);
                foreach (KeyValuePair<string, TypeNodeCollection> ns in namespaces)
                {
                    rule.Problems.Clear();
                    Print(rule, rule.Check(ns.Key, ns.Value), null);
                    foreach (TypeNode typeNode in ns.Value)
                    {
                        foreach (Member member in typeNode.Members)
                        {
                            rule.Problems.Clear();
                            Print(rule, rule.Check(member), member);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One TypeNode a type, under its outermost type's namespace, and one Method a method, whose
        /// instructions carry its sequence points. Hidden points are skipped; with no .pdb there are none.
        /// </summary>
        private static Dictionary<string, TypeNodeCollection> ReadTarget(string path)
        {
            Dictionary<string, TypeNodeCollection> namespaces = new Dictionary<string, TypeNodeCollection>();
            ReaderParameters parameters = new ReaderParameters { ReadSymbols = File.Exists(Path.ChangeExtension(path, ".pdb")) };
            using (ModuleDefinition module = ModuleDefinition.ReadModule(path, parameters))
            {
                foreach (TypeDefinition type in module.GetTypes())
                {
                    TypeNode typeNode = new TypeNode();
                    foreach (MethodDefinition md in type.Methods)
                    {
                        Method method = new Method { FullName = type.FullName + "." + md.Name };
                        foreach (SequencePoint sp in md.DebugInformation.SequencePoints)
                        {
                            if (!sp.IsHidden)
                            {
                                SourceContext sc = new SourceContext { FileName = sp.Document.Url, StartLine = sp.StartLine, EndLine = sp.EndLine };
                                method.Instructions.Add(new Instruction { SourceContext = sc });
                            }
                        }

                        if (method.Instructions.Count > 0)
                        {
                            method.SourceContext = method.Instructions[0].SourceContext;
                        }

                        typeNode.Members.Add(method);
                    }

                    TypeDefinition outer = type;
                    while (outer.DeclaringType != null)
                    {
                        outer = outer.DeclaringType;
                    }

                    if (!namespaces.ContainsKey(outer.Namespace))
                    {
                        namespaces.Add(outer.Namespace, new TypeNodeCollection());
                    }

                    namespaces[outer.Namespace].Add(typeNode);
                }
            }

            return namespaces;
        }

        /// <summary>
        /// A problem of Check(member) is placed at the member's source line and named by the member.
        /// </summary>
        private static void Print(BaseIntrospectionRule rule, ProblemCollection problems, Member member)
        {
            foreach (Problem problem in problems ?? new ProblemCollection())
            {
                string where = member == null
                    ? problem.FileName + "(" + problem.Line + ")"
                    : member.SourceContext.FileName + "(" + member.SourceContext.StartLine + ") " + member.FullName;
                Console.WriteLine("{0}: {1} {2}: {3}", where, rule.CheckId, rule.Name, problem.Resolution.Text);
            }
        }
    }
}
