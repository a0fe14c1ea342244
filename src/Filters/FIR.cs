/*
 * Moving-average filter that keeps at most length of the latest pushed values in a queue. The
 * oldest values are dropped first, and get returns the mean of what remains.
 */
using System.Collections.Generic;

namespace Filters
{
    public class FIR : Filter
    {
        int length;
        Queue<double> points;

        public FIR(int length)
        {
            this.length = length;
            points = new Queue<double>();
        }

        public void push(double datum)
        {
            points.Enqueue(datum);
            while (points.Count > length)
            {
                points.Dequeue();
            }
        }

        public double get()
        {
            while (points.Count > length)
            {
                points.Dequeue();
            }

            double sum = 0;
            foreach (double i in points)
            {
                sum += i;
            }

            // If nothing has been pushed, this is 0/0 and returns NaN. For length 3 after pushing
            // 1, 2, 3, 4, it gives (2+3+4)/3 = 3.
            return sum / points.Count;
        }


        public void reset(double init)
        {
            points.Clear();
        }
    }
}
