// Stand-in for the outside RazorEngine library: the service behind Engine.Razor, compiling each
// template once per key and running it against a dynamic model.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Razor;
using System.Web.Razor.Generator;
using Microsoft.CSharp;

namespace RazorEngine.Templating
{
    public interface IRazorEngineService
    {
        /// <summary>Compiles the source under the key; the same key with other source throws.</summary>
        void Compile(string templateSource, string name, Type modelType);
        /// <summary>Runs the template compiled under the key.</summary>
        string Run(string name, Type modelType, object model);
    }

    public static class RazorEngineServiceExtensions
    {
        public static string RunCompile(this IRazorEngineService service, string templateSource, string name, Type modelType = null, object model = null)
        {
            service.Compile(templateSource, name, modelType);
            return service.Run(name, modelType, model);
        }
    }

    public class RazorEngineService : IRazorEngineService
    {
        private class Compiled
        {
            public string Source_;
            public Type Type_;
        }

        private readonly Dictionary<string, Compiled> cache_ = new Dictionary<string, Compiled>();

        /// <summary>
        /// The modelType argument is ignored in this stub, so every template gets a dynamic Model,
        /// unlike RazorEngine, which compiles a template typed on a non-null model type.
        /// </summary>
        public void Compile(string templateSource, string name, Type modelType)
        {
            Compiled compiled;
            if (cache_.TryGetValue(name, out compiled))
            {
                if (compiled.Source_ != templateSource)
                    throw new InvalidOperationException("The same key was already used for another template: " + name);
                return;
            }
            cache_[name] = new Compiled { Source_ = templateSource, Type_ = compile_type(templateSource) };
        }

        public string Run(string name, Type modelType, object model)
        {
            Compiled compiled;
            if (!cache_.TryGetValue(name, out compiled))
                throw new InvalidOperationException("No template was compiled under the key: " + name);
            TemplateBase template = (TemplateBase)Activator.CreateInstance(compiled.Type_);
            template.Model = model;
            return template.Run();
        }

        private static Type compile_type(string templateSource)
        {
            string className = "Template_" + Guid.NewGuid().ToString("N");
            RazorEngineHost host = new RazorEngineHost(new CSharpRazorCodeLanguage());
            host.DefaultBaseClass = typeof(TemplateBase).FullName;
            host.DefaultNamespace = "RazorEngine.Dynamic";
            host.DefaultClassName = className;
            host.GeneratedClassContext = new GeneratedClassContext("Execute", "Write", "WriteLiteral", "WriteTo", "WriteLiteralTo", typeof(TemplateBase).FullName);
            foreach (string ns in new[] { "System", "System.Collections.Generic", "System.Linq" })
                host.NamespaceImports.Add(ns);

            GeneratorResults generated;
            using (StringReader reader = new StringReader(templateSource))
                generated = new RazorTemplateEngine(host).GenerateCode(reader, className, host.DefaultNamespace, null);
            if (!generated.Success)
                throw new InvalidOperationException("Template parse error: " + string.Join("; ", generated.ParserErrors.Select(e => e.ToString())));

            CompilerParameters parameters = new CompilerParameters();
            parameters.GenerateInMemory = true;
            parameters.ReferencedAssemblies.Add("System.dll");
            parameters.ReferencedAssemblies.Add("System.Core.dll");
            parameters.ReferencedAssemblies.Add("Microsoft.CSharp.dll");
            // Only these four assemblies are referenced, so a template that uses types from any
            // other assembly fails to compile here, unlike RazorEngine, which by default
            // references the assemblies loaded in the current app domain.
            parameters.ReferencedAssemblies.Add(typeof(TemplateBase).Assembly.Location);

            CompilerResults results;
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
                results = provider.CompileAssemblyFromDom(parameters, generated.GeneratedCode);
            if (results.Errors.HasErrors)
                throw new InvalidOperationException("Template compile error: " + string.Join("; ", results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ErrorText)));

            return results.CompiledAssembly.GetType(host.DefaultNamespace + "." + className);
        }
    }
}
