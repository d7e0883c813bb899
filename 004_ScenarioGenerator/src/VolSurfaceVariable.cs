using System.Text;

namespace ScenarioGenerator
{
    /// <summary>
    /// A scenario variable holding a volatility surface, the reference target of VolTsSurface
    /// inputs. It has no shocks.
    /// </summary>
    public class VolSurfaceVariable : Variable
    {
        public VolSurfaceVariable() : this(true)
        {
        }

        /// <summary>
        /// A surface's own "None" placeholder is made without a surface of its own.
        /// </summary>
        public VolSurfaceVariable(bool withSurface)
        {
            SectionName_ = "Surface";
            if (withSurface)
                VolTsSurface_ = new VolTsSurface() { Name_ = "REF" };
        }

        public VolTsSurface VolTsSurface_ { get; set; }

        protected override void base_shock_initialize()
        {
        }

        public override void setMarketData(object data)
        {
        }

        public override string build_contents(BuildError buildError)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("[VARIABLE]");
            sb.AppendLine("NAME=" + Name_ + ";");
            sb.AppendLine("VAR_TYPE=VOLSURFACE;");
            sb.AppendLine(VolTsSurface_.build_contents(buildError));
            return sb.ToString();
        }

        public override void editor_build()
        {
            Name_ = KeyMap_["NAME"].Value_;
            VolTsSurface_.editor_build(KeyMap_);
        }
    }
}
