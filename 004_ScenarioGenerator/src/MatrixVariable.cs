/*
 * Declares a matrix-shaped scenario variable and its nested shock type on the shared Variable and
 * Shock bases; setMarketData accepts any object and changes nothing.
 */
namespace ScenarioGenerator
{
    using System;

    public class MatrixVariable : Variable
    {
        public class MatrixShock : Shock
        {
            public override string build_contents(BuildError buildError)
            {
                throw new NotImplementedException();
            }

            public override void do_shock(Variable v)
            {
                throw new NotImplementedException();
            }
        }

        protected override void base_shock_initialize()
        {
            throw new NotImplementedException();
        }

        public override void setMarketData(object data)
        {
            
        }
    }
}
