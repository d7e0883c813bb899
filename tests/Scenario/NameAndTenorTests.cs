/*
 * Tests naming helpers and small conversions. A new name takes the lowest free "(n)" suffix, and
 * name matching is case-sensitive. A curve's next tenor is derived from its points, and
 * compounding text converts whatever its case.
 */
using System.Collections.Generic;
using QLNet;
using ScenarioGenerator;
using Xunit;

namespace Tests.Scenario
{
    public class NameAndTenorTests
    {
        [Fact]
        public void New_name_takes_the_first_free_number_and_names_compare_exactly()
        {
            var names = new List<string> { "newScenario", "newScenario(1)", "Value" };

            // "newScenario" and "newScenario(1)" are taken, so the next is "(2)".
            Assert.Equal("newScenario(2)", NameDuplicationCheck.NewName(names, "newScenario"));
            // A name not in the list comes back unchanged.
            Assert.Equal("other", NameDuplicationCheck.NewName(names, "other"));
            Assert.True(NameDuplicationCheck.NameContain(names, "Value"));
            Assert.False(NameDuplicationCheck.NameContain(names, "VALUE"));
        }

        [Fact]
        public void Next_tenor_of_a_curve_reads_back_as_a_period()
        {
            var curve = new VolTsCurve() { Name_ = "SIGMA" };
            curve.VolTsCurveData_.Add(new VolTsCurveData() { Tenor_ = "6M", Rate_ = 0.2 });
            curve.VolTsCurveData_.Add(new VolTsCurveData() { Tenor_ = "1Y", Rate_ = 0.25 });

            // With points at 6M and 1Y the proposed point is 18M, and it takes the last point's
            // rate, 0.25.
            var next = (VolTsCurveData)curve.get_new_data();

            Assert.Equal("18M", next.Tenor_);
            Assert.Equal(0.25, next.Rate_);
            // The QLNet Period reads 18M as 1.5 years.
            Assert.Equal(1.5, new Period(next.Tenor_).ToTimeFrac(), 12);

            var single = new VolTsCurve() { Name_ = "SIGMA" };
            single.VolTsCurveData_.Add(new VolTsCurveData() { Tenor_ = "9M", Rate_ = 0.2 });
            // A single 9M point also gives 18M as the next tenor.
            Assert.Equal("18M", ((VolTsCurveData)single.get_new_data()).Tenor_);
        }

        [Fact]
        public void Compounding_text_reads_back_as_written()
        {
            Assert.Equal(ScenarioGenerator.Compounding.Continuous, ConvertUtil.ToCompounding("CONTINUOUS"));
            // Lowercase text converts as well as uppercase.
            Assert.Equal(ScenarioGenerator.Compounding.Simple, ConvertUtil.ToCompounding("simple"));
            Assert.Equal(ScenarioGenerator.Compounding.Compounded, ConvertUtil.ToCompounding("COMPOUNDED"));
        }
    }
}
