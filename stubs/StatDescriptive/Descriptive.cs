// Stand-in for the StatDescriptive descriptive-statistics library (not served by any registry): the
// largest, smallest and mean value of a sample and its first and third quartiles.
using System;

namespace StatDescriptive
{
    public class DescriptiveResult
    {
        public double Max { get; internal set; }
        public double Min { get; internal set; }
        public double Mean { get; internal set; }

        /// <summary>
        /// The 25th percentile, interpolated linearly between the two nearest ordered values at
        /// position (n-1)/4 (the inclusive method of spreadsheet QUARTILE).
        /// </summary>
        public double FirstQuartile { get; internal set; }

        /// <summary>
        /// The 75th percentile, at position 3(n-1)/4, interpolated in the same way.
        /// </summary>
        public double ThirdQuartile { get; internal set; }
    }

    public class Descriptive
    {
        private readonly double[] data_;

        public Descriptive(double[] data)
        {
            data_ = data ?? new double[0];
            Result = new DescriptiveResult();
        }

        public DescriptiveResult Result { get; private set; }

        /// <summary>
        /// Computes the statistics into Result. The given array is left as it was. An empty sample
        /// gives NaN throughout.
        /// </summary>
        public void Analyze()
        {
            int n = data_.Length;
            if (n == 0)
            {
                Result.Max = Result.Min = Result.Mean = double.NaN;
                Result.FirstQuartile = Result.ThirdQuartile = double.NaN;
                return;
            }

            double[] sorted = (double[])data_.Clone();
            Array.Sort(sorted);

            double sum = 0.0;
            foreach (double value in sorted)
            {
                sum += value;
            }

            Result.Min = sorted[0];
            Result.Max = sorted[n - 1];
            Result.Mean = sum / n;
            Result.FirstQuartile = percentile(sorted, 0.25);
            Result.ThirdQuartile = percentile(sorted, 0.75);
        }

        private static double percentile(double[] sorted, double p)
        {
            double position = (sorted.Length - 1) * p;
            int lower = (int)Math.Floor(position);
            if (lower >= sorted.Length - 1)
            {
                return sorted[sorted.Length - 1];
            }
            double fraction = position - lower;
            return sorted[lower] + fraction * (sorted[lower + 1] - sorted[lower]);
        }
    }
}
