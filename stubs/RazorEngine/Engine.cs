// Stand-in for the outside RazorEngine library (not served by any registry): Engine.Razor and
// RunCompile, the members 007 calls. Templates are parsed with Microsoft.AspNet.Razor 3.2.6 and
// compiled with CodeDOM (mcs under Mono); the model is dynamic, output is HTML-encoded.
using RazorEngine.Templating;

namespace RazorEngine
{
    public static class Engine
    {
        private static IRazorEngineService razor_ = new RazorEngineService();

        public static IRazorEngineService Razor
        {
            get { return razor_; }
        }
    }
}
